using System.IO;
using UnityEditor.XCodeAPI;
using Xunit;

namespace Game.Tests.Tools
{
    // Job 40: sections of a project.pbxproj read into their objects and written back as Xcode writes them.
    public class XcodeProjectTests
    {
        [Fact]
        public void SectionsAreReadIntoObjectsAndWrittenBackUnchanged()
        {
            var text = string.Join("\n", "",
                "/* Begin PBXGroup section */",
                "\t\t29B97314FDCFA39411CA2CEA /* CustomTemplate */ = {",
                "\t\t\tisa = PBXGroup;",
                "\t\t\tchildren = (",
                "\t\t\t\t1D6058910D05DD3D006BFB54 /* Unity-iPhone.app */,",
                "\t\t\t\t29B97315FDCFA39411CA2CEA /* Other Sources */,",
                "\t\t\t);",
                "\t\t\tname = CustomTemplate;",
                "\t\t\tsourceTree = \"<group>\";",
                "\t\t};",
                "/* End PBXGroup section */",
                "",
                "/* Begin PBXShellScriptBuildPhase section */",
                "\t\t83B256E01E9A4E1B0053D3C1 /* ShellScript */ = {",
                "\t\t\tisa = PBXShellScriptBuildPhase;",
                "\t\t\tbuildActionMask = 2147483647;",
                "\t\t\tfiles = (",
                "\t\t\t);",
                "\t\t\tinputPaths = (",
                "\t\t\t\t\"$(SRCROOT)/Data\",",
                "\t\t\t);",
                "\t\t\trunOnlyForDeploymentPostprocessing = 0;",
                "\t\t\tshellPath = /bin/sh;",
                "\t\t\tshellScript = \"rm -rf \\\"$TARGET_BUILD_DIR/Data\\\"\\ncp -Rf \\\"$PROJECT_DIR/Data\\\" .\";",
                "\t\t};",
                "/* End PBXShellScriptBuildPhase section */",
                "");
            var comments = new GUIDToCommentMap();
            var groups = new KnownSectionBase<PBXGroup>(comments);
            var scripts = new KnownSectionBase<PBXShellScriptBuildPhase>(comments);
            var reader = new StringReader(text);
            for (string line; (line = reader.ReadLine()) != null;)
                if (PBXRegex.BeginSection.IsMatch(line))
                    (line.Contains("PBXGroup") ? (SectionBase)groups : scripts).ReadSection(line, reader);

            var group = groups["29B97314FDCFA39411CA2CEA"];
            Assert.Equal(new[] { "1D6058910D05DD3D006BFB54", "29B97315FDCFA39411CA2CEA" }, group.children);
            Assert.Equal("Unity-iPhone.app", comments["1D6058910D05DD3D006BFB54"]);
            Assert.Equal("<group>", group.m_Properties["sourceTree"]);
            var script = scripts["83B256E01E9A4E1B0053D3C1"];
            Assert.Empty(script.file);
            Assert.Equal("rm -rf \"$TARGET_BUILD_DIR/Data\"\ncp -Rf \"$PROJECT_DIR/Data\" .", script.m_Properties["shellScript"]);

            var written = new StringWriter { NewLine = "\n" };
            groups.WriteSection(written, comments);
            scripts.WriteSection(written, comments);
            Assert.Equal(text, written.ToString());
        }
    }
}
