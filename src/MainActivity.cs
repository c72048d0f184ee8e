/*
 * Shows the countdown screen. It restores saved choices into Global, starts the background loading
 * of programs and sounds, then wires the layout's program label, speaker image and start button.
 * Global's events arrive on other threads, so the handlers switch to the UI thread before changing
 * views. Rotation is handled in place by reloading the layout and reconnecting handlers instead of
 * recreating the activity, and the choices are saved when the activity is destroyed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;

namespace StandplassKlokke
{
  [Activity(Label = "@string/page_main", MainLauncher = true, Icon = "@drawable/icon",
    ConfigurationChanges=ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
  public class MainActivity : Activity
  {
    /// <summary>
    /// Last colour applied to txtCount, compared against each new tick in setTxtCount.
    /// </summary>
    private Color txtCountColor;

    /// <summary>
    /// loadSettings runs before myContext is set and before the program list exists, so setting
    /// ProgramIdx there only stores the index, and its events reach no handler of this activity.
    /// myContext must be set before the two loaders start, because their threads read it.
    /// </summary>
    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);

      loadSettings();
      
      Global.myContext = this;

      Global.LoadProgramList();
      Global.LoadWavList();

      SetContentView(Resource.Layout.Main);
      connectGlobalEvents();
      connectLocalEvents();
    }

    protected override void OnResume()
    {
      base.OnResume();

    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      disconnectGlobalEvents();
      saveSettings();
    }

    /// <summary>
    /// Runs instead of a restart because of ConfigurationChanges. SetContentView creates new views,
    /// so the view handlers and their state are connected again.
    /// </summary>
    public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
    {
      base.OnConfigurationChanged(newConfig);
      disconnectGlobalEvents();
      connectGlobalEvents();
      SetContentView(Resource.Layout.Main);
      connectLocalEvents();
    }

    private void connectGlobalEvents()
    {
      Global.TimerStartedEvent += Global_TimerStarted;
      Global.TimerStoppedEvent += Global_TimerStopped;
      Global.TimerTickEvent += Global_TimerTick;
      Global.SoundEffectsChangedEvent += Global_SoundEffectsChanged;
      Global.ProgramListChangedEvent += Global_ProgramListChangedEvent;
    }

    /// <summary>
    /// The Global events are static and outlive the activity, so its handlers are taken off before
    /// they are connected again and when it is destroyed.
    /// </summary>
    private void disconnectGlobalEvents()
    {
      Global.TimerStartedEvent -= Global_TimerStarted;
      Global.TimerStoppedEvent -= Global_TimerStopped;
      Global.TimerTickEvent -= Global_TimerTick;
      Global.SoundEffectsChangedEvent -= Global_SoundEffectsChanged;
      Global.ProgramListChangedEvent -= Global_ProgramListChangedEvent;
    }

    /// <summary>
    /// Wires each view and brings it up to date with Global at once, since a freshly loaded layout
    /// has default contents.
    /// </summary>
    private void connectLocalEvents()
    {
      var txtProgram = FindViewById<TextView>(Resource.Id.txtProgram);
      txtProgram.Click += txtProgram_Click;
      setTxtProgram();


      var imgSpeaker = FindViewById<ImageView>(Resource.Id.imgSpeaker);
      imgSpeaker.Click += imgSpeaker_click;
      setSpeaker();

      var btnStart = FindViewById<Button>(Resource.Id.btnStart);
      btnStart.Click += btnStart_Click;
      setBtnText();
    }

    /// <summary>
    /// Writes to the same preferences file and keys that loadSettings reads; Commit writes
    /// synchronously.
    /// </summary>
    protected void saveSettings()
    {
      var prefs = Application.Context.GetSharedPreferences("StandplassKlokke", FileCreationMode.Private);
      var editor = prefs.Edit();
      editor.PutInt("ProgramIdx", Global.ProgramIdx);
      editor.PutInt("Wav1Idx", Global.Wav1Idx);
      editor.PutInt("Wav2Idx", Global.Wav2Idx);
      editor.PutInt("Wav3Idx", Global.Wav3Idx);
      editor.PutBoolean("SoundEffects", Global.SoundEffects);
      editor.Commit();
    }

    /// <summary>
    /// Runs once per process because of the static flag. The defaults select sounds 0, 2 and 1 and
    /// leave effects off. Setting SoundEffects or ProgramIdx here can raise Global events.
    /// </summary>
    protected void loadSettings()
    {
      if (!Global.LoadSettingsDone)
      {
        var prefs = Application.Context.GetSharedPreferences("StandplassKlokke", FileCreationMode.Private);
        Global.ProgramIdx = prefs.GetInt("ProgramIdx", 0);
        Global.Wav1Idx = prefs.GetInt("Wav1Idx", 0);
        Global.Wav2Idx = prefs.GetInt("Wav2Idx", 2);
        Global.Wav3Idx = prefs.GetInt("Wav3Idx", 1);
        Global.SoundEffects = prefs.GetBoolean("SoundEffects", false);

        Global.LoadSettingsDone = true;
      }
    }

    private void imgSpeaker_click(object sender, EventArgs e)
    {
      Global.SoundEffects = !Global.SoundEffects;
    }

    /// <summary>
    /// Invisible hides the image but keeps its space in the layout.
    /// </summary>
    private void setSpeaker()
    {

      var imgSpeaker = FindViewById<ImageView>(Resource.Id.imgSpeaker);

      if (Global.SoundEffects)
      {
        imgSpeaker.Visibility = ViewStates.Visible;
      }
      else
      {
        imgSpeaker.Visibility = ViewStates.Invisible;
      }

    }

    private void Global_SoundEffectsChanged(object sender, EventArgs e)
    {
      this.RunOnUiThread(() =>
      {
        setSpeaker();
      });
    }

    private void Global_TimerTick(object sender, TimerTickEventArgs e)
    {
      this.RunOnUiThread(() =>
      {
        setTxtCount(e.TimeString, e.TextColor);
      });
    }

    /// <summary>
    /// Keeps the display switched on while the countdown runs.
    /// </summary>
    private void Global_TimerStarted(object sender, EventArgs e)
    {
      setBtnText();
      this.RunOnUiThread(() =>
      {
        Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
      });
    }

    /// <summary>
    /// Can be raised on a timer thread when the last phase ends; setBtnText posts only the text
    /// change, and the flag change is posted separately.
    /// </summary>
    private void Global_TimerStopped(object sender, EventArgs e)
    {
      setBtnText();
      this.RunOnUiThread(() =>
      {
        Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
      });
    }

    /// <summary>
    /// The label opens settings only while no countdown is running.
    /// </summary>
    private void txtProgram_Click(object sender, EventArgs e)
    {
      if (!Global.Running)
      {
        openSettings();
      }
    }

    /// <summary>
    /// The label is chosen from Global.Running at the moment of the call.
    /// </summary>
    private void setBtnText()
    {
      var rs = Resources;
      String btnText = rs.GetString(Resource.String.start);
      if (Global.Running)
      {
        btnText = rs.GetString(Resource.String.stop);
      }
      var button = FindViewById<Button>(Resource.Id.btnStart);
      this.RunOnUiThread(() =>
      {
        button.Text = btnText;
      });
    }

    private void setTxtCount(String tickText, Color color)
    {
      var txtCount = FindViewById<TextView>(Resource.Id.txtCount);
      // Ticks arrive every 50 ms, but the text changes once per second. Skipping identical text
      // and colour avoids redundant updates; the last "00" turns red without a new text.
      if (txtCount != null && (txtCount.Text != tickText || txtCountColor != color))
      {
        txtCount.Text = tickText;
        txtCount.SetTextColor(color);
        txtCountColor = color;
      }

    }

    private void setTxtProgram()
    {
      if (Global.Program != null)
      {
        var text = FindViewById<TextView>(Resource.Id.txtProgram);
        this.RunOnUiThread(() =>
        {
          text.Text = Global.Program.Name;
        });
      }
    }

    /// <summary>
    /// Starts or stops according to Global.Running; the button text follows through the started and
    /// stopped events.
    /// </summary>
    private void btnStart_Click(object sender, EventArgs e)
    {
      if (Global.Running)
      {
        Global.StopTimer();
      }
      else
      {
        Global.StartTimer();
      }
    }

    private void openSettings()
    {
      var intent = new Intent(this, typeof(SettingsActivity));
      StartActivity(intent);
    }

    private void openAbout()
    {
      var intent = new Intent(this, typeof(AboutActivity));
      StartActivity(intent);
    }

    /// <summary>
    /// Fires after the list has loaded and after each accepted ProgramIdx change. It can come from
    /// the loader thread, so the name is set on the UI thread.
    /// </summary>
    private void Global_ProgramListChangedEvent(object sender, EventArgs e)
    {
      if (Global.Program != null)
      {
        var text = FindViewById<TextView>(Resource.Id.txtProgram);
        this.RunOnUiThread(() =>
        {
          text.Text = Global.Program.Name;
        });
      }
    }

    public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
    {
      MenuInflater.Inflate(Resource.Menu.options, menu);
      return base.OnPrepareOptionsMenu(menu);
    }

    /// <summary>
    /// Settings and about return true to mark the item handled; other items go to the base class.
    /// </summary>
    public override bool OnOptionsItemSelected(IMenuItem item)
    {
      switch (item.ItemId)
      {

        case Resource.Id.settings:
          openSettings();
          return true;

        case Resource.Id.about:
          openAbout();
          return true;

        default:
          return base.OnOptionsItemSelected(item);
      }
    }
  }
}
