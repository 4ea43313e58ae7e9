// Stand-in for Unity's Xcode API PBXObject, GUIDListBase and FileGUIDListBase (no editor here): an object's id, properties and list properties, and the list that is its main content.
using System.Collections.Generic;

namespace UnityEditor.XCodeAPI
{
	internal class PBXObject
	{
		public string guid;
		protected internal Dictionary<string, string> m_Properties = new Dictionary<string, string> ();
		protected internal Dictionary<string, List<string>> m_ListProperties = new Dictionary<string, List<string>> ();

		/// <summary>
		/// How each known key is written in the project file.
		/// </summary>
		protected virtual SortedDictionary<string, PropertyType> knownProperties { get { return null; } }
	}

	internal abstract class GUIDListBase : PBXObject
	{
		protected abstract string mainListName { get; }
		public List<string> mainList { get { return m_ListProperties [mainListName]; } }
	}

	/// <summary>
	/// A build phase: its main list is the build files it works on.
	/// </summary>
	internal abstract class FileGUIDListBase : GUIDListBase
	{
		protected override string mainListName { get { return "files"; } }
	}
}
