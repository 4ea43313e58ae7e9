/*
 * Sorts project files by how an Xcode build treats them.
 */
namespace UnityEditor.XCodeAPI {
  internal enum PBXFileType {
    NotBuildable,
    Framework,
    Source,
    Resource,
    CopyFile
  }
}
