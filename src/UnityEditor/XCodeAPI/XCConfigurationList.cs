/*
 * Configuration list object whose main GUID list is buildConfigurations, exposed as buildConfig. A
 * static known-property table types isa and that list.
 */
using System.Collections.Generic;

namespace UnityEditor.XCodeAPI
{
	internal class XCConfigurationList : GUIDListBase
	{
		protected override string mainListName { get { return "buildConfigurations"; } }
		public List<string> buildConfig { get { return mainList; } }

		static SortedDictionary<string, PropertyType> knownProps = new SortedDictionary<string, PropertyType> {
			{"isa", PropertyType.Regular},
			{"buildConfigurations", PropertyType.CommentedGuidList}
		};
		protected override SortedDictionary<string, PropertyType> knownProperties { get { return knownProps; } }

		/// <summary>
		/// Builds a new list with a fresh GUID, an empty buildConfigurations list and
		/// defaultConfigurationIsVisible set to "0".
		/// </summary>
		public static XCConfigurationList Create ()
		{
			XCConfigurationList configurationList = new XCConfigurationList ();
			configurationList.guid = PBXGUID.Generate ();
			configurationList.m_Properties ["isa"] = "XCConfigurationList";
			configurationList.m_ListProperties ["buildConfigurations"] = new List<string> ();
			configurationList.m_Properties ["defaultConfigurationIsVisible"] = "0";
			return configurationList;
		}
	}
}
