using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEditor.XCodeAPI
{
	/// <summary>
	/// An object of the project file: its id, its single-valued properties and its list properties.
	/// </summary>
	internal class PBXObject
	{
		public string guid;
		protected internal Dictionary<string, string> m_Properties = new Dictionary<string, string> ();
		protected internal Dictionary<string, List<string>> m_ListProperties = new Dictionary<string, List<string>> ();

		/// <summary>
		/// How known keys are written; other keys are written by the shape of their value, an id
		/// with its comment when the map has one.
		/// </summary>
		protected virtual SortedDictionary<string, PropertyType> knownProperties { get { return null; } }

		/// <summary>
		/// Writes the object Xcode's way: id line, isa first, then the other keys in ordinal order.
		/// </summary>
		public void WriteToSection (TextWriter sw, GUIDToCommentMap comments)
		{
			sw.WriteLine ("\t\t{0} = {{", comments.Write (guid));

			var keys = m_Properties.Keys.Concat (m_ListProperties.Keys)
				.OrderBy (k => k == "isa" ? 0 : 1)
				.ThenBy (k => k, System.StringComparer.Ordinal);

			foreach (var key in keys)
			{
				string value;
				if (m_Properties.TryGetValue (key, out value))
				{
					sw.WriteLine ("\t\t\t{0} = {1};", PBXStream.QuoteIfNeeded (key), WriteValue (key, value, comments));
					continue;
				}

				sw.WriteLine ("\t\t\t{0} = (", PBXStream.QuoteIfNeeded (key));
				foreach (var item in m_ListProperties [key])
					sw.WriteLine ("\t\t\t\t{0},", WriteValue (key, item, comments));
				sw.WriteLine ("\t\t\t);");
			}

			sw.WriteLine ("\t\t};");
		}

		private string WriteValue (string key, string value, GUIDToCommentMap comments)
		{
			PropertyType type;
			var props = knownProperties;
			bool commented = props != null && props.TryGetValue (key, out type)
				? type == PropertyType.CommentedGuid || type == PropertyType.CommentedGuidList
				: PBXGUID.IsGuid (value) && comments [value] != null;

			return commented ? comments.Write (value) : PBXStream.QuoteIfNeeded (value);
		}
	}

	/// <summary>
	/// An object whose main content is one list of ids.
	/// </summary>
	internal abstract class GUIDListBase : PBXObject
	{
		protected abstract string mainListName { get; }

		public List<string> mainList
		{
			get
			{
				List<string> list;
				if (!m_ListProperties.TryGetValue (mainListName, out list))
					m_ListProperties [mainListName] = list = new List<string> ();
				return list;
			}
		}
	}

	/// <summary>
	/// A build phase: its main list is the build files it works on.
	/// </summary>
	internal abstract class FileGUIDListBase : GUIDListBase
	{
		protected override string mainListName { get { return "files"; } }
		public List<string> files { get { return mainList; } }

		static SortedDictionary<string, PropertyType> knownProps = new SortedDictionary<string, PropertyType> {
			{"isa", PropertyType.Regular},
			{"buildActionMask", PropertyType.Regular},
			{"files", PropertyType.CommentedGuidList},
			{"runOnlyForDeploymentPostprocessing", PropertyType.Regular}
		};
		protected override SortedDictionary<string, PropertyType> knownProperties { get { return knownProps; } }
	}
}
