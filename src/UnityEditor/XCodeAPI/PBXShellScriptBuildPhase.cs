/*
 * Shell script build phase whose main GUID list is files, exposed through the file property.
 */
using System.Collections.Generic;

namespace UnityEditor.XCodeAPI
{
	internal class PBXShellScriptBuildPhase : GUIDListBase
	{
		protected override string mainListName { get { return "files"; } }
		public List<string> file { get { return mainList; } }

		/// <summary>
		/// Static table shared by all instances; it names each property this phase recognizes and
		/// gives its type, and the base class gets it through knownProperties.
		/// </summary>
		static SortedDictionary<string, PropertyType> knownProps = new SortedDictionary<string, PropertyType> {
			{"isa", PropertyType.Regular},
			{"buildActionMask", PropertyType.Regular},
			{"files", PropertyType.CommentedGuidList},
			{"inputPaths", PropertyType.RegularList},
			{"outputPaths", PropertyType.RegularList},
			{"shellPath", PropertyType.Regular},
			{"shellScript", PropertyType.Regular},
			{"runOnlyForDeploymentPostprocessing", PropertyType.Regular}
		};
		protected override SortedDictionary<string, PropertyType> knownProperties { get { return knownProps; } }
	}
}
