/*
 * Static helpers for the Android project: a lazily cached data folder path, a name-to-id map of
 * drawable resources built by reflection, a fixed fallback date, a clock value offset from UTC,
 * and parsing of "rgb(r,g,b)" strings into Android colors.
 */
using Android.Content;
using Android.OS;
using IXDETIX.XamarinForms.Droid.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Environment = System.Environment;
using Path = System.IO.Path;

[assembly: Xamarin.Forms.Dependency(typeof(Common))]
namespace IXDETIX.XamarinForms.Droid.Helpers
{
  public class Common
  {
    /// <summary>
    /// An empty string means the folder has not been looked up yet; if PCLFileSystem.GetDataFolder
    /// itself returns an empty string, every read asks it again.
    /// </summary>
    static string _DataFolder = "";
    public static string DataFolder
    {
      get
      {
        if (_DataFolder == "")
        {
          _DataFolder = PCLFileSystem.GetDataFolder();
        }
        return _DataFolder;
      }
    }

    /// <summary>
    /// Filled on the first GetDrawingResourceByName call with every constant in Resource.Drawable,
    /// keyed by the resource field name.
    /// </summary>
    public static Dictionary<string, int> DrawingResources = new Dictionary<string, int>();
    /// <summary>
    /// The name is matched without directory or extension, so "icons/save.png" looks up "save"; an
    /// unknown name, or any exception while building or reading the map, returns 0.
    /// </summary>
    public static int GetDrawingResourceByName(string name)
    {
      try
      {
        if (DrawingResources.Count == 0)
        {
          var fields = typeof(Resource.Drawable).GetFields();
          foreach (FieldInfo info in fields)
          {
            DrawingResources.Add(info.Name, Convert.ToInt32(info.GetRawConstantValue()));
          }
        }
        if (DrawingResources.ContainsKey(Path.GetFileNameWithoutExtension(name)))
        {
          return DrawingResources[Path.GetFileNameWithoutExtension(name)];
        }
        else
          return 0;
      }
      catch
      {
        return 0;
      }
    }

    public static DateTime SafeMinDateValue()
    {
      // Day and month are both 1, so a culture's day/month order does not change the parsed date.
      return Convert.ToDateTime("1/1/2000");
    }

    public static DateTime GetCurrentCentralTime()
    {
      // Converts local time to UTC and subtracts a fixed five hours with no daylight-saving
      // adjustment, so 18:00 UTC gives 13:00.
      return TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.Utc).AddHours(-5);
    }

    /// <summary>
    /// "rgb(10, 20, 30)" splits into "10", " 20" and " 30", and int.TryParse accepts the leading
    /// spaces; fewer than three comma-separated parts throws IndexOutOfRangeException.
    /// </summary>
    public static Android.Graphics.Color GetColorFromRGBString(string RGB)
    {
      string[] rgbParts = RGB.Replace("rgb(", "").Replace(")", "").Split(',');

      int r = 100;
      int g = 100;
      int b = 100;

      int.TryParse(rgbParts[0], out r);
      int.TryParse(rgbParts[1], out g);
      int.TryParse(rgbParts[2], out b);

      return Android.Graphics.Color.Rgb(r, g, b);
    }


  }
}
