/*
 * Check what the main screen shows at launch and how settings move between the preferences file
 * and Global. The second test seeds preferences, changes one, ends the app with Back, reads the
 * written file and then checks that the old screen ignores further taps.
 */
using System.IO;
using Android.App;
using Xunit;

namespace StandplassKlokke.Tests
{
  public class MainScreenTests
  {
    [Fact]
    public void LaunchShowsTheStoredProgramAndStartWithTheSpeakerHidden()
    {
      var screen = App.Launch();

      Assert.StartsWith("== Standplassklokke ==\n", screen);
      Assert.Contains("txtProgram TextView \"5 - Presisjon 150 sekunder\"", screen);
      Assert.Contains("btnStart Button \"Start\"", screen);
      Assert.Contains("imgSpeaker ImageView invisible", screen);
    }

    [Fact]
    public void SettingsAreReadAtStartAndWrittenWhenBackDestroysTheMainScreen()
    {
      // The seeded preferences hold ProgramIdx 3, Wav1Idx 4 and sound on.
      var screen = App.Launch("<int name=\"ProgramIdx\" value=\"3\" /><int name=\"Wav1Idx\" value=\"4\" /><boolean name=\"SoundEffects\" value=\"true\" />");

      // The trial check refuses the stored program: the first one stays.
      Assert.Contains("txtProgram TextView \"5 - Presisjon 150 sekunder\"", screen);
      Assert.Contains("imgSpeaker ImageView\n", screen);
      Assert.Equal(4, Global.Wav1Idx);

      // Turning the speaker off is why SoundEffects is expected as false in the written file.
      Phone.Do("tap imgSpeaker");
      var main = Launcher.Top;
      // Back on the only screen ends the app, and the preferences are written at that point.
      Assert.Equal("(the app has ended)\n", Phone.Do("back"));

      var prefs = File.ReadAllText(App.PrefsFile);
      // ProgramIdx is written as 0 because the refused choice was never kept; Wav2Idx and Wav3Idx
      // were not seeded, so they carry the values the app starts with.
      Assert.Contains("<int name=\"ProgramIdx\" value=\"0\" />", prefs);
      Assert.Contains("<int name=\"Wav1Idx\" value=\"4\" />", prefs);
      Assert.Contains("<int name=\"Wav2Idx\" value=\"2\" />", prefs);
      Assert.Contains("<int name=\"Wav3Idx\" value=\"1\" />", prefs);
      Assert.Contains("<boolean name=\"SoundEffects\" value=\"false\" />", prefs);
      Assert.True(Launcher.Ended);

      // Relaunched while the process and Global live on: the destroyed screen gets no more events.
      Phone.Start();
      Phone.Do("tap btnStart");
      Assert.Equal("Start", main.FindViewById<Android.Widget.Button>(Resource.Id.btnStart).Text);
    }
  }
}
