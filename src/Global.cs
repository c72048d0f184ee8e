/*
 * Keeps the app's shared state in static members and runs a shooting-range countdown. StartTimer
 * copies the selected program's prep, ready and shoot seconds and its repeat count, and a 50 ms
 * thread-pool timer drives tick, which steps through the phases, plays the chosen sounds and
 * raises TimerTickEvent with the text and colour to show. The program and sound lists are built on
 * background threads from string resources of myContext, so myContext must be set before either
 * loader runs. Events are raised with a null sender on whichever thread caused them, so UI
 * subscribers must switch to their own thread.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Media;
using Java.IO;
using System.Threading;

namespace StandplassKlokke
{
  public static class Global
  {
    /// <summary>
    /// Read by both loader threads and by every sound playback, so it must be assigned before any
    /// of them starts.
    /// </summary>
    public static Context myContext;

    public static event EventHandler<EventArgs> ProgramListChangedEvent;
    public static event EventHandler<TimerTickEventArgs> TimerTickEvent;
    public static event EventHandler<EventArgs> TimerStartedEvent;
    public static event EventHandler<EventArgs> TimerStoppedEvent;
    public static event EventHandler<EventArgs> SoundEffectsChangedEvent;
    public static event EventHandler<EventArgs> TrialVersionEvent;

    /// <summary>
    /// Static, so it outlives activity recreation and stored settings are applied only once per
    /// process.
    /// </summary>
    public static bool LoadSettingsDone = false;

    /// <summary>
    /// While true, ProgramIdx refuses any index above 0 and raises TrialVersionEvent instead.
    /// </summary>
    public static bool FreeVersion = true;

    /// <summary>
    /// True from StartTimer until StopTimer; the UI reads it to choose between starting and
    /// stopping.
    /// </summary>
    public static bool Running = false;

    private static bool soundEffects = false;

    /// <summary>
    /// The event fires only on a real change, so assigning the current value notifies nobody.
    /// </summary>
    public static bool SoundEffects
    {
      get { return soundEffects; }
      set {

        if (soundEffects != value)
        {
          soundEffects = value;
          onSoundEffectChangedEvent();
        }
      }
    }

    #region Timer stuff
    private static System.Threading.Timer timer;
    /// <summary>
    /// Moment the current phase ends, plus one extra second; tick counts down to it.
    /// </summary>
    private static DateTime myTime;
    /// <summary>
    /// Phase lengths in seconds, indexed by interval: 0 prep, 1 ready, 2 shoot.
    /// </summary>
    private static double[] intervals;
    /// <summary>
    /// Set while tick advances to the next phase; a tick that finds it set only reports the time.
    /// System.Threading.Timer callbacks can run on different thread-pool threads.
    /// </summary>
    private static bool opptatt = false;
    /// <summary>
    /// Current phase index; 3 means every repeat is done.
    /// </summary>
    private static int interval;
    /// <summary>
    /// Shoot phases still to finish, decremented each time a shoot phase ends.
    /// </summary>
    private static int repeat;
    /// <summary>
    /// Colour sent with each tick: white in prep, red in ready and after the end, green while
    /// shooting.
    /// </summary>
    private static Color txtColor;
    #endregion

    #region Wav file stuff
    public static List<WavListItem> WavList;

    /// <summary>
    /// Positions in WavList of the sounds played when ready starts (1), when shooting starts (2)
    /// and when shooting ends (3).
    /// </summary>
    public static int Wav1Idx = 0;
    public static int Wav2Idx = 0;
    public static int Wav3Idx = 0;

    /// <summary>
    /// Returns null until the loader thread has created and filled WavList; otherwise it indexes
    /// the list directly, so each Wav index must be below WavList.Count.
    /// </summary>
    public static WavListItem Wav1
    {
      get
      {
        WavListItem result = null;
        if ((WavList != null) && (WavList.Count > 0))
        {
          result = WavList[Wav1Idx];
        }
        return result;
      }
    }

    public static WavListItem Wav2
    {
      get
      {
        WavListItem result = null;
        if ((WavList != null) && (WavList.Count > 0))
        {
          result = WavList[Wav2Idx];
        }
        return result;
      }
    }

    public static WavListItem Wav3
    {
      get
      {
        WavListItem result = null;
        if ((WavList != null) && (WavList.Count > 0))
        {
          result = WavList[Wav3Idx];
        }
        return result;
      }
    }


    #endregion
    #region Program list stuff
    /// <summary>
    /// Null until loadProgramListThread assigns it.
    /// </summary>
    public static List<NSFProgram> ProgramList;

    private static int programIdx = 0;

    /// <summary>
    /// An unchanged value does nothing. In the free version any index above 0 is rejected:
    /// programIdx keeps its value and TrialVersionEvent fires. Otherwise the index is stored and
    /// ProgramListChangedEvent lets listeners show the new program name.
    /// </summary>
    public static int ProgramIdx
    {
      get { return programIdx; }
      set { 
        
        if (value != programIdx)
        {
          if (FreeVersion && (value > 0))
          {
            onTrialVersionEvent();
          }
          else
          {
            programIdx = value;
            onProgramListChangedEvent();
          }
        }

      }
    }

    /// <summary>
    /// Null while ProgramList is missing or empty; otherwise programIdx must be below
    /// ProgramList.Count.
    /// </summary>
    public static NSFProgram Program {
      get {
        NSFProgram result = null;
        if ((ProgramList != null) && (ProgramList.Count > 0))
        {
          result = ProgramList[programIdx];
        }
        return result;
      } 
    }
    #endregion

    #region Event methods

    /// <summary>
    /// Each raiser below passes a null sender and runs the handlers on the calling thread, which
    /// for ticks is a thread-pool thread.
    /// </summary>
    private static void onTrialVersionEvent()
    {
      if (TrialVersionEvent != null)
      {
        TrialVersionEvent(null, new EventArgs());
      }
    }

    private static void onSoundEffectChangedEvent()
    {
      if (SoundEffectsChangedEvent != null)
      {
        SoundEffectsChangedEvent(null, new EventArgs());
      }
    }

    private static void onTimerTickEvent(String timeStr, Color color)
    {
      if (TimerTickEvent != null)
      {
        TimerTickEvent(null, new TimerTickEventArgs(timeStr, color));
      }
    }

    private static void onProgramListChangedEvent()
    {
      if (ProgramListChangedEvent != null)
      {
        ProgramListChangedEvent(null, new EventArgs());
      }
    }

    private static void onTimerStartedEvent()
    {
      if (TimerStartedEvent != null)
      {
        TimerStartedEvent(null, new EventArgs());
      }
    }

    private static void onTimerStoppedEvent()
    {
      if (TimerStoppedEvent != null)
      {
        TimerStoppedEvent(null, new EventArgs());
      }
    }
    #endregion

    /// <summary>
    /// Called from the UI and from tick when the last shoot phase ends, so TimerStoppedEvent can
    /// arrive on a thread-pool thread. StartTimer must have run first, because timer is assigned
    /// only there.
    /// </summary>
    public static void StopTimer()
    {
      timer.Dispose();
      Running = false;
      onTimerStoppedEvent();
    }
    
    /// <summary>
    /// Does nothing when no program is selected. The program's numbers are copied into the static
    /// fields, so the countdown does not read Program again. The first end time is prep plus one
    /// second, and tick changes phase once less than 999 ms remain, so a 60-second prep starts at
    /// 1:00 and moves on as the display reaches 00.
    /// </summary>
    public static void StartTimer()
    {
      if (Program != null)
      {
        Running = true;
        txtColor = Color.White;
        interval = 0;
        intervals = new double[3];
        intervals[0] = Program.PrepSeconds;
        intervals[1] = Program.ReadySeconds;
        intervals[2] = Program.ShootSeconds;
        repeat = Program.Repeat;
        // The timer is created without a schedule; Change(0, 50) starts it at once and repeats
        // every 50 ms.
        timer = new System.Threading.Timer(tick);
        myTime = DateTime.Now.Add(TimeSpan.FromSeconds((intervals[interval] + 1)));
        if (timer != null)
        {
          timer.Change(0, 50);
          Running = true;
          onTimerStartedEvent();
        }
      }
    }
    
    /// <summary>
    /// Once under 999 ms remain, the phase advances. Going 0→1 plays sound 1 and turns red; 1→2
    /// plays sound 2 and turns green. Leaving shoot plays sound 3, uses up one repeat and goes back
    /// to ready without sound 1. Example: ready 7, shoot 3, repeat 5 gives 60 s white, then five
    /// rounds of 7 s red and 3 s green.
    /// </summary>
    private static void tick(Object state)
    {
      TimeSpan ts = myTime - DateTime.Now;

      var playedready = false;

      if ((ts.TotalMilliseconds < 999) && (!opptatt))
      {
        opptatt = true;
        interval++;
        if (interval == 3)
        {
          playedready = true;
          playSound(3);
          repeat--;
          interval = 1;
          // After the last shoot phase the state becomes 3 and red, and the timer stops. myTime is
          // not moved, so this final tick reports the fraction of a second left, shown as 00.
          if (repeat == 0)
          {
            interval = 3;
            txtColor = Color.Red;
            StopTimer();
          }
        }
        // The new end again adds one second to the phase length, as in StartTimer, and ts is
        // recomputed so this tick already shows the new phase's count.
        if (repeat > 0) {
          myTime = DateTime.Now.Add(TimeSpan.FromSeconds(intervals[interval] + 1));
          ts = myTime - DateTime.Now;
        }

        switch (interval)
        {
          case 0:
            txtColor = Color.White;
            break;
          case 1:
            if (!playedready)
            {
              playSound(1);
            }
            txtColor = Color.Red;
            break;
          case 2:
            playSound(2);
            txtColor = Color.Green;
            break;
          case 3:
            txtColor = Color.Red;
            break;
        }
        opptatt = false;

      }
      // Seconds always use two digits, and minutes are added only from 60 s up: 75 s gives 1:15,
      // and 9.5 s gives 09.
      var tickText = ts.Seconds.ToString("0#");
      if (ts.Minutes > 0)
      {
        tickText = String.Format("{0}:{1}", ts.Minutes, ts.Seconds.ToString("0#"));
      }

      onTimerTickEvent(tickText, txtColor);
    }
    
    /// <summary>
    /// Plays nothing while effects are off or the chosen entry is null. Values 1, 2 and 3 select
    /// Wav1, Wav2 and Wav3; any other value is ignored.
    /// </summary>
    private static void playSound(int idx)
    {
      if (SoundEffects)
      {
        switch (idx)
        {
          case 1:
            if (Wav1 != null)
            {
              Wav1.Play();
            }
            break;
          case 2:
            if (Wav2 != null)
            {
              Wav2.Play();
            }
            break;
          case 3:
            if (Wav3 != null)
            {
              Wav3.Play();
            }
            break;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// Returns at once; listeners learn that the list is ready through ProgramListChangedEvent.
    /// </summary>
    public static void LoadProgramList()
    {
      System.Threading.Thread t = new System.Threading.Thread(loadProgramListThread);
      t.Start();
    }

    /// <summary>
    /// Every entry has 60 s prep and 7 s ready; the last two arguments are shoot seconds and
    /// repeats, so each 5*3 entry gives five 3-second shoot phases. Names combine a number with
    /// localised words.
    /// </summary>
    private static void loadProgramListThread()
    {
      var ctx = Global.myContext;
      var rs = ctx.Resources;

      var precision = rs.GetString(Resource.String.precison);
      var duell = rs.GetString(Resource.String.duell);
      var seconds = rs.GetString(Resource.String.seconds);

      ProgramList = new List<NSFProgram>();
      ProgramList.Add(new NSFProgram(String.Format("5 - {0} 150 {1}", precision, seconds), 60, 7, 150, 1));
      ProgramList.Add(new NSFProgram(String.Format("5 - {0} 20 {1}", precision, seconds), 60, 7, 20, 1));
      ProgramList.Add(new NSFProgram(String.Format("5 - {0} 10 {1}", precision, seconds), 60, 7, 10, 1));
      ProgramList.Add(new NSFProgram(String.Format("6 - {0} 300 {1}", precision, seconds), 60, 7, 300, 1));
      ProgramList.Add(new NSFProgram(String.Format("6 - {0} 5*3 {1}", duell, seconds), 60, 7, 3, 5));
      ProgramList.Add(new NSFProgram(String.Format("7 - {0} 10 {1}", duell, seconds), 60, 7, 10, 1));
      ProgramList.Add(new NSFProgram(String.Format("7 - {0} 8 {1}", duell, seconds), 60, 7, 8, 1));
      ProgramList.Add(new NSFProgram(String.Format("7 - {0} 6 {1}", duell, seconds), 60, 7, 6, 1));
      ProgramList.Add(new NSFProgram(String.Format("8 - {0} 150 {1}", duell, seconds), 60, 7, 150, 1));
      ProgramList.Add(new NSFProgram(String.Format("8 - {0} 5*3 {1}", duell, seconds), 60, 7, 3, 5));
      ProgramList.Add(new NSFProgram(String.Format("8 - {0} 20 {1}", duell, seconds), 60, 7, 20, 1));
      ProgramList.Add(new NSFProgram(String.Format("8 - {0} 10 {1}", duell, seconds), 60, 7, 10, 1));
      // Raised only after all twelve entries are in place.
      onProgramListChangedEvent();
    }

    /// <summary>
    /// Same pattern as LoadProgramList, but no event announces that WavList is ready; Wav1 to Wav3
    /// return null until it exists.
    /// </summary>
    public static void LoadWavList()
    {
      System.Threading.Thread t = new System.Threading.Thread(loadWavListThread);
      t.Start();
    }

    /// <summary>
    /// Each entry pairs a localised caption with a file under the Wav asset folder; list order
    /// fixes what the stored Wav indices refer to.
    /// </summary>
    private static void loadWavListThread()
    {
      var ctx = Global.myContext;
      var rs = ctx.Resources;
      WavList = new List<WavListItem>();

      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_boxing_bell), "boxing_bell.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_buzzer_x), "buzzer_x.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_Gun_44Mag_11), "gun_44mag_11.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_CASHREG), "CASHREG.WAV"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_disconnect_x), "disconnect_x.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_HAMMER), "HAMMER.WAV"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_LASER), "LASER.WAV"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_peeeooop_x), "peeeooop_x.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_tada), "tada.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_truck_horn), "truck_horn.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_typewriter_click), "typewriter_click.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_Video_Start), "Video_Start.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_Video_Stop), "Video_Stop.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_WHOOSH), "WHOOSH.WAV"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_Windows_Hardware_Remove), "Windows Hardware Remove.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_Windows_Notify), "Windows Notify.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_Windows_Print_complete), "Windows Print complete.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_Windows_Unlock), "Windows Unlock.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_womp), "womp.wav"));
      WavList.Add(new WavListItem(rs.GetString(Resource.String.w_womp2), "womp2.wav"));
    }
  }

  /// <summary>
  /// One timer program: phase lengths in seconds and how many shoot phases it runs.
  /// </summary>
  public class NSFProgram
  {
    private string name;

    public string Name
    {
      get { return name; }
      set { name = value; }
    }
    private double prepSeconds;

    public double PrepSeconds
    {
      get { return prepSeconds; }
      set { prepSeconds = value; }
    }
    private double readySeconds;

    public double ReadySeconds
    {
      get { return readySeconds; }
      set { readySeconds = value; }
    }
    private double shootSeconds;

    public double ShootSeconds
    {
      get { return shootSeconds; }
      set { shootSeconds = value; }
    }
    private int repeat;

    public int Repeat
    {
      get { return repeat; }
      set { repeat = value; }
    }

    public NSFProgram()
    {
    }

    public NSFProgram(String name, double prep, double ready, double shoot, int repeat)
    {
      Name = name;
      PrepSeconds = prep;
      ReadySeconds = ready;
      ShootSeconds = shoot;
      Repeat = repeat;
    }

  }

  public class WavListItem
  {
    public string Caption { get; set; }
    public string FileName { get; set; }

    public WavListItem(string caption, string fileName)
    {
      Caption = caption;
      FileName = fileName;
    }

    /// <summary>
    /// Returns at once; loading happens on a new thread, and only the start is posted to the
    /// application's main synchronization context.
    /// </summary>
    public void Play()
    {
      System.Threading.Thread t = new System.Threading.Thread(playThread);
      t.Start();
    }

    /// <summary>
    /// Opens the asset at Wav/FileName. The descriptor is closed once the player has its offset and
    /// length, and Prepare loads the sound synchronously on this thread before the start is posted.
    /// </summary>
    private void playThread()
    {
      var context = new ContextWrapper(Global.myContext);
      string path = string.Format("Wav/{0}", FileName);
      var fd = context.Assets.OpenFd( path);

      MediaPlayer sound = new MediaPlayer();
      // Each player is released once its sound has played, so players don't pile up.
      sound.Completion += (sender, e) => sound.Release();
      if (fd != null)
      {
        sound.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
        fd.Close();
        sound.Prepare();
        Android.App.Application.SynchronizationContext.Post(_ => sound.Start(), null);
      }
    }
  }

  /// <summary>
  /// Carries one tick's text and colour to subscribers.
  /// </summary>
  public class TimerTickEventArgs : EventArgs
  {
    public String TimeString;

    public Color TextColor;

    public TimerTickEventArgs(String timeStr, Color color)
    {
      TimeString = timeStr;
      TextColor = color;
    }
  }
}
