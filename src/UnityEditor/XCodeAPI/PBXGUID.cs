using System;

namespace UnityEditor.XCodeAPI
{
	/// <summary>
	/// Object ids of a project file: 24 upper-case hex digits.
	/// </summary>
	internal static class PBXGUID
	{
		public static string Generate ()
		{
			return Guid.NewGuid ().ToString ("N").Substring (8).ToUpperInvariant ();
		}

		public static bool IsGuid (string value)
		{
			return value != null && PBXRegex.Guid.IsMatch (value);
		}
	}
}
