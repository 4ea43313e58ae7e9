/*
 * Reads two sample sections of a project.pbxproj into TextSection objects and writes them back.
 * The test checks that the output matches the input character for character. It then builds a new
 * PBXSourcesBuildPhase and XCConfigurationList and checks that each sample section holds every
 * scalar property the new object has, plus the opening line of each list property it has. The two
 * new objects must also get different guids.
 */
using System.Collections.Generic;
using System.IO;
using UnityEditor.XCodeAPI;
using Xunit;

namespace Game.Tests.Tools
{
    // Sections of a project.pbxproj read and written back as they stand; new objects hold what their sections hold.
    public class XcodeProjectTests
    {
        [Fact]
        public void SectionsAreWrittenBackAsReadAndNewObjectsHoldTheirSectionsProperties()
        {
            // The empty first and last strings make the text start and end with "\n". So the
            // equality check expects each section to be written as an empty line and then its
            // lines, each ending in "\n".
            var text = string.Join("\n", "",
                "/* Begin PBXSourcesBuildPhase section */",
                "\t\t1D60588E0D05DD3D006BFB54 /* Sources */ = {",
                "\t\t\tisa = PBXSourcesBuildPhase;",
                "\t\t\tbuildActionMask = 2147483647;",
                "\t\t\tfiles = (",
                "\t\t\t\t1D60589B0D05DD56006BFB54 /* main.mm in Sources */,",
                "\t\t\t);",
                "\t\t\trunOnlyForDeploymentPostprocessing = 0;",
                "\t\t};",
                "/* End PBXSourcesBuildPhase section */",
                "",
                "/* Begin XCConfigurationList section */",
                "\t\t1D6058960D05DD3E006BFB54 /* Build configuration list */ = {",
                "\t\t\tisa = XCConfigurationList;",
                "\t\t\tbuildConfigurations = (",
                "\t\t\t\t1D6058940D05DD3E006BFB54 /* Release */,",
                "\t\t\t);",
                "\t\t\tdefaultConfigurationIsVisible = 0;",
                "\t\t\tdefaultConfigurationName = Release;",
                "\t\t};",
                "/* End XCConfigurationList section */",
                "");
            var sections = new List<TextSection>();
            var reader = new StringReader(text);
            for (string line; (line = reader.ReadLine()) != null;)
                if (line.StartsWith("/* Begin "))
                {
                    sections.Add(new TextSection());
                    sections[^1].ReadSection(line, reader);
                }
            // "\n" matches the joined input, where the default NewLine on Windows would be \r\n.
            var written = new StringWriter { NewLine = "\n" };
            foreach (var section in sections)
                section.WriteSection(written, new GUIDToCommentMap());
            Assert.Equal(text, written.ToString());

            // The objects are listed in the same order as the sections in the text, so created[i]
            // pairs with sections[i].
            PBXObject[] created = { PBXSourcesBuildPhase.Create(), XCConfigurationList.Create() };
            Assert.Equal(created.Length, sections.Count);
            for (int i = 0; i < created.Length; i++)
            {
                foreach (var p in created[i].m_Properties)
                    Assert.Contains($"\t\t\t{p.Key} = {p.Value};", sections[i].text);
                foreach (var key in created[i].m_ListProperties.Keys)
                    Assert.Contains($"\t\t\t{key} = (", sections[i].text);
            }
            Assert.NotEqual(created[0].guid, created[1].guid);
        }
    }
}
