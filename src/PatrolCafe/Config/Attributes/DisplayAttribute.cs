/*
 * Attribute that marks a type with a display flag and an optional name, plus helpers that read it
 * back from an object or a type.
 */
using System;
using System.Linq;
using System.Reflection;

namespace PatrolCafe.Config.Attributes
{
  public sealed class Display : Attribute
  {
    public bool NeedToDisplay;
    public string DisplayName;

    public Display(bool needToDisplay)
    {
      NeedToDisplay = needToDisplay;
    }

    public Display(bool needToDisplay, string displayName)
    {
      NeedToDisplay = needToDisplay;
      DisplayName = displayName;
    }
  }

  public static class DisplayExtensions
  {
    public static Display GetDisplayAttribute(object obj)
    {
      var type = obj.GetType();
      // A null obj throws NullReferenceException at GetType.
      return GetDisplayAttribute(type);
    }

    public static Display GetDisplayAttribute(this Type type)
    {
      // Inherited attributes are ignored because of the false argument; null comes back when the
      // type carries none.
      return type.GetCustomAttributes(typeof(Display), false)
                 .OfType<Display>()
                 .FirstOrDefault();
    }
  }
}
