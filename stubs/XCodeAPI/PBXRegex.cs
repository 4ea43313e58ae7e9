// Stand-in for Unity's Xcode API PBXRegex (no editor here): the line that ends a section of a project file.
using System.Text.RegularExpressions;

namespace UnityEditor.XCodeAPI
{
	internal static class PBXRegex
	{
		public static readonly Regex EndSection = new Regex (@"^\s*/\* End (\w+) section \*/\s*$");
	}
}
