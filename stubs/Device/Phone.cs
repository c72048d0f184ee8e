// The phone, a stand-in: launches StandplassKlokke on the Android stand-in as a phone's launcher
// does, then takes one command a line from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;

public static class Phone
{
  const string help = "commands: tap ID, select ID N, menu, menu ID, back, rotate, wait S, quit\n";

  static void Main()
  {
    Start();
    Console.Write(Screen());
    string line;
    while (!Launcher.Ended && (line = Console.ReadLine()) != null)
    {
      Console.Write(Do(line));
    }
    if (!Launcher.Ended)
    {
      Launcher.Quit();
    }
  }

  public static void Start() => Launcher.Launch(Assembly.Load("StandplassKlokke"));

  /// <summary>Carries out one command, waits until the UI thread is idle and returns the screen.</summary>
  public static string Do(string command)
  {
    var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
      switch (words.FirstOrDefault())
      {
        case "tap":
          var view = find(words[1]);
          // A finger on a view that isn't visible does nothing.
          Launcher.Run(() => { if (view.Visibility == ViewStates.Visible) view.PerformClick(); });
          break;
        case "select":
          var spinner = (Spinner)find(words[1]);
          var position = int.Parse(words[2]);
          Launcher.Run(() => spinner.SetSelection(position));
          break;
        case "menu":
          var menu = Launcher.OptionsMenu() ?? throw new KeyNotFoundException("no options menu");
          if (words.Length == 1)
          {
            return string.Join("", menu.Items.Select(i => $"menu {Launcher.Name("Id", i.ItemId)} \"{i.Title}\"\n"));
          }
          var item = menu.Items.Find(i => i.ItemId == Launcher.Id("Id", words[1])) ?? throw new KeyNotFoundException("no menu item " + words[1]);
          Launcher.Run(() => Launcher.Top.OnOptionsItemSelected(item));
          break;
        case "back":
          Launcher.Back();
          break;
        case "rotate":
          Launcher.Rotate();
          break;
        case "wait":
          Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
          break;
        case "quit":
          Launcher.Quit();
          break;
        default:
          return help;
      }
    }
    catch (Exception e) when (e is KeyNotFoundException || e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException)
    {
      return e.Message + "\n" + help;
    }
    Launcher.WaitIdle();
    return Screen();
  }

  static View find(string id)
  {
    var value = Launcher.Id("Id", id);
    return Launcher.Run(() => Launcher.Top?.FindViewById<View>(value)) ?? throw new KeyNotFoundException("no view " + id + " on this screen");
  }

  /// <summary>The title, then each view with an id: id, kind, text, colour, state; and whether the screen is kept on.</summary>
  public static string Screen() => Launcher.Run(() =>
  {
    var top = Launcher.Top;
    if (top == null)
    {
      return "(the app has ended)\n";
    }
    var screen = new StringBuilder("== " + top.Title + " ==\n");
    foreach (var view in top.Views.Where(v => v.Id != 0))
    {
      screen.Append(Launcher.Name("Id", view.Id) + " " + view.GetType().Name);
      if (view is TextView text)
      {
        screen.Append(" \"" + text.Text?.Replace("\r", "\\r").Replace("\n", "\\n") + "\"" + (text.TextColor != null ? " " + text.TextColor : ""));
      }
      if (view is ToggleButton toggle && toggle.Checked)
      {
        screen.Append(" checked");
      }
      if (view is Spinner spinner && spinner.Adapter != null)
      {
        var position = spinner.SelectedItemPosition;
        var count = spinner.Adapter.Count;
        screen.Append($" item {position} \"{(position < count ? spinner.Adapter.GetItem(position) : "")}\" of {count}");
      }
      if (view.Visibility != ViewStates.Visible)
      {
        screen.Append(" " + view.Visibility.ToString().ToLowerInvariant());
      }
      screen.Append('\n');
    }
    if (top.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn))
    {
      screen.Append("screen kept on\n");
    }
    return screen.ToString();
  });
}
