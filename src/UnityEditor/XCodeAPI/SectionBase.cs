/*
 * Defines a project section that is read from text and written back. TextSection keeps its lines
 * verbatim: the heading it is given, then lines read until one matches the end-of-section pattern.
 */
using System.Collections.Generic;
using System.IO;

namespace UnityEditor.XCodeAPI
{
	internal abstract class SectionBase
	{
		public abstract void ReadSection (string curLine, TextReader sr);
		public abstract void WriteSection (TextWriter sw, GUIDToCommentMap comments);
	}

	internal class TextSection : SectionBase
	{
		public List<string> text = new List<string>();

		public override void ReadSection (string curLine, TextReader sr)
		{
			//do not lose the heading
			text.Add (curLine);

			PBXStream.ReadLinesWithConditionForLastLine (sr, text, s => { return PBXRegex.EndSection.IsMatch (s); });
		}

		public override void WriteSection (TextWriter sw, GUIDToCommentMap comments)
		{

			// Each text section is preceded by an empty line on output.
			sw.WriteLine();

			foreach(var line in text)
			  sw.WriteLine(line);
		}
	}
}
