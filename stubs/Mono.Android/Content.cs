// Stand-in for Android: Android.Content and its PM and Res parts, and Java.IO, with the members
// StandplassKlokke calls. There is one app on this device, so every context serves that app.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;

namespace Android.Content
{
  public enum FileCreationMode
  {
    Private = 0,
  }

  public class Context
  {
    public Res.Resources Resources { get; } = new Res.Resources();

    public Res.AssetManager Assets { get; } = new Res.AssetManager();

    public string PackageName => (string)Launcher.Manifest.Attribute("package");

    public PM.PackageManager PackageManager { get; } = new PM.PackageManager();

    public void StartActivity(Intent intent) => Launcher.Start(intent);

    /// <summary>Kept in &lt;data&gt;/shared_prefs/&lt;name&gt;.xml, where &lt;data&gt; is $ANDROID_DATA or ~/&lt;package&gt;.</summary>
    public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
    {
      var data = Environment.GetEnvironmentVariable("ANDROID_DATA")
        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), PackageName);
      return new SharedPreferences(Path.Combine(data, "shared_prefs", name + ".xml"));
    }
  }

  public class ContextWrapper : Context
  {
    public ContextWrapper()
    {
    }

    /// <summary>
    /// The base context is dropped, unlike Android, where a ContextWrapper hands its calls to that
    /// base.
    /// </summary>
    public ContextWrapper(Context baseContext)
    {
    }
  }

  public class Intent
  {
    public const string ActionView = "android.intent.action.VIEW";

    internal readonly Type Component;
    internal readonly string Action;
    internal readonly Android.Net.Uri Data;

    public Intent(Context packageContext, Type type)
    {
      Component = type;
    }

    public Intent(string action, Android.Net.Uri uri)
    {
      Action = action;
      Data = uri;
    }
  }

  public interface ISharedPreferences
  {
    int GetInt(string key, int defValue);
    bool GetBoolean(string key, bool defValue);
    ISharedPreferencesEditor Edit();
  }

  public interface ISharedPreferencesEditor
  {
    ISharedPreferencesEditor PutInt(string key, int value);
    ISharedPreferencesEditor PutBoolean(string key, bool value);
    bool Commit();
  }

  /// <summary>Android's &lt;map&gt; file: &lt;int name="k" value="1" /&gt;, &lt;boolean name="k" value="true" /&gt;.</summary>
  class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
  {
    readonly string file;
    readonly XElement map;

    public SharedPreferences(string file)
    {
      this.file = file;
      map = System.IO.File.Exists(file) ? XElement.Load(file) : new XElement("map");
    }

    XAttribute value(string key) =>
      map.Elements().FirstOrDefault(e => (string)e.Attribute("name") == key)?.Attribute("value");

    public int GetInt(string key, int defValue) => (int?)value(key) ?? defValue;

    public bool GetBoolean(string key, bool defValue) => (bool?)value(key) ?? defValue;

    /// <summary>
    /// The editor reloads the file, and this object never sees its changes: a committed value is
    /// read back only through a later GetSharedPreferences. On Android the same preferences object
    /// sees the change at once.
    /// </summary>
    public ISharedPreferencesEditor Edit() => new SharedPreferences(file);

    public ISharedPreferencesEditor PutInt(string key, int value) => put("int", key, value);

    public ISharedPreferencesEditor PutBoolean(string key, bool value) => put("boolean", key, value);

    ISharedPreferencesEditor put(string type, string key, object v)
    {
      value(key)?.Parent.Remove();
      map.Add(new XElement(type, new XAttribute("name", key), new XAttribute("value", v)));
      return this;
    }

    /// <summary>
    /// Gives true or throws: a write that fails raises its IO exception here, where Android's
    /// commit returns false.
    /// </summary>
    public bool Commit()
    {
      Directory.CreateDirectory(Path.GetDirectoryName(file));
      System.IO.File.WriteAllText(file, "<?xml version='1.0' encoding='utf-8' standalone='yes' ?>\n" + map + "\n");
      return true;
    }
  }
}

namespace Android.Content.PM
{
  [Flags]
  public enum ConfigChanges
  {
    Orientation = 0x80,
    ScreenSize = 0x400,
  }

  public enum ScreenOrientation
  {
    Unspecified = -1,
    Portrait = 1,
  }

  public class PackageInfo
  {
    public string VersionName { get; set; }
  }

  /// <summary>Knows the one installed app, from its shipped manifest.</summary>
  public class PackageManager
  {
    /// <summary>
    /// The name and flags are ignored, so any name gives this app's version. Android throws
    /// NameNotFoundException for a package that isn't installed.
    /// </summary>
    public PackageInfo GetPackageInfo(string packageName, int flags)
    {
      var manifest = Launcher.Manifest;
      return new PackageInfo
      {
        VersionName = (string)manifest.Attribute(Launcher.AndroidNs + "versionName"),
      };
    }
  }
}

namespace Android.Content.Res
{
  public class Configuration
  {
  }

  public class Resources
  {
    public string GetString(int id) => Launcher.Text(Launcher.Name("String", id));

    public string GetText(int id) => GetString(id);
  }

  /// <summary>Opens Assets/&lt;path&gt; shipped next to the app assembly.</summary>
  public class AssetManager
  {
    public AssetFileDescriptor OpenFd(string fileName)
    {
      var path = Launcher.Shipped(Path.Combine("Assets", fileName));
      if (!System.IO.File.Exists(path))
      {
        throw new Java.IO.FileNotFoundException(fileName);
      }
      return new AssetFileDescriptor(new Java.IO.FileDescriptor(path, fileName), 0, new FileInfo(path).Length);
    }
  }

  public class AssetFileDescriptor
  {
    public Java.IO.FileDescriptor FileDescriptor { get; }
    public long StartOffset { get; }
    public long Length { get; }

    internal AssetFileDescriptor(Java.IO.FileDescriptor fileDescriptor, long startOffset, long length)
    {
      FileDescriptor = fileDescriptor;
      StartOffset = startOffset;
      Length = length;
    }

    /// <summary>Holds no open file here: SetDataSource reads the asset itself.</summary>
    public void Close()
    {
    }
  }
}

namespace Java.IO
{
  public class FileDescriptor
  {
    internal readonly string Path;
    internal readonly string AssetPath;

    internal FileDescriptor(string path, string assetPath)
    {
      Path = path;
      AssetPath = assetPath;
    }
  }

  public class IOException : Exception
  {
    public IOException(string message) : base(message)
    {
    }
  }

  public class FileNotFoundException : IOException
  {
    public FileNotFoundException(string message) : base(message)
    {
    }
  }
}
