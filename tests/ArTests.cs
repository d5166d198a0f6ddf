/*
 * Exercises the AR scenes through the engine used by the tests. Each test builds game objects
 * carrying the game's components and steps frames with Engine.Step or Engine.Run. It feeds tracker
 * statuses, head rotations or trigger presses, then asserts on component state, the recorded
 * analytics calls, the loaded level or the files written. Tests change the static demo flag, the
 * soft-unlock settings' demo reel name and the application paths. The fields capture those values
 * before a test, and Dispose puts them back before the base cleanup, so no test leaks its changes
 * into the next.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Museum;
using UnityEngine;
using Vuforia;
using Xunit;

namespace Tests
{
    /// <summary>The AR scenes: the AR camera, tracked targets, the gaze menu, the museum's model and the data set copy.</summary>
    public class ArTests : EngineTest
    {
        /// <summary>
        /// All three are read when the test object is built, before the test body overwrites them,
        /// so Dispose can restore them afterwards.
        /// </summary>
        private readonly string m_DataPath = Application.dataPath;
        private readonly string m_StreamingAssetsPath = Application.streamingAssetsPath;
        private readonly string m_DemoReel = Engine.GetField<string>(SoftUnlockSettings.Instance, "demoReelTrackableName");

        public ArTests()
        {
            Player.Scenes.Register();
            // IsInDemo is static and shared by every test, so each test starts outside demo mode.
            // Dispose clears it again.
            DemoManager.IsInDemo = false;
        }

        public override void Dispose()
        {
            DemoManager.IsInDemo = false;
            Engine.SetField(SoftUnlockSettings.Instance, "demoReelTrackableName", m_DemoReel);
            Application.dataPath = m_DataPath;
            Application.streamingAssetsPath = m_StreamingAssetsPath;
            base.Dispose();
        }

        /// <summary>An image target named aName with the game's handler and one overlay (renderer, collider, light).</summary>
        private static ImageTargetBehaviour Target(string aName, out GameObject aOverlay)
        {
            GameObject lTarget = new GameObject(aName);
            lTarget.SetActive(false);
            ImageTargetBehaviour lTrackable = lTarget.AddComponent<ImageTargetBehaviour>();
            Engine.SetField(lTrackable, "m_TrackableName", aName);
            lTarget.AddComponent<MelteViaTrackableEventHandler>();
            aOverlay = Rigs.Child(lTarget, "Overlay");
            aOverlay.AddComponent<MeshRenderer>();
            aOverlay.AddComponent<BoxCollider>();
            aOverlay.AddComponent<Light>();
            lTarget.SetActive(true);
            return lTrackable;
        }

        private static bool Shown(GameObject aOverlay)
        {
            // True only when all three overlay components are enabled. A half-shown overlay counts
            // as hidden.
            return aOverlay.GetComponent<Renderer>().enabled && aOverlay.GetComponent<Collider>().enabled && aOverlay.GetComponent<Light>().enabled;
        }

        private static int Events(string aName)
        {
            // Counts the recorded analytics calls that are custom events with exactly this event
            // name. Other calls in the record are ignored.
            return Upsight.Records.Count(r => r.call == "recordCustomEvent" && (string)r.args["eventName"] == aName);
        }

        [Fact]
        public void OnTheFocusedArCameraATargetShowsItsOverlaysWhileTrackedAndHidesThemWhenLost()
        {
            GameObject lCamera = new GameObject("ARCamera");
            lCamera.SetActive(false);
            lCamera.AddComponent<ComponentFactoryStarterBehaviour>();
            lCamera.AddComponent<VuforiaBehaviour>();
            lCamera.AddComponent<ForceQCARAutoFocus>();
            lCamera.AddComponent<StereoController>();
            lCamera.AddComponent<DelayUpdateStereoValues>();
            // The mask renderer starts with a different material. The Same assertion below
            // therefore proves that MaskOutBehaviour swapped in maskMaterial, rather than passing
            // by default.
            Material lMask = new Material((Shader)null);
            MaskOutBehaviour lMaskOut = Rigs.Add<MaskOutBehaviour>(lCamera, "Mask");
            lMaskOut.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
            lMaskOut.maskMaterial = lMask;
            lCamera.SetActive(true);
            ImageTargetBehaviour lTrackable = Target("Card", out GameObject lOverlay);
            Engine.Step();
            Engine.Step();
            Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
            Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
            Assert.Same(lMask, lMaskOut.GetComponent<Renderer>().sharedMaterial);

            // Before any status is fed, the handler must already have hidden the overlay.
            Assert.False(Shown(lOverlay));
            // DETECTED followed by EXTENDED_TRACKED must leave the overlay shown and tracking set,
            // so extended tracking counts as still found.
            lTrackable.FeedStatus(TrackableBehaviour.Status.DETECTED);
            lTrackable.FeedStatus(TrackableBehaviour.Status.EXTENDED_TRACKED);
            Assert.True(Shown(lOverlay) && lTrackable.GetComponent<MelteViaTrackableEventHandler>().tracking);
            lTrackable.FeedStatus(TrackableBehaviour.Status.NOT_FOUND);
            Assert.False(Shown(lOverlay));
        }

        [Fact]
        public void AScannedDemoReelOrOtherCardIsReportedAndLeavesATemporaryUnlockTemporary()
        {
            // Dispose restores the real demo reel name afterwards.
            Engine.SetField(SoftUnlockSettings.Instance, "demoReelTrackableName", "Reel");
            SaveController.instance.TouchCodeTemporarySuccess();
            ImageTargetBehaviour lReel = Target("Reel", out _);
            ImageTargetBehaviour lOther = Target("Other", out _);
            Engine.Step();

            lReel.FeedStatus(TrackableBehaviour.Status.TRACKED);
            lOther.FeedStatus(TrackableBehaviour.Status.TRACKED);
            // Each tracked card adds exactly one event of its own kind and no conversion event.
            // The temporary unlock set above must stay temporary.
            Assert.Equal(1, Events("soft_unlock.ar_scan.demo"));
            Assert.Equal(1, Events("soft_unlock.ar_scan.other_app"));
            Assert.Equal(0, Events("soft_unlock.ar_scan.conversion"));
            Assert.True(SaveController.instance.IsTemporaryTCUnlock());
        }

        /// <summary>A menu entry (collider and ARMenuObject) inside its container, straight ahead at aYaw degrees.</summary>
        private static ARMenuObject Entry(float aYaw, bool aInDemo, EScene aScene)
        {
            GameObject lContainer = new GameObject("Container");
            lContainer.SetActive(false);
            GameObject lEntry = Rigs.Child(lContainer, "Entry");
            lEntry.transform.position = Quaternion.Euler(0f, aYaw, 0f) * Vector3.forward * 5f;
            lEntry.AddComponent<BoxCollider>();
            ARMenuObject lObject = lEntry.AddComponent<ARMenuObject>();
            Engine.SetField(lObject, "container", lContainer);
            Engine.SetField(lObject, "enabledInDemo", aInDemo);
            Engine.SetField(lObject, "sceneToLoad", aScene);
            lContainer.SetActive(true);
            return lObject;
        }

        [Fact]
        public void InTheArMenuTheSavedModelShowsAndTheGazedEntryLoadsItsSceneOnTriggerButInDemoOnlyIfEnabled()
        {
            new SavedArModel().Save(ArModelType.ISS);
            // In demo mode only entries built with aInDemo true may respond. The Skydome entry is
            // built disabled, and the assertion below expects it hidden.
            DemoManager.IsInDemo = true;
            Application.LoadLevel(ESceneMap.Value[EScene.ARMenu].name);
            Engine.Step();

            GameObject lModels = new GameObject("Models");
            lModels.SetActive(false);
            // Model is a non-public nested type, so a List of it is built through reflection, with
            // one entry per ArModelType. Each entry is bound to a child object named after its
            // type.
            Type lModelType = typeof(ARMuseumModels).GetNestedType("Model", System.Reflection.BindingFlags.NonPublic);
            IList lList = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(lModelType));
            foreach (ArModelType lType in Enum.GetValues(typeof(ArModelType)))
            {
                object lModel = Activator.CreateInstance(lModelType);
                lModelType.GetField("gameObject").SetValue(lModel, Rigs.Child(lModels, lType.ToString()));
                lModelType.GetField("type").SetValue(lModel, lType);
                lList.Add(lModel);
            }
            Engine.SetField(lModels.AddComponent<ARMuseumModels>(), "models", lList);
            lModels.SetActive(true);

            GameObject lHead = new GameObject("Head");
            lHead.AddComponent<CardboardHead>();
            ARManager lManager = lHead.AddComponent<ARManager>();
            lManager.m_HeadCam = lHead.AddComponent<Camera>();
            ARMenuObject lMuseum = Entry(0f, true, EScene.Museum);
            ARMenuObject lSkydome = Entry(45f, false, EScene.Skydome);
            int lActivated = 0;
            lMuseum.Activated += () => lActivated++;
            Engine.Step();
            // Children are created in enum order. Only the third one, taken by this assertion to
            // be the saved ISS model, may be active.
            Assert.Equal(new[] { false, false, true }, lModels.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf));
            Assert.False(lSkydome.gameObject.activeInHierarchy);

            // Gazing at the demo-disabled entry and pressing the trigger must do nothing, so the
            // manager stays enabled.
            Cardboard.SDK.SetHeadRotation(45f, 0f);
            Engine.Step();
            Cardboard.SDK.PressTrigger();
            Engine.Step();
            Assert.True(lManager.enabled);
            // Gazing straight ahead at the Museum entry fires Activated once and disables the
            // manager. After 6 seconds the Museum level is loaded.
            Cardboard.SDK.SetHeadRotation(0f, 0f);
            Engine.Step();
            Cardboard.SDK.PressTrigger();
            Engine.Step();
            Assert.Equal(1, lActivated);
            Assert.False(lManager.enabled);
            Engine.Run(6f);
            Assert.Equal(ESceneMap.Value[EScene.Museum].name, Application.loadedLevelName);
        }

        [Fact]
        public void RunFromAnObbTheTargetDataSetIsCopiedOutOfTheStreamingAssetsKeepingAnExistingCopy()
        {
            // The obb's streaming assets are laid out under the persistent data path. The target
            // data set sits in their QCAR folder.
            string lAssets = Path.Combine(Application.persistentDataPath, "obb", "StreamingAssets");
            Directory.CreateDirectory(Path.Combine(lAssets, "QCAR"));
            File.WriteAllText(Path.Combine(lAssets, "QCAR/View-Master-Target-Database.dat"), "targets");
            File.WriteAllText(Path.Combine(lAssets, "QCAR/View-Master-Target-Database.xml"), "<QCARConfig/>");
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "QCAR"));
            // An xml copy already exists at the destination. The assertions expect it kept as
            // "kept" while the missing .dat is copied in.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "QCAR/View-Master-Target-Database.xml"), "kept");
            Application.streamingAssetsPath = lAssets;
            // The data path names an obb file, which is the case this test is about.
            Application.dataPath = "/data/app/main.1.com.game.obb";
            new GameObject("ObbLoader").AddComponent<ObbLoader>();
            Engine.Run(2f);

            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.Equal("targets", File.ReadAllText(Path.Combine(Application.persistentDataPath, "QCAR/View-Master-Target-Database.dat")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(Application.persistentDataPath, "QCAR/View-Master-Target-Database.xml")));
        }
    }
}
