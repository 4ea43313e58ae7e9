/*
 * Runs SoundBuilder twice in a temporary directory set as the working directory and checks the
 * generated Sound.cs text each time. The first build gives every MasterAudio group a number. The
 * second build runs after one group is removed and one is added. The finally block puts the old
 * directory back and deletes the temporary tree, whatever the asserts do.
 */
using System;
using System.IO;
using DarkTonic.MasterAudio;
using DRARITEC.Audio;
using UnityEngine;
using Xunit;

namespace Game.Tests.Tools
{
    // SoundBuilder writes the Sound enum (under the working directory) from the MasterAudio groups.
    public class SoundBuilderTests
    {
        [Fact]
        public void BuilderWritesTheGroupsAsSoundMembersKeepingExistingValues()
        {
            EngineLoop.Reset();
            // The builder writes to a path relative to the working directory, so the old value is
            // saved and the temporary directory is used in its place.
            var previous = Environment.CurrentDirectory;
            var root = Directory.CreateTempSubdirectory("sound-builder").FullName;
            Environment.CurrentDirectory = root;
            try
            {
                var go = new GameObject("MasterAudio");
                var audio = go.AddComponent<MasterAudio>();
                audio.CreateGroup("Tap");
                audio.CreateGroup("drink");
                go.AddComponent<SoundBuilder>().BuildSoundsEnum();
                var file = Path.Combine(root, "Assets/Scripts/Audio/Sound.cs");
                // None = -1 comes first. Then the groups follow in creation order from 0, with
                // their names kept as typed. The expected text uses \r\n line breaks and an
                // eight-space indent.
                Assert.Contains("None = -1,\r\n        Tap = 0,\r\n        drink = 1", File.ReadAllText(file));

                // A rebuild keeps the numbers of the groups still there and numbers new ones above every old one.
                UnityEngine.Object.DestroyImmediate(audio.transform.Find("Tap").gameObject);
                audio.CreateGroup("eat");
                go.AddComponent<SoundBuilder>().BuildSoundsEnum();
                var text = File.ReadAllText(file);
                // drink keeps 1, and eat gets 2, one above the highest old number. The 0 that Tap
                // freed is not used again.
                Assert.Contains("None = -1,\r\n        drink = 1,\r\n        eat = 2", text);
                Assert.DoesNotContain("Tap", text);
                Assert.StartsWith("namespace DRARITEC.Audio", text);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                // The old directory is restored first, so the temporary tree is not the process's
                // working directory when it is deleted.
                Directory.Delete(root, true);
            }
        }
    }
}
