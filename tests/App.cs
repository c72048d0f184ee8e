using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Android.App;
using StandplassKlokke;
using Xunit;

// Global is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StandplassKlokke.Tests
{
  /// <summary>Starts the app as the device does, with Global as a new process has it.</summary>
  static class App
  {
    public static string DataFolder;
    public static StringWriter Log;

    /// <param name="prefs">The stored shared preferences, as &lt;int name="k" value="1" /&gt; lines.</param>
    public static string Launch(string prefs = "")
    {
      if (Global.Running)
      {
        Global.StopTimer();
      }
      if (Launcher.Top != null)
      {
        Launcher.Quit();
      }
      foreach (var e in typeof(Global).GetEvents())
      {
        typeof(Global).GetField(e.Name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
      }
      Global.LoadSettingsDone = false;
      // The test runner holds pool threads; enough others keep Global's 50 ms timer ticks from
      // piling up and running at once, as they don't on a phone.
      ThreadPool.SetMinThreads(8, 8);
      DataFolder = Directory.CreateTempSubdirectory().FullName;
      Environment.SetEnvironmentVariable("ANDROID_DATA", DataFolder);
      Directory.CreateDirectory(Path.Combine(DataFolder, "shared_prefs"));
      File.WriteAllText(PrefsFile, "<map>" + prefs + "</map>");
      Log = new StringWriter();
      Console.SetOut(TextWriter.Synchronized(Log));
      Phone.Start();
      Until(() => Global.ProgramList?.Count == 12 && Global.WavList?.Count == 20);
      Launcher.WaitIdle();
      return Phone.Screen();
    }

    public static string PrefsFile => Path.Combine(DataFolder, "shared_prefs", "StandplassKlokke.xml");

    /// <summary>Waits up to 20 s for the condition.</summary>
    public static void Until(Func<bool> condition) => Assert.True(SpinWait.SpinUntil(condition, 20000), "timed out");

    /// <summary>Runs a short program of its own, put at index 0, and returns each new txtCount line.</summary>
    public static string[] RunProgram(double prep, double ready, double shoot, int repeat)
    {
      Global.ProgramList.Insert(0, new NSFProgram("kort", prep, ready, shoot, repeat));
      Phone.Do("tap btnStart");
      var seen = new System.Collections.Generic.List<string>();
      void note(string screen)
      {
        var count = Array.Find(screen.Split('\n'), line => line.StartsWith("txtCount"));
        if (seen.Count == 0 || seen[^1] != count)
        {
          seen.Add(count);
        }
      }
      string shown;
      do
      {
        Thread.Sleep(20);
        note(shown = Phone.Screen());
      }
      while (!shown.Contains("btnStart Button \"Start\""));
      Launcher.WaitIdle();
      note(Phone.Screen());
      return seen.ToArray();
    }
  }
}
