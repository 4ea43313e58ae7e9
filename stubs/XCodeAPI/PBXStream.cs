// Stand-in for Unity's Xcode API PBXStream (no editor here): line reading of a project file's text.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEditor.XCodeAPI
{
	internal static class PBXStream
	{
		/// <summary>
		/// Adds lines to list up to and including the first for which condition holds (or to the
		/// end of the text).
		/// </summary>
		public static void ReadLinesWithConditionForLastLine (TextReader sr, List<string> list, Func<string, bool> condition)
		{
			string line;
			while ((line = sr.ReadLine ()) != null)
			{
				list.Add (line);
				if (condition (line))
					return;
			}
		}
	}
}
