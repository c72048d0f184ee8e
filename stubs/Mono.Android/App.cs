// Stand-in for Android: Android.App, with the members StandplassKlokke calls.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ActivityAttribute : Attribute
  {
    public string Label { get; set; }
    public bool MainLauncher { get; set; }
    public string Icon { get; set; }
    public ConfigChanges ConfigurationChanges { get; set; }
    public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
  }

  public class Application : Context
  {
    public static Context Context { get; } = new Application();

    /// <summary>Posts to the main (UI) thread.</summary>
    public static SynchronizationContext SynchronizationContext { get; } = new MainThreadContext();

    class MainThreadContext : SynchronizationContext
    {
      public override void Post(SendOrPostCallback callback, object state) => Launcher.Post(() => callback(state));
    }
  }

  public class Activity : ContextWrapper
  {
    internal List<View> Views = new List<View>();
    internal Menu Menu;
    internal bool MenuShown;

    /// <summary>The activity's label, or what the store screen names.</summary>
    public string Title { get; internal set; }

    public Window Window { get; } = new Window();

    public MenuInflater MenuInflater { get; } = new MenuInflater();

    protected internal virtual void OnCreate(Bundle savedInstanceState)
    {
    }

    protected internal virtual void OnResume()
    {
    }

    protected internal virtual void OnDestroy()
    {
    }

    public virtual void OnConfigurationChanged(Configuration newConfig)
    {
    }

    public virtual void OnBackPressed() => Finish();

    public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

    public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

    public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

    /// <summary>
    /// OnDestroy of this activity and OnResume of the one below run before Finish returns.
    /// Android's finish only schedules them, so they come after the calling code has returned.
    /// </summary>
    public void Finish() => Launcher.Run(() => Launcher.Finish(this));

    public void SetContentView(int layoutResID) => Views = Launcher.Inflate(layoutResID);

    public T FindViewById<T>(int id) where T : View => Views.Find(v => v.Id == id) as T;

    public void RunOnUiThread(Action action)
    {
      if (Launcher.OnUiThread)
      {
        action();
      }
      else
      {
        Launcher.Post(action);
      }
    }
  }
}
