// Stand-in for Android: the host that runs the app on this machine. One UI thread runs posted
// actions in order, a back stack holds the activities, and resources are read from the files
// shipped next to the app assembly. The device and the tests launch and drive the app through it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
  public static class Launcher
  {
    internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
    static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
    static readonly Thread ui = startUiThread();
    static int pending;
    static Dictionary<string, string> strings;

    public static Assembly App { get; private set; }
    public static readonly List<Activity> Stack = new List<Activity>();
    public static bool Ended { get; private set; }
    public static Activity Top => Stack.LastOrDefault();

    static Thread startUiThread()
    {
      var thread = new Thread(() =>
      {
        foreach (var action in queue.GetConsumingEnumerable())
        {
          try
          {
            action();
          }
          catch (Exception e)
          {
            // As on a phone, an exception on the main thread ends the app.
            Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
            Stack.Clear();
            Ended = true;
          }
          Interlocked.Decrement(ref pending);
        }
      }) { IsBackground = true, Name = "main" };
      thread.Start();
      return thread;
    }

    internal static bool OnUiThread => Thread.CurrentThread == ui;

    public static void Post(Action action)
    {
      Interlocked.Increment(ref pending);
      queue.Add(action);
    }

    /// <summary>Runs the function on the UI thread and waits for its result.</summary>
    public static T Run<T>(Func<T> function)
    {
      if (OnUiThread)
      {
        return function();
      }
      T result = default(T);
      using (var done = new ManualResetEventSlim())
      {
        Post(() => { try { result = function(); } finally { done.Set(); } });
        done.Wait();
      }
      return result;
    }

    public static void Run(Action action) => Run(() => { action(); return 0; });

    /// <summary>Gives the app's worker threads a moment, then waits until the UI thread has nothing queued.</summary>
    public static void WaitIdle()
    {
      Thread.Sleep(200);
      while (Volatile.Read(ref pending) > 0)
      {
        Thread.Sleep(5);
      }
    }

    /// <summary>Starts the activity whose [Activity] says MainLauncher = true, as a phone's launcher does.</summary>
    public static void Launch(Assembly app)
    {
      App = app;
      Ended = false;
      var main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
      Start(new Intent(Application.Context, main));
      WaitIdle();
    }

    internal static void Start(Intent intent) => Post(() =>
    {
      var activity = intent.Component != null ? (Activity)Activator.CreateInstance(intent.Component) : new StoreScreen(intent);
      create(activity);
    });

    static void create(Activity activity)
    {
      Stack.Add(activity);
      activity.Title ??= Resolve(activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Label);
      activity.OnCreate(null);
      activity.OnResume();
    }

    internal static void Finish(Activity activity)
    {
      if (Stack.Remove(activity))
      {
        activity.OnDestroy();
        if (Stack.Count == 0)
        {
          Ended = true;
        }
        else
        {
          Top.OnResume();
        }
      }
    }

    public static void Back() => Post(() => Top?.OnBackPressed());

    /// <summary>Turns the phone: the top activity handles it itself, stays fixed, or is recreated.</summary>
    public static void Rotate() => Post(() =>
    {
      var activity = Top;
      var attribute = activity?.GetType().GetCustomAttribute<ActivityAttribute>();
      if (attribute == null || attribute.ScreenOrientation != Android.Content.PM.ScreenOrientation.Unspecified)
      {
        return;
      }
      if (attribute.ConfigurationChanges.HasFlag(Android.Content.PM.ConfigChanges.Orientation))
      {
        activity.OnConfigurationChanged(new Android.Content.Res.Configuration());
        return;
      }
      Stack.Remove(activity);
      activity.OnDestroy();
      create((Activity)Activator.CreateInstance(activity.GetType()));
    });

    /// <summary>Destroys the open activities, top first, and ends the app.</summary>
    public static void Quit() => Run(() =>
    {
      while (Stack.Count > 0)
      {
        var activity = Top;
        Stack.Remove(activity);
        activity.OnDestroy();
      }
      Ended = true;
    });

    /// <summary>The options menu of the top activity, built once; null where it isn't shown.</summary>
    public static Menu OptionsMenu() => Run(() =>
    {
      var activity = Top;
      if (activity.Menu == null)
      {
        activity.Menu = new Menu();
        activity.MenuShown = activity.OnCreateOptionsMenu(activity.Menu);
      }
      return activity.MenuShown ? activity.Menu : null;
    });

    static Type resourceClass(string kind) =>
      App.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null).GetNestedType(kind);

    /// <summary>The name of an id in the app's generated Resource class (kind: Layout, Id, String, Menu).</summary>
    public static string Name(string kind, int id) =>
      resourceClass(kind).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name
        ?? throw new KeyNotFoundException(string.Format("Resources$NotFoundException: {0} ID #0x{1:x}", kind, id));

    public static int Id(string kind, string name) =>
      (int)(resourceClass(kind).GetField(name)
        ?? throw new KeyNotFoundException(string.Format("Resources$NotFoundException: {0} {1}", kind, name))).GetValue(null);

    /// <summary>The id that "@+id/x" names.</summary>
    internal static int IdOf(string reference) => Id("Id", reference.Substring(reference.IndexOf('/') + 1));

    /// <summary>A file shipped next to the app assembly.</summary>
    internal static string Shipped(string path) => Path.Combine(Path.GetDirectoryName(App.Location), path);

    internal static XElement Manifest => XElement.Load(Shipped("Properties/AndroidManifest.xml"));

    internal static string Text(string name)
    {
      strings ??= XElement.Load(Shipped("Resources/values/Strings.xml")).Elements("string")
        .ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
      return strings.TryGetValue(name, out var text) ? text
        : throw new KeyNotFoundException("Resources$NotFoundException: String resource " + name);
    }

    /// <summary>Resolves "@string/x" to its text; any other value stays as it is.</summary>
    internal static string Resolve(string value) =>
      value != null && value.StartsWith("@string/") ? Text(value.Substring("@string/".Length)) : value;

    /// <summary>Builds the views of a layout file; only the ones with an id can be found.</summary>
    internal static List<View> Inflate(int layout)
    {
      var views = new List<View>();
      var root = XElement.Load(Shipped("Resources/layout/" + Name("Layout", layout) + ".axml"));
      foreach (var element in root.DescendantsAndSelf())
      {
        string attribute(string name) => (string)element.Attribute(AndroidNs + name);
        View view = element.Name.LocalName switch
        {
          "TextView" => new TextView(),
          "Button" => new Button(),
          "ImageView" => new ImageView(),
          "Spinner" => new Spinner(),
          "ToggleButton" => new ToggleButton { TextOn = Resolve(attribute("textOn")), TextOff = Resolve(attribute("textOff")) },
          _ => new View(),
        };
        if (attribute("id") is string id)
        {
          view.Id = IdOf(id);
        }
        if (view is TextView text)
        {
          text.Text = view is ToggleButton toggle ? toggle.TextOff : Resolve(attribute("text"));
        }
        view.Visibility = attribute("visibility") switch
        {
          "invisible" => ViewStates.Invisible,
          "gone" => ViewStates.Gone,
          _ => ViewStates.Visible,
        };
        views.Add(view);
      }
      return views;
    }

    /// <summary>The store stand-in: a plain screen that only names the action and URI. It sells nothing.</summary>
    class StoreScreen : Activity
    {
      public StoreScreen(Intent intent)
      {
        Title = intent.Action + " " + intent.Data;
      }
    }
  }
}
