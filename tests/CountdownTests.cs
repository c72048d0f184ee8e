/*
 * Exercise the countdown from the main screen through the App, Phone, Global and Launcher helpers.
 * Each test launches the app, drives it with Phone.Do commands or App.RunProgram, and checks the
 * text dump of the screen, the Global state and the MediaPlayer lines in App.Log. Between them
 * they cover starting and stopping, the colour phases, the sound cues, the speaker icon and
 * rotation.
 */
using System.Linq;
using Android.App;
using Android.Media;
using Xunit;

namespace StandplassKlokke.Tests
{
  public class CountdownTests
  {
    [Fact]
    public void StartCountsDownAndKeepsTheScreenOnUntilStop()
    {
      App.Launch();
      var programs = Global.ProgramList;
      // With ProgramList cleared, a tap on Start must not switch the button to "Stopp"; the list
      // is restored so the next tap can start.
      Global.ProgramList = null;
      Assert.DoesNotContain("Stopp", Phone.Do("tap btnStart"));
      Global.ProgramList = programs;

      var screen = Phone.Do("tap btnStart");
      Assert.Contains("txtCount TextView \"1:00\" white", screen);
      Assert.Contains("btnStart Button \"Stopp\"", screen);
      Assert.Contains("screen kept on", screen);
      // One simulated second takes the count from 1:00 to 59.
      Assert.Contains("txtCount TextView \"59\" white", Phone.Do("wait 1"));

      screen = Phone.Do("tap btnStart");
      Assert.Contains("btnStart Button \"Start\"", screen);
      Assert.DoesNotContain("screen kept on", screen);
      Assert.False(Global.Running);
    }

    [Fact]
    public void PhasesShowWhiteRedGreenAndRepeatsGoBackToReadyUntilARedZero()
    {
      App.Launch();

      // The result is a list of txtCount lines, each ending in its colour word.
      var counts = App.RunProgram(1, 2, 2, 2);

      // Keeping index 0 and each colour that differs from the one before collapses runs, so white,
      // white, red, red, green becomes white, red, green.
      var colours = counts.Select(c => c.Split(' ').Last()).ToList();
      Assert.Equal(new[] { "white", "red", "green", "red", "green", "red" }, colours.Where((c, i) => i == 0 || c != colours[i - 1]));
      Assert.Equal("txtCount TextView \"00\" red", counts.Last());
      // Sound was not enabled at launch, so no MediaPlayer line may be logged.
      Assert.DoesNotContain("MediaPlayer", App.Log.ToString());
    }

    [Fact]
    public void CuesPlayTheChosenSoundsAndARepeatsReadyPhaseIsSilent()
    {
      App.Launch("<boolean name=\"SoundEffects\" value=\"true\" />");

      App.RunProgram(0, 1, 1, 2);

      // Five played files, each logged with a trailing newline, split into six parts; the sixth is
      // the empty string expected at the end.
      App.Until(() => App.Log.ToString().Split('\n').Length > 5);
      Assert.Equal(new[] { "boxing_bell.wav", "gun_44mag_11.wav", "buzzer_x.wav", "gun_44mag_11.wav", "buzzer_x.wav", "" },
        App.Log.ToString().Split('\n').Select(l => l.Replace("MediaPlayer: playing Wav/", "")));
      // The test finishes only once every MediaPlayer has been released.
      App.Until(() => MediaPlayer.Unreleased == 0);
    }

    [Fact]
    public void TheSpeakerShowsWhileSoundIsOnAndATapTurnsItOff()
    {
      // A screen line with no visibility word after ImageView means the speaker is visible.
      Assert.Contains("imgSpeaker ImageView\n", App.Launch("<boolean name=\"SoundEffects\" value=\"true\" />"));

      Assert.Contains("imgSpeaker ImageView invisible", Phone.Do("tap imgSpeaker"));
      Assert.False(Global.SoundEffects);
    }

    [Fact]
    public void RotationKeepsTheActivityAndTheCountdownGoesOnInTheNewViews()
    {
      App.Launch();
      Phone.Do("tap btnStart");
      // The top activity is held so Assert.Same can show that rotation keeps the instance.
      var main = Launcher.Top;

      var screen = Phone.Do("rotate");
      Assert.Same(main, Launcher.Top);
      Assert.Contains("txtProgram TextView \"5 - Presisjon 150 sekunder\"", screen);
      Assert.Contains("btnStart Button \"Stopp\"", screen);
      // Either count is accepted because a second may pass during the rotation.
      Assert.Matches("txtCount TextView \"(1:00|59)\" white", screen);

      Assert.Contains("btnStart Button \"Start\"", Phone.Do("tap btnStart"));
      Assert.False(Global.Running);
    }
  }
}
