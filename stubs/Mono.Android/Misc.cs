// Stand-in for Android: Android.Graphics, .Media, .Net, .OS, .Runtime, .Util and the framework's
// own resources, with the members StandplassKlokke calls.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Android
{
  public sealed class Resource
  {
    public sealed class Layout
    {
      public const int SimpleSpinnerItem = 0x01090008;
    }
  }
}

namespace Android.Graphics
{
  public readonly record struct Color(string Name)
  {
    public static Color White => new Color("white");
    public static Color Red => new Color("red");
    public static Color Green => new Color("green");

    public override string ToString() => Name;
  }
}

namespace Android.Media
{
  using Android.Util;

  /// <summary>
  /// There is no speaker here: Start writes "MediaPlayer: playing &lt;asset path&gt;" to the log, and the
  /// sound is then complete. A player holds a native one of the phone's few until it is released.
  /// </summary>
  public class MediaPlayer
  {
    static int unreleased;
    Java.IO.FileDescriptor source;
    byte[] data;
    bool released;

    /// <summary>The players created and not yet released.</summary>
    public static int Unreleased => Volatile.Read(ref unreleased);

    /// <summary>Raised on the main thread once the sound has played.</summary>
    public event EventHandler Completion;

    public MediaPlayer() => Interlocked.Increment(ref unreleased);

    public void Release()
    {
      if (!released)
      {
        released = true;
        Interlocked.Decrement(ref unreleased);
      }
    }

    public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
    {
      source = fd;
      data = new byte[length];
      using (var stream = File.OpenRead(fd.Path))
      {
        stream.Position = offset;
        stream.ReadExactly(data);
      }
    }

    /// <summary>Checks that the bytes are a RIFF/WAVE sound.</summary>
    public void Prepare()
    {
      if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
      {
        throw new Java.IO.IOException("Prepare failed.: not a RIFF/WAVE sound: " + source.AssetPath);
      }
    }

    public void Start()
    {
      Log.Info("MediaPlayer", "playing " + source.AssetPath);
      Android.App.Launcher.Post(() => Completion?.Invoke(this, EventArgs.Empty));
    }
  }
}

namespace Android.Net
{
  public class Uri
  {
    readonly string text;

    Uri(string text)
    {
      this.text = text;
    }

    public static Uri Parse(string uriString) => new Uri(uriString);

    public override string ToString() => text;
  }
}

namespace Android.OS
{
  public class Bundle
  {
  }
}

namespace Android.Runtime
{
  public static class ResourceIdManager
  {
    /// <summary>The ids are final here: there is nothing to update.</summary>
    public static void UpdateIdValues()
    {
    }
  }
}

namespace Android.Util
{
  /// <summary>The device's log: standard output.</summary>
  public static class Log
  {
    public static int Info(string tag, string msg)
    {
      Console.WriteLine(tag + ": " + msg);
      return 0;
    }
  }
}
