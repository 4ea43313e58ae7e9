namespace UnityEditor.XCodeAPI {
  public enum PBXSourceTree {
    /// <summary>
    /// Tells what base a file's path is relative to inside the Xcode project.
    /// </summary>
    Absolute, // Used when we specify an absolute path. Ex: /System/Library/Frameworks/Accelerate.framework
    Group,    // Used when path is relative to the group it's contained in. The group itself has a path, which may not be contiguous to Unitys PBXGroup
    Build,    // Used when path is relative to build root (project dir) Ex: Classes/UnityAppController.mm
    Developer,// Refers to path in dev tool dir from xcode settings. Ex: Platforms/iPhoneOS.platform/Developer/SDKs/iPhoneOS5.1.sdk.
    Sdk,      // SDKROOT, refers to the build sdk path. Ex: "System/Library/Frameworks/Accelerate.framework"
    Source    // Used when path is relative to app dir Ex: Data
  }
}
