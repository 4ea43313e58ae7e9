using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEditor.XCodeAPI
{
	/// <summary>
	/// A section whose objects are read into T, e.g. KnownSectionBase&lt;PBXGroup&gt; for
	/// "/* Begin PBXGroup section */". Objects are kept and written in id order, as Xcode does; the
	/// comments met while reading go to the comment map.
	/// </summary>
	internal class KnownSectionBase<T> : SectionBase where T : PBXObject, new()
	{
		private string m_Name;
		private List<PBXToken> m_Tokens;
		private int m_Pos;

		public readonly SortedDictionary<string, T> entries = new SortedDictionary<string, T> (StringComparer.Ordinal);
		public readonly GUIDToCommentMap comments;

		public KnownSectionBase (GUIDToCommentMap comments = null) : this (typeof (T).Name, comments)
		{
		}

		public KnownSectionBase (string sectionName, GUIDToCommentMap comments = null)
		{
			m_Name = sectionName;
			this.comments = comments ?? new GUIDToCommentMap ();
		}

		public T this [string guid]
		{
			get
			{
				T obj;
				return entries.TryGetValue (guid, out obj) ? obj : null;
			}
		}

		public void AddEntry (T obj)
		{
			entries [obj.guid] = obj;
		}

		public void RemoveEntry (string guid)
		{
			entries.Remove (guid);
		}

		public override void ReadSection (string curLine, TextReader sr)
		{
			var match = PBXRegex.BeginSection.Match (curLine);
			if (match.Success)
				m_Name = match.Groups [1].Value;

			var lines = new List<string> ();
			PBXStream.ReadLinesWithConditionForLastLine (sr, lines, s => PBXRegex.EndSection.IsMatch (s));
			if (lines.Count > 0 && PBXRegex.EndSection.IsMatch (lines [lines.Count - 1]))
				lines.RemoveAt (lines.Count - 1);

			m_Tokens = PBXStream.Tokenize (string.Join ("\n", lines));
			m_Pos = 0;
			while (SkipComments () < m_Tokens.Count)
				AddEntry (ReadObject ());
			m_Tokens = null;
		}

		/// <summary>
		/// An empty section is not written.
		/// </summary>
		public override void WriteSection (TextWriter sw, GUIDToCommentMap comments)
		{
			if (entries.Count == 0)
				return;

			sw.WriteLine ();
			sw.WriteLine ("/* Begin {0} section */", m_Name);
			foreach (var obj in entries.Values)
				obj.WriteToSection (sw, comments);
			sw.WriteLine ("/* End {0} section */", m_Name);
		}

		/// <summary>
		/// Reads "id = { key = value; key = ( item, ... ); ... };".
		/// </summary>
		private T ReadObject ()
		{
			var obj = new T ();
			obj.guid = ReadValue ();
			Expect ('=');
			Expect ('{');
			while (!IsNext ('}'))
			{
				var key = ReadValue ();
				Expect ('=');
				if (IsNext ('('))
				{
					Expect ('(');
					var list = new List<string> ();
					while (!IsNext (')'))
					{
						list.Add (ReadValue ());
						if (IsNext (','))
							Expect (',');
					}
					Expect (')');
					obj.m_ListProperties [key] = list;
				}
				else if (IsNext ('{'))
				{
					throw new FormatException (string.Format ("Nested dictionary {0} is not supported in {1}", key, m_Name));
				}
				else
				{
					obj.m_Properties [key] = ReadValue ();
				}
				Expect (';');
			}
			Expect ('}');
			Expect (';');
			return obj;
		}

		private int SkipComments ()
		{
			while (m_Pos < m_Tokens.Count && m_Tokens [m_Pos].comment != null)
				m_Pos++;
			return m_Pos;
		}

		private bool IsNext (char symbol)
		{
			return SkipComments () < m_Tokens.Count && m_Tokens [m_Pos].symbol == symbol;
		}

		private void Expect (char symbol)
		{
			if (!IsNext (symbol))
				throw new FormatException (string.Format ("'{0}' expected in {1} section", symbol, m_Name));
			m_Pos++;
		}

		/// <summary>
		/// A value; a comment right after it is kept as the value's comment.
		/// </summary>
		private string ReadValue ()
		{
			if (SkipComments () >= m_Tokens.Count || m_Tokens [m_Pos].value == null)
				throw new FormatException (string.Format ("Value expected in {0} section", m_Name));

			var value = m_Tokens [m_Pos++].value;
			if (m_Pos < m_Tokens.Count && m_Tokens [m_Pos].comment != null)
				comments.Add (value, m_Tokens [m_Pos++].comment);
			return value;
		}
	}
}
