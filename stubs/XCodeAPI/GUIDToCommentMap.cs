// Stand-in for Unity's Xcode API GUIDToCommentMap (no editor here): the comment map a section is written with; TextSection writes its lines as read and asks it nothing.
namespace UnityEditor.XCodeAPI
{
	internal class GUIDToCommentMap
	{
	}
}
