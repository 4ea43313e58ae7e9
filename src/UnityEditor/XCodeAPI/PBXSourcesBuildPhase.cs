/*
 * Creates a sources build phase with a fresh GUID, its isa type, a fixed build-action mask, the
 * deployment flag set to "0" and an empty files list.
 */
namespace UnityEditor.XCodeAPI
{
	internal class PBXSourcesBuildPhase : FileGUIDListBase
	{
		public static PBXSourcesBuildPhase Create ()
		{
			PBXSourcesBuildPhase buildPhase = new PBXSourcesBuildPhase ();
			buildPhase.guid = PBXGUID.Generate ();

			buildPhase.m_Properties ["isa"] = "PBXSourcesBuildPhase";
			buildPhase.m_Properties ["buildActionMask"] = "2147483647";
			buildPhase.m_ListProperties ["files"] = new System.Collections.Generic.List<string> ();
			buildPhase.m_Properties ["runOnlyForDeploymentPostprocessing"] = "0";
			return buildPhase;
		}
	}
}
