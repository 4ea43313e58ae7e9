using System.Collections.Generic;

namespace UnityEditor.XCodeAPI
{
	/// <summary>
	/// The comment written after each object id, e.g. "main.mm in Sources" in
	/// "1D60589B0D05DD56006BFB54 /* main.mm in Sources */".
	/// </summary>
	internal class GUIDToCommentMap
	{
		private readonly Dictionary<string, string> m_Dict = new Dictionary<string, string> ();

		/// <summary>
		/// Null when the id has no comment.
		/// </summary>
		public string this [string guid]
		{
			get
			{
				string comment;
				return guid != null && m_Dict.TryGetValue (guid, out comment) ? comment : null;
			}
		}

		public void Add (string guid, string comment)
		{
			m_Dict [guid] = comment;
		}

		public void Remove (string guid)
		{
			m_Dict.Remove (guid);
		}

		/// <summary>
		/// The id followed by its comment, if it has one.
		/// </summary>
		public string Write (string guid)
		{
			var comment = this [guid];
			return comment == null ? guid : string.Format ("{0} /* {1} */", guid, comment);
		}
	}
}
