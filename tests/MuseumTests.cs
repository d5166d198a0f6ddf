/*
 * Composes the museum, heritage, ISS tour and VR menu scenes from components and drives them with
 * the simulated head, trigger and plate buttons. Rig registers and loads the named scene so its
 * manager spawner runs, then builds the viewer rig. Each scene is assembled on an inactive root
 * from Root, with private fields filled in name and value pairs by Set. Activate then lets
 * SerializationOptionsInjector fill the remaining references before switching the root on. The
 * tests advance time with Engine.Run so fades and scene loads complete, while the constructor and
 * Dispose reset the static demo flag and minigame source that some tests change.
 */
using System.Collections.Generic;
using BelmeZa;
using Fading;
using Heritage;
using IssTour;
using Museum;
using Plate;
using UnityEngine;
using UnityEngine.UI;
using VrMenu;
using Xunit;

namespace Tests
{
    /// <summary>The museum, heritage, ISS tour and VR menu scenes, composed as their scenes hold them.</summary>
    public class MuseumTests : EngineTest
    {
        /// <summary>
        /// Captured from Rig or Rigs.Shell and used by Rigs.Press to press plate buttons.
        /// </summary>
        private PlateAdapter m_Plate;
        /// <summary>
        /// Indexed by ArModelType value, so index 0 is Apollo, 1 is Columbia and 2 is the ISS.
        /// m_Items uses the same indices.
        /// </summary>
        private ExaminableModel[] m_Models;
        private SelectionItem[] m_Items;

        public MuseumTests()
        {
            // xUnit builds a new instance for each test, so this static state is reset before
            // every test.
            Player.Scenes.Register();
            DemoManager.IsInDemo = false;
            Museum.Museum.SetMinigameSource(null);
        }

        public override void Dispose()
        {
            // The demo test turns demo mode on, so it is switched off again here.
            DemoManager.IsInDemo = false;
            base.Dispose();
        }

        #region Composition

        private static T Set<T>(T aTarget, params object[] aFields)
        {
            // aFields alternates field name and value. An odd count throws
            // IndexOutOfRangeException at aFields[i + 1].
            for (int i = 0; i < aFields.Length; i += 2)
            {
                Engine.SetField(aTarget, (string)aFields[i], aFields[i + 1]);
            }
            return aTarget;
        }

        /// <summary>A gaze target: aName under aParent with a 2 m box.</summary>
        private static T Place<T>(GameObject aParent, string aName, Vector3 aLocalPosition) where T : Component
        {
            GameObject lObject = Rigs.Child(aParent, aName);
            lObject.transform.localPosition = aLocalPosition;
            // The box gives the selector something to hit once Rig turns on its collider
            // algorithm.
            lObject.AddComponent<BoxCollider>().size = Vector3.one * 2f;
            return lObject.AddComponent<T>();
        }

        /// <summary>Loads aScene (with its manager spawner) and builds the rig with the scene's viewer and head turner.</summary>
        private T Rig<T>(string aScene) where T : Viewer
        {
            Engine.RegisterScene(aScene, Player.Scenes.Spawner);
            Application.LoadLevel(aScene);
            // One step lets the level load and its spawner run before the rig is built.
            Engine.Step();
            T lViewer = Rigs.Shell<T, ViewerInteraction>(out m_Plate, aViewer =>
            {
                // Every viewer gets an ExtraHeadRotation tied to its CardboardHead. An
                // IssTourViewer also gets a hidden GenericInformationPanel.
                ExtraHeadRotation lExtra = new GameObject("ExtraHeadRotation").AddComponent<ExtraHeadRotation>();
                Engine.SetField(lExtra, "head", aViewer.GetComponent<CardboardHead>());
                Engine.SetField(aViewer, "extraHeadRotation", lExtra);
                if (aViewer is IssTourViewer)
                {
                    GameObject lPanel = new GameObject("InformationPanel");
                    lPanel.SetActive(false);
                    Engine.SetField(aViewer, "infoPanel", lPanel.AddComponent<GenericInformationPanel>());
                }
            });
            // Selection uses the collider algorithm, so gaze picks the boxes that Place adds.
            lViewer.GetComponent<Selector>().ColliderSettings.UseThisAlgorithm = true;
            return lViewer;
        }

        private static GameObject Root(string aName)
        {
            GameObject lRoot = new GameObject(aName);
            // Kept inactive until Activate, so nothing under the root starts before its fields are
            // set.
            lRoot.SetActive(false);
            Set(lRoot.AddComponent<PlaneFader>(), "fadeMaterial", new Material(Shader.Find("Standard")), "fadePlane", Rigs.Child(lRoot, "FadePlane"));
            return lRoot;
        }

        private static void Activate(GameObject aRoot)
        {
            // Injection runs before SetActive(true), so the components see their references when
            // they start.
            SerializationOptionsInjector.Apply(aRoot);
            aRoot.SetActive(true);
            Engine.Step();
        }

        /// <summary>A ring menu 10 m around the head.</summary>
        private static SelectionMenu Menu(GameObject aOwner, Viewer aViewer, params Component[] aItems)
        {
            List<GameObject> lItems = new List<GameObject>();
            foreach (Component lItem in aItems)
            {
                lItems.Add(lItem.gameObject);
                // Each item also gets an Animator.
                lItem.gameObject.AddComponent<Animator>();
            }
            // Items are spread on a 10 m ring. With three items, item 1 lies at 120° and item 2 at
            // 240°.
            return Set(aOwner.AddComponent<SelectionMenu>(), "head", aViewer.GetComponent<CardboardHead>(), "items", lItems, "itemDistance", 10f);
        }

        private static Template Template(string aPath)
        {
            return Resources.Load<Template>(aPath);
        }

        /// <summary>The museum: ring of Apollo, Columbia, ISS; the models 5 m ahead of their sockets; Apollo has its minigame.</summary>
        private void ComposeMuseum()
        {
            MuseumViewer lViewer = Rig<MuseumViewer>("Museum");
            GameObject lRoot = Root("Museum");
            Museum.Museum lMuseum = lRoot.AddComponent<Museum.Museum>();
            TogglableHelpSource lHelp = lRoot.AddComponent<TogglableHelpSource>();
            ModelSelection lSelection = Rigs.Add<ModelSelection>(lRoot, "Selection");
            ModelExamination lExamination = Rigs.Add<ModelExamination>(lRoot, "Examination");
            GenericInformationPanel lPanel = Rigs.Panel(Rigs.Child(lRoot, "InformationPanel"), lViewer);
            m_Models = new ExaminableModel[3];
            m_Items = new SelectionItem[3];
            for (int i = 0; i < 3; i++)
            {
                // Model names come from ArModelType, and the settings asset shares that name under
                // Museum/.
                string lName = ((ArModelType)i).ToString();
                ExaminableModelSettings lSettings = Resources.Load<ExaminableModelSettings>("Museum/" + lName);
                m_Models[i] = Place<ExaminableModel>(lExamination.gameObject, lName, Vector3.zero);
                GameObject lSocket = Rigs.Child(m_Models[i].gameObject, "Socket");
                // The socket is 5 m behind the model, and the first test expects the viewer at
                // that position while examining.
                lSocket.transform.localPosition = new Vector3(0f, 0f, -5f);
                Set(m_Models[i].GetComponent<ExaminableObject>(), "rotator", Rigs.Child(m_Models[i].gameObject, "Rotator").transform,
                    "socket", lSocket.transform, "delta", m_Models[i].gameObject.AddComponent<HeadRotationDelta>());
                Set(m_Models[i], "startViewTarget", m_Models[i].transform, "settings", lSettings, "modelType", (ArModelType)i,
                    "infoPanel", lPanel);
                m_Items[i] = Place<SelectionItem>(lSelection.gameObject, lName, Vector3.zero);
                Set(m_Items[i], "model", m_Models[i], "modelExamination", lExamination, "museum", lMuseum,
                    "text", Rigs.Add<Text>(m_Items[i].gameObject, "Label"), "settings", lSettings);
            }
            // Only index 0 gets a launcher, which is what the Minigame button starts in the first
            // test.
            Set(m_Models[0], "minigame", m_Models[0].gameObject.AddComponent<AlignmentMinigameLauncher>());
            GameObject lAhead = Rigs.Child(lRoot, "Ahead");
            // A point 10 m straight ahead, used as the selection's view direction.
            lAhead.transform.position = new Vector3(0f, 0f, 10f);
            Set(lSelection, "help", lHelp, "selectionMenu", Menu(lSelection.gameObject, lViewer, m_Items), "plateAdapter", m_Plate,
                "viewDirection", lAhead.transform, "template", Template("Plate/DefaultTemplate"), "ViewerStartPosition", lRoot.transform);
            // Examination starts on Apollo as its current model.
            Set(lExamination, "help", lHelp, "museum", lMuseum, "models", new List<ModelExaminationObject>(m_Models), "currentModel", m_Models[0],
                "plateAdapter", m_Plate, "template", Template("Museum/ExaminationTemplate"), "demoTemplate", Template("Plate/DefaultTemplate"));
            // Columbia (index 1) is the demo model, which the demo test expects to open.
            Set(lMuseum, "states", new List<MuseumSceneState> { lSelection, lExamination }, "modelSelection", lSelection,
                "modelExamination", lExamination, "demoModel", m_Models[1], "museumViewer", lViewer,
                "examinableModels", new List<ExaminableModel>(m_Models));
            Activate(lRoot);
        }

        #endregion

        #region Input

        #endregion

        [Fact]
        public void AModelPickedOnTheRingIsExaminedWithTheHeadAndItsMinigameButtonLoadsTheMinigame()
        {
            ComposeMuseum();

            // The ring puts item 0 at 0°, 10 m ahead. Item 1 at 120° gives x = 10·sin 120° ≈ 8.66,
            // and item 2 at 240° gives z = 10·cos 240° = −5.
            Assert.Equal(new Vector3(0f, 0f, 10f), m_Items[0].transform.position);
            Assert.Equal(8.66f, m_Items[1].transform.position.x, 2);
            Assert.Equal(-5f, m_Items[2].transform.position.z, 2);
            Assert.Equal("Space Shuttle Columbia", m_Items[1].GetComponentInChildren<Text>().text);
            // Turning 120° faces Columbia, and after 1 s its model is shown and its ring item can
            // no longer be picked.
            Rigs.Look(120f);
            Rigs.Trigger();
            Engine.Run(1f);
            Assert.True(m_Models[1].gameObject.activeInHierarchy);
            Assert.False(m_Models[0].gameObject.activeInHierarchy);
            Assert.False(m_Items[1].IsSelectable);

            Rigs.Trigger();
            Assert.True(m_Models[1].IsExaminationActive());
            // Looking from 120° to 150° is a 30° head turn, which the rotator is expected to
            // follow as a y angle of 30°.
            Rigs.Look(150f);
            Engine.Run(0.1f);
            Assert.Equal(30f, m_Models[1].transform.Find("Rotator").eulerAngles.y, 1);
            Assert.Equal(new Vector3(0f, 0f, -5f), Object.FindObjectOfType<CardboardSurrogate>().transform.position);
            Rigs.Trigger();
            Assert.False(m_Models[1].IsExaminationActive());

            // Exit goes back to the selection ring and hides Columbia's model.
            Rigs.Press(m_Plate, ButtonType.Exit);
            Engine.Run(1f);
            Assert.True(m_Items[0].IsSelectable);
            Assert.False(m_Models[1].gameObject.activeInHierarchy);
            Rigs.Trigger(); // the viewer is turned back to Apollo, straight ahead
            Engine.Run(1f);
            Assert.True(m_Models[0].gameObject.activeInHierarchy);
            // The Minigame button is pressed on Apollo, the only model with a launcher. Six
            // seconds cover the fade and the level load.
            Rigs.Press(m_Plate, ButtonType.Minigame);
            Engine.Run(6f);
            Assert.Equal("MinigameAlignment", Application.loadedLevelName);
        }

        [Fact]
        public void TheInformationButtonThenATriggerAtTheExaminedModelOpensItsPanel()
        {
            ComposeMuseum();
            // Straight ahead is Apollo, so this trigger opens its examination before the
            // Information button is pressed.
            Rigs.Trigger();
            Engine.Run(1f);

            Rigs.Press(m_Plate, ButtonType.Information);
            Rigs.Trigger();
            Engine.Run(1f);

            GenericInformationPanel lPanel = Object.FindObjectOfType<GenericInformationPanel>();
            Assert.True(lPanel.IsShown);
            // The title and text come from Apollo's settings asset.
            Assert.Equal("Apollo command module", lPanel.transform.Find("Canvas/Title").GetComponent<Text>().text);
            Assert.Equal("The capsule that carried three astronauts to the Moon and back.",
                lPanel.transform.Find("Canvas/Content").GetComponent<Text>().text);
        }

        [Fact]
        public void BackFromTheIssMinigameTheIssIsExaminedAndViewInArSavesItForTheArMenu()
        {
            // Set before composing, so the museum opens on the ISS model (index 2) instead of the
            // ring.
            Museum.Museum.SetMinigameSource(ArModelType.ISS);
            ComposeMuseum();

            Assert.True(m_Models[2].gameObject.activeInHierarchy);
            Assert.False(m_Models[0].gameObject.activeInHierarchy);
            Rigs.Press(m_Plate, ButtonType.ViewInAr);
            Engine.Run(6f);

            // The saved model is read back as ISS, and the loaded level is the AR menu scene.
            Assert.Equal(ArModelType.ISS, new SavedArModel().GetModel());
            Assert.Equal(ESceneMap.Value[EScene.ARMenu].name, Application.loadedLevelName);
        }

        [Fact]
        public void InDemoModeTheMuseumOpensOnTheDemoModelUntilTheHandlerEndsTheDemo()
        {
            DemoModeHandlerButton lButton = new GameObject("Demo").AddComponent<DemoModeHandlerButton>();
            Engine.SetField(lButton, "demoMode", DesiredDemoMove.EnableDemoMode);
            // Clicking the handler button before the museum is composed means the museum starts
            // already in demo mode.
            lButton.OnPointerClick(null);
            ComposeMuseum();

            Assert.True(m_Models[1].gameObject.activeInHierarchy);
            Assert.False(m_Items[0].IsSelectable);
            // In demo mode the plate uses the default template, not the examination template.
            Assert.Same(Template("Plate/DefaultTemplate"), m_Plate.Template);
            // One frame after a DemoModeHandler is created, demo mode is expected to be off.
            new GameObject("DemoModeHandler").AddComponent<DemoModeHandler>();
            Engine.Step();
            Assert.False(DemoManager.IsInDemo);
        }

        [Fact]
        public void APhotoPickedInASectionAdvancesOnTheTriggerAndExitGoesBackOneStateAtATime()
        {
            HeritageViewer lViewer = Rig<HeritageViewer>("Heritage");
            GameObject lRoot = Root("Heritage");
            Heritage.Heritage lHeritage = lRoot.AddComponent<Heritage.Heritage>();
            SectionSelection lSections = Rigs.Add<SectionSelection>(lRoot, "Sections");
            PhotoSelection lPhotos = Rigs.Add<PhotoSelection>(lRoot, "Photos");
            PhotoExamination lExamination = Rigs.Add<PhotoExamination>(lRoot, "Examination");
            SectionItem lSection = Place<SectionItem>(lSections.gameObject, "Section", Vector3.zero);
            Set(lSection, "photoSelectionState", lPhotos, "heritage", lHeritage, "text", Rigs.Add<Text>(lSection.gameObject, "Label"));
            List<PhotoData> lData = new List<PhotoData>();
            List<PhotoItem> lItems = new List<PhotoItem>();
            for (int i = 1; i <= 2; i++)
            {
                // Loads Heritage/Photos/Photo1 and Photo2. The items are indexed from 0, hence i −
                // 1.
                lData.Add(Resources.Load<PhotoData>("Heritage/Photos/Photo" + i));
                lItems.Add(Place<PhotoItem>(lPhotos.gameObject, "Photo" + i, Vector3.zero));
                Rigs.Add<Image>(lItems[i - 1].gameObject, "Thumbnail");
                Set(lItems[i - 1], "photoExaminationState", lExamination, "heritage", lHeritage,
                    "text", Rigs.Add<Text>(lItems[i - 1].gameObject, "Label"), "data", lData[i - 1]);
            }
            StereoImage lStereo = Rigs.Add<StereoImage>(lExamination.gameObject, "Stereo");
            StereoImageRenderer lLeft = Place<StereoImageRenderer>(lStereo.gameObject, "Left", new Vector3(0f, 0f, 5f));
            // Both eye renderers sit 5 m ahead of the stereo object, one for each eye's texture.
            StereoImageRenderer lRight = Place<StereoImageRenderer>(lStereo.gameObject, "Right", new Vector3(0f, 0f, 5f));
            Set(lLeft, "imageRenderer", lLeft.gameObject.AddComponent<MeshRenderer>());
            Set(lRight, "imageRenderer", lRight.gameObject.AddComponent<MeshRenderer>());
            Set(lStereo, "leftImageRenderer", lLeft, "rightImageRenderer", lRight);
            Set(lExamination, "stereoImageContainer", lStereo.transform, "stereoImage", lStereo);
            // The three heritage states share the heritage, plate adapter and default template.
            foreach (HeritageSceneState lState in new HeritageSceneState[] { lSections, lPhotos, lExamination })
            {
                Set(lState, "heritage", lHeritage, "plateAdapter", m_Plate, "template", Template("Plate/DefaultTemplate"));
            }
            Set(lSections, "selectionMenu", Menu(lSections.gameObject, lViewer, lSection));
            Set(lPhotos, "selectionMenu", Menu(lPhotos.gameObject, lViewer, lItems.ToArray()), "photoDatabase", lData);
            Set(lHeritage, "states", new List<HeritageSceneState> { lSections, lPhotos, lExamination }, "startingState", lSections,
                "heritageViewer", lViewer);
            Activate(lRoot);

            // A trigger straight ahead picks the only section and shows its photos.
            Rigs.Trigger();
            Engine.Run(1f);
            Assert.True(lPhotos.gameObject.activeSelf);
            Assert.Equal("The launch pad", lItems[1].GetComponentInChildren<Text>().text);
            // Turning 180° faces the second photo, opposite the first on the ring, and the trigger
            // opens it in the stereo view.
            Rigs.Look(180f);
            Rigs.Trigger();
            Engine.Run(1f);
            Assert.Equal("Photo2Right(Clone)", lRight.GetComponent<MeshRenderer>().material.mainTexture.name);
            // Each further trigger moves to the next photo and wraps around: Photo2, then Photo1,
            // then Photo2. The texture names are those of the instantiated copies.
            Rigs.Trigger();
            Assert.Equal("Photo1Left(Clone)", lLeft.GetComponent<MeshRenderer>().material.mainTexture.name);
            Rigs.Trigger();
            Assert.Equal("Photo2Left(Clone)", lLeft.GetComponent<MeshRenderer>().material.mainTexture.name);

            Rigs.Press(m_Plate, ButtonType.Exit);
            Rigs.Press(m_Plate, ButtonType.Exit); // during the fade: ignored, the history keeps the sections
            Engine.Run(1f);
            // The first Exit leaves the examination for the photo ring.
            Assert.True(lPhotos.gameObject.activeSelf);
            Rigs.Press(m_Plate, ButtonType.Exit);
            Engine.Run(1f);
            Rigs.Press(m_Plate, ButtonType.Exit); // in the first state: nothing to go back to
            Engine.Run(1f);
            // Two more Exits leave the view on the sections, with the examination still hidden.
            Assert.True(lSections.gameObject.activeSelf);
            Assert.False(lExamination.gameObject.activeSelf);
        }

        [Fact]
        public void AWaypointsTriggerChangesTheModuleAndThePhotosphere()
        {
            IssTourViewer lViewer = Rig<IssTourViewer>("IssTour");
            GameObject lRoot = Root("IssTour");
            IssTour.IssTour lTour = lRoot.AddComponent<IssTour.IssTour>();
            TogglableHelpSource lHelp = lRoot.AddComponent<TogglableHelpSource>();
            Material lSphere = new Material(Shader.Find("Standard"));
            // The photosphere draws on this material, whose texture name shows which module is
            // current.
            Photosphere lPhotosphere = Set(Rigs.Add<Photosphere>(lRoot, "Photosphere"), "photosphere", lSphere);
            List<IssTourSceneState> lModules = new List<IssTourSceneState>();
            foreach (string lName in new[] { "Node", "Lab" })
            {
                lModules.Add(Set(Rigs.Add<IssTourSceneState>(lRoot, lName), "issTour", lTour, "help", lHelp, "template", Template("Plate/DefaultTemplate"),
                    "plateAdapter", m_Plate, "photosphere", lPhotosphere, "photoRotation", lModules.Count * 90f,
                    "moduleTexture", new RData("IssTour", lName, typeof(Texture))));
            }
            CrosshairTooltip lTooltip = new GameObject("Tooltip").AddComponent<CrosshairTooltip>();
            Set(lTooltip, "leftText", Rigs.Add<Text>(lTooltip.gameObject, "Left"), "rightText", Rigs.Add<Text>(lTooltip.gameObject, "Right"));
            // The waypoint sits 5 m straight ahead inside Node, so a trigger at the start hits it.
            Waypoint lWaypoint = Place<Waypoint>(lModules[0].gameObject, "ToLab", new Vector3(0f, 0f, 5f));
            Set(lWaypoint, "destinationState", lModules[1], "animator", lWaypoint.gameObject.AddComponent<Animator>(), "tooltip", lTooltip,
                "head", lViewer.GetComponent<CardboardHead>(), "lookAt", lWaypoint.gameObject.AddComponent<Lookat>());
            Set(lTour, "states", lModules, "initialState", lModules[0], "viewer", lViewer);
            Activate(lRoot);
            // On activation the initial state, Node, has already set its texture on the sphere.
            Assert.Equal("Node", lSphere.mainTexture.name);

            Rigs.Trigger();
            Engine.Run(1f);

            Assert.True(lModules[1].gameObject.activeSelf);
            Assert.False(lModules[0].gameObject.activeSelf);
            Assert.Equal("Lab", lSphere.mainTexture.name);
            // Lab's 90° photo rotation ends up as the photosphere's y angle.
            Assert.Equal(90f, lPhotosphere.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void AVrMenuItemsTriggerLoadsItsSceneAndStartsTheLocationService()
        {
            // The same setup as Rig, but with a plain Viewer and no extra head rotation.
            Engine.RegisterScene("VRMenu", Player.Scenes.Spawner);
            Application.LoadLevel("VRMenu");
            Engine.Step();
            Viewer lViewer = Rigs.Shell(out m_Plate);
            lViewer.GetComponent<Selector>().ColliderSettings.UseThisAlgorithm = true;
            GameObject lRoot = new GameObject("Menu");
            lRoot.SetActive(false);
            VrSelectionItem lItem = Place<VrSelectionItem>(lRoot, "IssTour", Vector3.zero);
            // The item loads the ISS tour scene.
            Engine.SetField(lItem, "sceneToLoad", EScene.IssTour);
            Set(lRoot.AddComponent<LocationStarter>(), "vrItem", lItem);
            Menu(lRoot, lViewer, lItem);
            lRoot.AddComponent<VrSelectionMenu>();
            Activate(lRoot);

            Rigs.Trigger();
            // Right after the trigger, Unity's location service reports Initializing, which means
            // it has been started.
            Assert.Equal(LocationServiceStatus.Initializing, Input.location.status);
            // Six seconds cover the fade and the load of the ISS tour scene.
            Engine.Run(6f);

            Assert.Equal("IssTour", Application.loadedLevelName);
        }
    }
}
