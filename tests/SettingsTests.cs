/*
 * Cover the settings, free-version and about screens. Tests open settings from the main screen or
 * its menu, change spinners and the sound toggle, and check Global, App.Log, the screen dump and
 * the Launcher stack. Choosing any program but the first leads to a screen offering settings again
 * or the store, and the about screen offers the store as well.
 */
using Android.App;
using Xunit;

namespace StandplassKlokke.Tests
{
  public class SettingsTests
  {
    /// <summary>
    /// Screen dump expected when the store is opened; both btnBuy taps compare against it.
    /// </summary>
    const string store = "== android.intent.action.VIEW market://details?id=rangetimer_pro.rangetimer_pro ==\n";

    [Fact]
    public void SettingsShowTheStoredChoicesAndStoreChangesForANewMainScreen()
    {
      App.Launch();
      Phone.Do("tap btnStart");
      // While counting, a tap on txtProgram leaves the main screen in place; the next Start tap
      // stops the count before the menu is used.
      Assert.StartsWith("== Standplassklokke ==", Phone.Do("tap txtProgram"));
      Phone.Do("tap btnStart");

      var screen = Phone.Do("menu settings");
      Assert.StartsWith("== Innstillinger ==", screen);
      // The program spinner has 12 entries and both sound spinners have 20; the selected indices
      // 0, 2 and 1 are the defaults.
      Assert.Contains("lstProgram Spinner item 0 \"5 - Presisjon 150 sekunder\" of 12", screen);
      Assert.Contains("tglSoundEffect ToggleButton \"Lyd av\"\n", screen);
      Assert.Contains("lstWav1 Spinner item 0 \"Boksebjelle\" of 20", screen);
      Assert.Contains("lstWav2 Spinner item 2 \"Pistolskudd\" of 20", screen);
      Assert.Contains("lstWav3 Spinner item 1 \"Summer\" of 20", screen);
      // Only opening settings must play nothing.
      Assert.Equal("", App.Log.ToString());

      Phone.Do("select lstWav3 5");
      Phone.Do("tap tglSoundEffect");
      Assert.Equal(5, Global.Wav3Idx);
      Assert.True(Global.SoundEffects);
      // Picking entry 5 with sound on plays that file once.
      App.Until(() => App.Log.ToString() == "MediaPlayer: playing Wav/HAMMER.WAV\n");

      screen = Phone.Do("back");
      Assert.StartsWith("== Standplassklokke ==", screen);
      Assert.Contains("imgSpeaker ImageView\n", screen);
      // The new main screen shows the speaker because sound is now on, and the Launcher stack
      // holds three entries.
      Assert.Equal(3, Launcher.Stack.Count);
    }

    [Fact]
    public void TheFreeVersionRefusesAnyButTheFirstProgramAndOpensItsScreen()
    {
      App.Launch();
      Phone.Do("tap txtProgram");

      var screen = Phone.Do("select lstProgram 4");
      // Selecting program 4 replaces settings with a screen of only two buttons, and ProgramIdx
      // stays 0.
      Assert.Equal("== Standplassklokke ==\nbtnTry Button \"Innstillinger\"\nbtnBuy Button \"Last ned fullversjonen\"\n", screen);
      Assert.Equal(0, Global.ProgramIdx);
      // Back returns to settings with the spinner set back to item 0.
      Assert.Contains("lstProgram Spinner item 0 \"5 - Presisjon 150 sekunder\" of 12", Phone.Do("back"));
    }

    [Fact]
    public void TheFreeVersionScreenTriesSettingsOrOpensTheStoreThatSellsNothing()
    {
      App.Launch();
      Phone.Do("tap txtProgram");
      Phone.Do("select lstProgram 1");

      Assert.Equal(store, Phone.Do("tap btnBuy"));
      // Back from the store comes back to the free-version screen, and FreeVersion is still true.
      Assert.Contains("btnTry Button", Phone.Do("back"));
      Assert.True(Global.FreeVersion);
      Assert.StartsWith("== Innstillinger ==", Phone.Do("tap btnTry"));
    }

    [Fact]
    public void AboutShowsTheVersionAuthorAndFreeBannerAndOffersTheStore()
    {
      App.Launch();

      var screen = Phone.Do("menu about");
      // The label text holds a literal carriage return and newline, shown escaped in the dump.
      Assert.Equal("== Om ==\n"
        + "lblFree TextView \"Standplassklokke\\r\\n(Prøveversjon)\"\n"
        + "btnBuy Button \"Last ned fullversjonen\"\n"
        + "lstDevAuthor TextView \"Alex Sample\"\n"
        + "lstAppVersion TextView \"1.0\"\n"
        + "lstDevEmail TextView \"alex@sample.example\"\n", screen);
      Assert.Equal(store, Phone.Do("tap btnBuy"));
    }
  }
}
