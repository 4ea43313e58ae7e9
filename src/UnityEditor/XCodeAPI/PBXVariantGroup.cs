/*
 * Creates a variant group with a fresh GUID, the given name, a group-relative source tree and an
 * empty children list.
 */
namespace UnityEditor.XCodeAPI
{
	internal class PBXVariantGroup : PBXGroup
	{
		public static PBXVariantGroup Create (string name)
		{
			PBXVariantGroup group = new PBXVariantGroup ();
			group.guid = PBXGUID.Generate ();
			group.m_Properties ["isa"] = "PBXVariantGroup";
			group.m_Properties ["name"] = name;
			group.m_Properties ["sourceTree"] = "<group>";
			group.m_ListProperties ["children"] = new System.Collections.Generic.List<string> ();
			return group;
		}
	}
}
