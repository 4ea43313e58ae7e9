// Stand-in for Unity's Xcode API PBXGUID (no editor here): new object ids of a project file, 24 upper-case hex digits.
using System;

namespace UnityEditor.XCodeAPI
{
	internal static class PBXGUID
	{
		public static string Generate ()
		{
			return Guid.NewGuid ().ToString ("N").Substring (8).ToUpperInvariant ();
		}
	}
}
