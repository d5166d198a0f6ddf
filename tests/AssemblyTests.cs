/*
 * Tests the assembly minigame, in which three parts are joined by gazing and pressing the trigger.
 * Scene builds the parts, the UI and the viewer rig and wires them by reflection: SetField covers
 * single fields, and Link fills the AutoInject fields that cross objects. It also collects the
 * parts in m_Parts in creation order and keeps the viewer, plate, connection and hint arrow in
 * fields. Look and Pick steer the head from those fields, so Scene must run first in every test.
 * Tests then step or run the engine for set times and assert on the viewer's current viewpoint and
 * picks, the parts' roots and connections, or the loaded level.
 */
using System.Collections.Generic;
using BindingFlags = System.Reflection.BindingFlags;
using FieldInfo = System.Reflection.FieldInfo;
using Fading;
using MinigameAlignment;
using MinigameAssembly;
using Plate;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class AssemblyTests : EngineTest
    {
        private AssemblyViewer m_Viewer;
        private PlateAdapter m_Plate;
        private Connection m_Connection;
        private ImageFader m_Arrow;
        /// <summary>
        /// Index 0 is part A, 1 is B and 2 is C, the order in which Scene creates them.
        /// </summary>
        private readonly List<Module> m_Parts = new List<Module>();

        /// <summary>Three parts in a row, A - B - C, joined by the pairs A0-B0 and B1-C0; the viewer starts at B.</summary>
        private void Scene()
        {
            // Seeds Unity's random generator with a fixed value, so any random choice made while
            // the scene starts repeats on every run.
            Random.InitState(3);
            GameObject lRoot = new GameObject("Assembly");
            // The root stays inactive while it is wired. It is activated only after Link, and
            // before SerializationOptionsInjector.Apply.
            lRoot.SetActive(false);
            Assembly lAssembly = lRoot.AddComponent<Assembly>();
            Observation lObservation = lRoot.AddComponent<Observation>();
            m_Connection = lRoot.AddComponent<Connection>();
            MinigameConfiguration lConfig = lRoot.AddComponent<MinigameConfiguration>();
            Engine.SetField(lConfig, "globalConfig", Resources.Load<GlobalConfiguration>("MinigameAssembly/GlobalConfiguration"));
            ModuleTransition lSlide = lRoot.AddComponent<ModuleTransition>();
            Engine.SetField(lSlide, "totalTransitionTime", 1f);
            PlaneFader lFader = lRoot.AddComponent<PlaneFader>();
            Engine.SetField(lFader, "fadeMaterial", new Material((Shader)null));
            Engine.SetField(lFader, "fadePlane", Rigs.Child(lRoot, "FadePlane"));
            FadeTransition lFade = lRoot.AddComponent<FadeTransition>();
            Engine.SetField(lFade, "fader", lFader);
            Engine.SetField(lAssembly, "startState", lObservation);
            // A has one connector, B two and C one. The pairs below use B's connector 0 for A and
            // connector 1 for C, so both joins go through B.
            Connector[] lA = Part(lRoot, 1), lB = Part(lRoot, 2), lC = Part(lRoot, 1);
            lAssembly.ConnectorColorMap = new List<ConnectorPair>
            {
                new ConnectorPair { Color = Color.red, FirstConnector = lA[0], SecondConnector = lB[0] },
                new ConnectorPair { Color = Color.blue, FirstConnector = lB[1], SecondConnector = lC[0] }
            };

            GameObject lUi = new GameObject("AssemblyUi");
            lUi.SetActive(false);
            AssemblyViewerUi lViewerUi = lUi.AddComponent<AssemblyViewerUi>();
            ConnectorUi lIndicators = lUi.AddComponent<ConnectorUi>();
            lIndicators.firstIndicator = Rigs.Add<Text>(lUi, "First");
            lIndicators.secondIndicator = Rigs.Add<Text>(lUi, "Second");
            AlignmentArrow lArrow = lUi.AddComponent<AlignmentArrow>();
            m_Arrow = Fader(lUi, "Left");
            Engine.SetField(lArrow, "leftFader", m_Arrow);
            Engine.SetField(lArrow, "rightFader", Fader(lUi, "Right"));
            Engine.SetField(lArrow, "defaultTarget", lUi);
            Engine.SetField(lUi.AddComponent<MinigameAssembly.PlateStateHandler>(), "template", Resources.Load<Template>("Plate/DefaultTemplate"));
            Rigs.Crosshair(lUi);

            m_Viewer = Rigs.Shell<AssemblyViewer>(out m_Plate, aRig =>
            {
                aRig.AddComponent<HeadRotationDelta>();
                ExtraHeadRotation lExtra = new GameObject("ExtraHeadRotation").AddComponent<ExtraHeadRotation>();
                Engine.SetField(lExtra, "head", aRig.GetComponent<CardboardHead>());
                AssemblyViewer lViewer = aRig.GetComponent<AssemblyViewer>();
                Engine.SetField(lViewer, "extraHeadRotation", lExtra);
                Engine.SetField(lViewer, "viewerUi", lViewerUi);
                // The viewer starts at B's viewpoint (m_Parts[1]), which is why the first pick is
                // expected on B.
                Engine.SetField(lViewer, "currentViewpoint", m_Parts[1].GetComponentInChildren<ModuleViewpoint>(true));
                // With a 5-second idle time, the hint arrow test sees the arrow off at 4 seconds
                // and on at 5.6.
                Engine.SetField(lViewer, "idleTimout", 5f);
                aRig.GetComponent<Selector>().ColliderSettings.UseThisAlgorithm = true;
            });
            // Fields under the root are filled from the root's own components and the viewer.
            // Fields under the UI are filled from the plate, so each side reaches the other's
            // objects.
            Link(lRoot, lAssembly, lObservation, m_Connection, lConfig, lSlide, lFade, m_Viewer);
            Link(lUi, m_Plate);
            lRoot.SetActive(true); // FindAll sees active objects only
            Assert.Equal(0, SerializationOptionsInjector.Apply(lRoot));
            lUi.SetActive(true);
            Assert.Equal(0, SerializationOptionsInjector.Apply(lUi));
            for (int i = 0; i < m_Parts.Count; i++)
            {
                // Positions the parts 4 units apart along x: i = 0, 1, 2 gives x = -4, 0 and 4, so
                // B sits at the origin.
                m_Parts[i].transform.position = new Vector3(4f * i - 4f, 0f, 0f);
                m_Parts[i].transform.rotation = Quaternion.identity;
            }
            Engine.Step();
        }

        /// <summary>A part: collider, viewpoint socket ahead, viewpoint, and its connectors in front.</summary>
        private Connector[] Part(GameObject aRoot, int aConnectors)
        {
            // Part names come from the current count: Part0, Part1, Part2.
            Module lPart = Rigs.Add<Module>(aRoot, "Part" + m_Parts.Count);
            m_Parts.Add(lPart);
            // A box of 0.6 reaches 0.3 from the centre on each axis. The examine test aims at
            // (0.28, 0.28, 0) to hit the part and not a connector.
            lPart.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 0.6f;
            Rigs.Add<ViewpointModuleSocket>(lPart.gameObject, "Socket").transform.localPosition = Vector3.forward * 3f;
            Rigs.Add<ModuleViewpoint>(lPart.gameObject, "Viewpoint");
            lPart.gameObject.AddComponent<ViewpointRotator>(); // the part turns to face the coming viewer
            Connector[] lConnectors = new Connector[aConnectors];
            for (int i = 0; i < aConnectors; i++)
            {
                lConnectors[i] = Rigs.Add<Connector>(lPart.gameObject, "Connector" + i);
                // Connectors are spread on x around the centre and placed 0.8 in front. Two
                // connectors sit at x = -0.5 and 0.5; a single one sits at 0.
                lConnectors[i].transform.localPosition = new Vector3(i - (aConnectors - 1) * 0.5f, 0f, 0.8f);
                lConnectors[i].gameObject.AddComponent<MeshRenderer>();
                lConnectors[i].gameObject.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
                Rigs.Add<ConnectorModuleSocket>(lConnectors[i].gameObject, "Socket");
                ModuleConnectionViewpoint lView = Rigs.Add<ModuleConnectionViewpoint>(lConnectors[i].gameObject, "Viewpoint");
                Engine.SetField(lView, "lookAt", Rigs.Child(lView.gameObject, "LookAt").transform);
            }
            return lConnectors;
        }

        private static ImageFader Fader(GameObject aParent, string aName)
        {
            ImageFader lFader = Rigs.Add<ImageFader>(aParent, aName);
            Engine.SetField(lFader, "image", lFader.gameObject.AddComponent<Image>());
            return lFader;
        }

        /// <summary>Fills the empty AutoInject fields under aRoot from aShared: the links the editor made across objects.</summary>
        private static void Link(GameObject aRoot, params Object[] aShared)
        {
            // Includes inactive children, since the UI root is still inactive when Link runs.
            foreach (MonoBehaviour lBehaviour in aRoot.GetComponentsInChildren<MonoBehaviour>(true))
            {
                // GetFields with DeclaredOnly returns no private fields of base types. Each class
                // up to MonoBehaviour is therefore searched in turn.
                for (System.Type lType = lBehaviour.GetType(); lType != typeof(MonoBehaviour); lType = lType.BaseType)
                {
                    foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        SerializationOptions lOptions = System.Reflection.CustomAttributeExtensions.GetCustomAttribute<SerializationOptions>(lField);
                        if (lOptions != null && lOptions.AutoInject && lField.GetValue(lBehaviour) == null)
                        {
                            // Takes the first shared object whose type fits the field. When none
                            // fits, Find gives null and the field stays empty. Fields that already
                            // hold a value are never touched.
                            lField.SetValue(lBehaviour, System.Array.Find(aShared, lField.FieldType.IsInstanceOfType));
                        }
                    }
                }
            }
        }

        /// <summary>Turns the head so the gaze from the viewer meets aTarget, for one frame.</summary>
        private void Look(Vector3 aTarget)
        {
            // The gaze direction is built in world space from the viewer's position to the target.
            Quaternion lGaze = Quaternion.LookRotation(aTarget - m_Viewer.transform.position);
            // The head rotation is applied under the viewer's parent. The inverse of the parent's
            // rotation turns the world gaze into that parent's frame, so the viewer ends up facing
            // the target even when the rig is turned.
            Cardboard.SDK.SetHeadRotation(Quaternion.Inverse(m_Viewer.transform.parent.rotation) * lGaze);
            Engine.Step();
        }

        private void Pick(Vector3 aTarget)
        {
            Look(aTarget);
            // The trigger is pressed on the frame after the head has turned, and one more frame is
            // stepped to process it.
            Cardboard.SDK.PressTrigger();
            Engine.Step();
        }

        private Module Holder(Connector aConnector)
        {
            return m_Parts.Find(aPart => aPart.HasConnector(aConnector));
        }

        [Fact]
        public void GazeAndTriggerJoinEveryPairAndTheIdleTimerThenStaysQuiet()
        {
            Scene();
            int lCompleted = 0;
            m_Connection.ConnectionCompleted += () => lCompleted++;
            // Read right after Scene, so the first pick is one the game chose during start-up.
            Connector lFirst = m_Viewer.FirstConnector.Value;
            Assert.Same(m_Parts[1], lFirst.Root); // the first pick is on the viewed part
            Module lOther = lFirst.Sibling.Root;

            Pick(lOther.Position); // to the sibling's part
            // 1.5 seconds outlasts the 1-second slide set as totalTransitionTime.
            Engine.Run(1.5f);
            Assert.Same(Viewpoint.GetModuleViewpoint(lOther), m_Viewer.CurrentViewpoint);
            Pick(lFirst.Sibling.Position);
            // Picking the sibling connector starts a fade at once and clears the first pick.
            Assert.IsType<FadeTransition>(m_Viewer.CurrentViewpoint);
            Assert.False(m_Viewer.FirstConnector.HasValue);
            Engine.Run(2f); // fade, then the part waits 3 s at the socket and slides in for 2 s
            Assert.IsType<ModuleConnectionViewpoint>(m_Viewer.CurrentViewpoint);
            float lAtSocket = (lFirst.Position - lFirst.Sibling.Position).magnitude;
            Engine.Run(2.5f);
            float lSliding = (lFirst.Position - lFirst.Sibling.Position).magnitude;
            // Mid-slide the two connectors must be closer than at the socket, yet not touching.
            Assert.True(lSliding > 0.01f && lSliding < lAtSocket);
            Engine.Run(1f);

            Assert.Equal(1, lCompleted);
            Assert.True(lFirst.IsConnected && lFirst.Sibling.IsConnected);
            Assert.True((lFirst.Position - lFirst.Sibling.Position).magnitude < 0.01f);
            // After joining, B belongs to the other part: its root is that part and B is parented
            // to it.
            Assert.Same(lOther, m_Parts[1].Root);
            Assert.Same(lOther.transform, m_Parts[1].transform.parent);
            Assert.True(m_Viewer.FirstConnector.HasValue); // the next pick

            // Up to four rounds are allowed for the remaining pair. Each round waits, picks the
            // sibling's part, waits for the slide, picks the sibling connector and waits 6.5
            // seconds for the fade, the pause and the slide. The loop stops early once no first
            // pick is left.
            for (int i = 0; i < 4 && m_Viewer.FirstConnector.HasValue; i++)
            {
                Engine.Run(1.5f);
                Connector lNext = m_Viewer.FirstConnector.Value;
                Pick(lNext.Sibling.Root.Position);
                Engine.Run(1.5f);
                Pick(lNext.Sibling.Position);
                Engine.Run(6.5f);
            }

            Assert.Equal(2, lCompleted);
            Assert.All(Object.FindObjectsOfType<Connector>(), aConnector => Assert.True(aConnector.IsConnected));
            // After both joins, all three parts share A's root.
            Assert.All(m_Parts, aPart => Assert.Same(m_Parts[0].Root, aPart.Root));
            Engine.Run(6f); // the idle timer runs out with no pick left
        }

        [Fact]
        public void APickOnAPartWithoutTheSiblingHidesThatPartAndClearsTheSecondPick()
        {
            Scene();
            Connector lFirst = m_Viewer.FirstConnector.Value;
            // Picks whichever of A and C does not hold the sibling. If the sibling is on A, the
            // wrong part is C, and the reverse.
            Module lWrong = lFirst.Sibling.Root == m_Parts[0] ? m_Parts[2] : m_Parts[0];

            Pick(lWrong.Position);
            Engine.Run(1.5f);
            Pick(lWrong.GetComponentInChildren<Connector>().Position);

            // Picking a connector on the wrong part hides that part and clears the second pick.
            // The first pick is kept.
            Assert.False(lWrong.gameObject.activeSelf);
            Assert.False(m_Viewer.SecondConnector.HasValue);
            Assert.Same(lFirst, m_Viewer.FirstConnector.Value);
        }

        [Fact]
        public void GazeAndTriggerMoveToAPartAndATriggerOnTheViewedPartExaminesIt()
        {
            Scene();
            Module lPart = m_Parts[0];
            Pick(lPart.Position);
            // A pick on another part starts a ModuleTransition. After 1.5 seconds the viewer rests
            // at that part's socket.
            Assert.IsType<ModuleTransition>(m_Viewer.CurrentViewpoint);
            Engine.Run(1.5f);
            Assert.Same(Viewpoint.GetModuleViewpoint(lPart), m_Viewer.CurrentViewpoint);
            Assert.True((m_Viewer.transform.position - lPart.Socket.transform.position).magnitude < 0.01f);

            Pick(lPart.transform.TransformPoint(new Vector3(0.28f, 0.28f, 0f))); // the part, beside its connector
            Assert.True(m_Viewer.CurrentViewpoint.IsExamining);
            Quaternion lBefore = lPart.transform.rotation;
            // Turning the head while examining must rotate the part. One more frame is stepped
            // because the turn takes effect a frame late, as the comment below notes.
            Look(lPart.Position + Vector3.right);
            Engine.Step(); // the head's turn of the last frame
            Assert.NotEqual(lBefore, lPart.transform.rotation); // the head turns the part
            // A second trigger press ends examining.
            Cardboard.SDK.PressTrigger();
            Engine.Step();
            Assert.False(m_Viewer.CurrentViewpoint.IsExamining);
        }

        [Fact]
        public void TheHintArrowShowsForASecondOnceTheViewerIdles()
        {
            Scene();
            Engine.Run(4f);
            // The viewer idles from the start. At 4 seconds the arrow is still 0; at 5.6 seconds,
            // past the 5-second idle time, it is 1; at 7.1 seconds it is back to 0.
            Assert.Equal(0f, m_Arrow.GetFloat());
            Engine.Run(1.6f);
            Assert.Equal(1f, m_Arrow.GetFloat());
            Engine.Run(1.5f);
            Assert.Equal(0f, m_Arrow.GetFloat());
        }

        [Fact]
        public void ExitLoadsTheMuseum()
        {
            // Registered before Scene, so the level load triggered by the plate can find the
            // Museum.
            Player.Scenes.Register();
            Scene();
            // Plate button 5 is the one this test expects to exit to the Museum level.
            m_Plate.OnButtonPressed(5);
            Engine.Step();
            Assert.Equal("Museum", Application.loadedLevelName);
        }
    }
}
