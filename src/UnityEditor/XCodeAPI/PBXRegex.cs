using System.Text.RegularExpressions;

namespace UnityEditor.XCodeAPI
{
	internal static class PBXRegex
	{
		public static readonly Regex BeginSection = new Regex (@"^\s*/\* Begin (\w+) section \*/\s*$");
		public static readonly Regex EndSection = new Regex (@"^\s*/\* End (\w+) section \*/\s*$");
		public static readonly Regex Guid = new Regex (@"^[0-9A-F]{24}$");
	}
}
