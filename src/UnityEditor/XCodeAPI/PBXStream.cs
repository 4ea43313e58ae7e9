using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEditor.XCodeAPI
{
	/// <summary>
	/// Line reading and value quoting of the project file's text.
	/// </summary>
	internal static class PBXStream
	{
		private const string Symbols = "={}();,";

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

		/// <summary>
		/// Values made only of letters, digits and _$./ stay bare, others are quoted and escaped.
		/// </summary>
		public static string QuoteIfNeeded (string value)
		{
			if (value.Length > 0 && value.All (c => char.IsLetterOrDigit (c) && c < 128 || "_$./".IndexOf (c) >= 0))
				return value;

			var sb = new StringBuilder ("\"");
			foreach (var c in value)
			{
				switch (c)
				{
					case '"': sb.Append ("\\\""); break;
					case '\\': sb.Append ("\\\\"); break;
					case '\n': sb.Append ("\\n"); break;
					case '\t': sb.Append ("\\t"); break;
					default: sb.Append (c); break;
				}
			}
			return sb.Append ('"').ToString ();
		}

		/// <summary>
		/// Splits text into symbols, values (quotes removed) and comments (without /* */).
		/// </summary>
		public static List<PBXToken> Tokenize (string text)
		{
			var tokens = new List<PBXToken> ();
			int i = 0;
			while (i < text.Length)
			{
				char c = text [i];
				if (char.IsWhiteSpace (c))
				{
					i++;
				}
				else if (c == '/' && i + 1 < text.Length && text [i + 1] == '*')
				{
					int end = text.IndexOf ("*/", i + 2, StringComparison.Ordinal);
					if (end < 0)
						throw new FormatException ("Unterminated comment");
					tokens.Add (new PBXToken { comment = text.Substring (i + 2, end - i - 2).Trim () });
					i = end + 2;
				}
				else if (Symbols.IndexOf (c) >= 0)
				{
					tokens.Add (new PBXToken { symbol = c });
					i++;
				}
				else if (c == '"')
				{
					var sb = new StringBuilder ();
					for (i++; i < text.Length && text [i] != '"'; i++)
					{
						if (text [i] == '\\' && i + 1 < text.Length)
						{
							i++;
							sb.Append (text [i] == 'n' ? '\n' : text [i] == 't' ? '\t' : text [i]);
						}
						else
							sb.Append (text [i]);
					}
					if (i >= text.Length)
						throw new FormatException ("Unterminated string");
					tokens.Add (new PBXToken { value = sb.ToString () });
					i++;
				}
				else
				{
					int start = i;
					while (i < text.Length && !char.IsWhiteSpace (text [i]) && Symbols.IndexOf (text [i]) < 0 && text [i] != '"' &&
					       !(text [i] == '/' && i + 1 < text.Length && text [i + 1] == '*'))
						i++;
					tokens.Add (new PBXToken { value = text.Substring (start, i - start) });
				}
			}
			return tokens;
		}
	}

	/// <summary>
	/// One of: a symbol, a value or a comment.
	/// </summary>
	internal struct PBXToken
	{
		public char symbol;
		public string value;
		public string comment;
	}
}
