using System;

namespace UnityEditor.XCodeAPI {
  /// <summary>
  /// How a property is written in the project file; None is last and marks no match.
  /// </summary>
  internal enum PropertyType {
    Regular,            // property = value 
    RegularList,        // property = ( <value> );
    CommentedGuid,      // Some elements are represented like this: property = Guid /* Comment */
    CommentedGuidList,
    BuildPropertiesList,
    ProjectAttributeList,
    ProjectReferenceList,
    None
  };
}
