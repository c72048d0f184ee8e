// Stand-in for Android: Android.Views and Android.Widget, with the members StandplassKlokke calls.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
  public enum ViewStates
  {
    Visible = 0,
    Invisible = 4,
    Gone = 8,
  }

  public class View
  {
    public int Id { get; internal set; }

    public ViewStates Visibility { get; set; }

    public event EventHandler Click;

    public virtual bool PerformClick()
    {
      Click?.Invoke(this, EventArgs.Empty);
      return Click != null;
    }
  }

  [Flags]
  public enum WindowManagerFlags
  {
    KeepScreenOn = 0x80,
  }

  public class Window
  {
    internal WindowManagerFlags Flags;

    public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

    public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
  }

  public interface IMenuItem
  {
    int ItemId { get; }
  }

  public interface IMenu
  {
    IMenuItem Add(int groupId, int itemId, int order, string title);
  }

  /// <summary>The options menu as built by the activity; the device lists and picks its items.</summary>
  public class Menu : IMenu
  {
    public readonly List<MenuItem> Items = new List<MenuItem>();

    public IMenuItem Add(int groupId, int itemId, int order, string title)
    {
      var item = new MenuItem { ItemId = itemId, Title = title };
      Items.Add(item);
      return item;
    }
  }

  public class MenuItem : IMenuItem
  {
    public int ItemId { get; internal set; }
    public string Title { get; internal set; }
  }

  /// <summary>Reads the items (id, title) of Resources/menu/&lt;name&gt;.xml.</summary>
  public class MenuInflater
  {
    public void Inflate(int menuRes, IMenu menu)
    {
      var file = XElement.Load(Launcher.Shipped("Resources/menu/" + Launcher.Name("Menu", menuRes) + ".xml"));
      foreach (var item in file.Elements("item"))
      {
        // Only id and title are read, and every item gets group 0 and order 0. Android's inflater
        // also takes groups, order, icons and submenus from the file.
        menu.Add(0, Launcher.IdOf((string)item.Attribute(Launcher.AndroidNs + "id")), 0, Launcher.Resolve((string)item.Attribute(Launcher.AndroidNs + "title")));
      }
    }
  }
}

namespace Android.Widget
{
  using Android.Views;

  public class TextView : View
  {
    public string Text { get; set; }

    internal Color? TextColor;

    public void SetTextColor(Color color) => TextColor = color;
  }

  public class Button : TextView
  {
  }

  public class ImageView : View
  {
  }

  public class CompoundButton : Button
  {
    public class CheckedChangeEventArgs : EventArgs
    {
      public bool IsChecked { get; }

      public CheckedChangeEventArgs(bool isChecked)
      {
        IsChecked = isChecked;
      }
    }
  }

  public class ToggleButton : CompoundButton
  {
    internal string TextOn;
    internal string TextOff;
    bool isChecked;

    public event EventHandler<CheckedChangeEventArgs> CheckedChange;

    /// <summary>A change shows textOn or textOff and raises CheckedChange.</summary>
    public bool Checked
    {
      get { return isChecked; }
      set
      {
        if (isChecked != value)
        {
          isChecked = value;
          Text = value ? TextOn : TextOff;
          CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
        }
      }
    }

    public override bool PerformClick()
    {
      Checked = !Checked;
      return base.PerformClick();
    }
  }

  public interface ISpinnerAdapter
  {
    int Count { get; }
    object GetItem(int position);
  }

  public class ArrayAdapter<T> : ISpinnerAdapter
  {
    readonly List<T> items = new List<T>();

    public ArrayAdapter(Context context, int textViewResourceId)
    {
    }

    public void Add(T item) => items.Add(item);

    public int Count => items.Count;

    public object GetItem(int position) => items[position];
  }

  public class Spinner : View
  {
    public class ItemSelectedEventArgs : EventArgs
    {
    }

    public event EventHandler<ItemSelectedEventArgs> ItemSelected;

    public ISpinnerAdapter Adapter { get; set; }

    public int SelectedItemPosition { get; private set; }

    /// <summary>Raises ItemSelected when the position changes.</summary>
    public void SetSelection(int position)
    {
      // ItemSelected is raised at once inside the call, and setting Adapter raises nothing.
      // Android reports a selection later, after layout, and reports the first item once an
      // adapter is set.
      if (position != SelectedItemPosition)
      {
        SelectedItemPosition = position;
        ItemSelected?.Invoke(this, new ItemSelectedEventArgs());
      }
    }
  }
}
