using System.Collections.Generic;

namespace UnityEditor.XCodeAPI
{
	/// <summary>
	/// A folder of the project navigator; its children are file references and groups.
	/// </summary>
	internal class PBXGroup : GUIDListBase
	{
		protected override string mainListName { get { return "children"; } }
		public List<string> children { get { return mainList; } }

		static SortedDictionary<string, PropertyType> knownProps = new SortedDictionary<string, PropertyType> {
			{"isa", PropertyType.Regular},
			{"children", PropertyType.CommentedGuidList},
			{"name", PropertyType.Regular},
			{"path", PropertyType.Regular},
			{"sourceTree", PropertyType.Regular}
		};
		protected override SortedDictionary<string, PropertyType> knownProperties { get { return knownProps; } }
	}
}
