/*
 * Places the small scene helper components on fresh objects, runs the frame loop and checks each
 * result. The helpers are a billboard, field-of-view and size scalers for cameras, a texture
 * scroller, the sound components and the blink behaviour. It also checks which objects survive a
 * scene load.
 */
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using DRARITEC.Audio;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Tools
{
    // The small components scenes carry, each placed on an object while the frame loop runs.
    public class SceneHelperTests
    {
        [Fact]
        public void HelperComponentsDoTheirWorkInTheFrameLoop()
        {
            EngineLoop.Reset();
            // Tagged MainCamera so that helpers looking up the main camera find it.
            var cameraObject = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
            cameraObject.transform.position = new Vector3(0, 0, -10);
            var billboard = new GameObject("Billboard", typeof(BillboardBehaviour));
            billboard.transform.position = new Vector3(1, 0, 0);
            var fov = new GameObject("FovCamera", typeof(FOVController)).GetComponent<Camera>();
            var scaled = new GameObject("ScaledCamera", typeof(Camera));
            // The scaler is kept inactive while its private curve is set by reflection, so the
            // curve is in place when it activates.
            scaled.SetActive(false);
            var scaler = scaled.AddComponent<CameraSizeScaler>();
            // The curve maps aspect 1 to size 5 and aspect 2 to size 10, so 16:9, about 1.778,
            // gives about 8.89.
            typeof(CameraSizeScaler).GetField("_curve", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scaler, AnimationCurve.Linear(1, 5, 2, 10));
            scaled.SetActive(true);
            var water = new GameObject("Water", typeof(MeshRenderer)).AddComponent<BaseTextureAnimator>();
            water.OffsetSpeed = new Vector2(0.5f, 0);
            var kept = new GameObject("Kept", typeof(DontDestroyOnLoad));
            var dropped = new GameObject("Dropped");

            var audio = new GameObject("MasterAudio").AddComponent<MasterAudio>();
            foreach (var group in new[] { "Tap", "drink", "eat" }) audio.CreateGroup(group);
            // FromJsonOverwrite sets the private sound field from the enum's integer value.
            JsonUtility.FromJsonOverwrite("{\"_sound\": " + (int)Sound.Tap + "}", new GameObject("Intro").AddComponent<SoundOnStart>());
            var button = new GameObject("Button", typeof(Button)).GetComponent<Button>();
            JsonUtility.FromJsonOverwrite("{\"_sound\": " + (int)Sound.drink + "}", button.gameObject.AddComponent<ButtonSound>());
            var player = new GameObject("Player").AddComponent<SoundPlayer>();

            EngineLoop.RunFrames(60);
            // The billboard faces away from the camera: its position (1,0,0) minus the camera's
            // (0,0,-10) is (1,0,10).
            Assert.True(Vector3.Distance(new Vector3(1, 0, 10).normalized, billboard.transform.forward) < 1e-4f);
            Assert.Equal(22.09f, fov.fieldOfView, 0.01f); // 55° high at 2:3 is 38.3° across: 22.1° high at 16:9
            Assert.Equal(5 + 5 * (16f / 9 - 1), scaled.GetComponent<Camera>().orthographicSize, 0.001f);
            // Sixty frames make one second here, so a speed of 0.5 gives an offset of 0.5.
            Assert.Equal(0.5f, water.GetComponent<Renderer>().material.mainTextureOffset.x, 0.001f);
            // During the frames only the start sound played, and the button plays only when
            // clicked.
            Assert.Equal(new[] { "Tap" }, MasterAudio.PlayedSounds.Select(s => s.GroupName));
            button.onClick.Invoke();
            player.PlaySound("EAT");
            player.PlaySound("eat"); // still playing: not restarted
            Assert.Equal(new[] { "Tap", "drink", "eat" }, MasterAudio.PlayedSounds.Select(s => s.GroupName));

            // The blink state behaviour: the animator crossfades to Blink 4 to 8 s after the state is entered.
            var animator = new GameObject("Eyes").AddComponent<Animator>();
            var blink = ScriptableObject.CreateInstance<LoopBlinkWithDelay>();
            var entered = Time.time;
            blink.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            // The loop stops at Blink or after 10 s, and the upper bound of 8.1 leaves room for a
            // frame's overshoot.
            while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Blink") && Time.time < entered + 10)
            {
                EngineLoop.RunFrame();
                blink.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            }
            Assert.InRange(Time.time - entered, 4f, 8.1f);

            // Scenes are only registered when Empty is missing, so the test runs alone or after
            // others.
            if (!SceneManager.RegisteredScenes.Contains("Empty")) GameHost.Register();
            SceneManager.LoadScene("Empty");
            EngineLoop.RunFrame();
            // The destroyed object compares equal to null, while the kept one survives the load.
            Assert.True(kept != null && dropped == null);
        }
    }
}
