// Stand-in for Unity's Xcode API PBXGroup (no editor here): a folder of the project navigator, whose main list is its children.
namespace UnityEditor.XCodeAPI
{
	internal class PBXGroup : GUIDListBase
	{
		protected override string mainListName { get { return "children"; } }
	}
}
