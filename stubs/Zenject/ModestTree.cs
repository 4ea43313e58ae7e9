// Stand-in for ModestTree (Zenject's helper library, no Zenject here): the Linq extensions the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModestTree
{
  public static class LinqExtensions
  {
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
      foreach (var item in source) action(item);
    }

    /// <summary>True when the sequence has no element; a null sequence (e.g. an unset string) counts as empty.</summary>
    public static bool IsEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();
  }
}
