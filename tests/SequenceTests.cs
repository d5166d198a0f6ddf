/*
 * Builds a launch minigame scene in code and drives it frame by frame through the Engine harness,
 * checking that its four states (intro, engine start, memory, booster removal) hand off in order
 * and end in the museum scene. Compose wires every component by setting its fields by name,
 * keeping each root inactive until its fields are set, then activating the panel, the minigame
 * root and the shuttle in that order. The tests steer a simulated head with Look and Press and
 * poll with Until, which fails the test when a condition is not met within a budget of simulated
 * seconds. Learn records the pads the memory stage lights, so that Enter can replay them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crosshair;
using Fading;
using Plate;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Memory = LaunchMinigame.Sequence;

namespace Tests
{
    public class SequenceTests : EngineTest
    {
        private MinigameSequence m_Game;
        private StartEngine m_Engines;
        private Memory m_Memory;
        private RemoveBooster m_Removal;
        /// <summary>
        /// Compose fills these lists in creation order, so index 0 is the pad with the smallest yaw
        /// in its row; the tests rely on that, for example m_EnginePads[0] is the pad the engine
        /// stage accepts first.
        /// </summary>
        private readonly List<StartEnginePad> m_EnginePads = new List<StartEnginePad>();
        private readonly List<TakeoffPad> m_Tones = new List<TakeoffPad>();
        private readonly List<RemoveBoosterPad> m_Boosters = new List<RemoveBoosterPad>();
        private readonly List<Image> m_Energy = new List<Image>();
        private GenericInformationPanel m_Panel;
        private SequenceTransition m_Transition;
        /// <summary>
        /// Name of the museum scene; the tests compare Application.loadedLevelName with it after a
        /// win or fail panel is closed.
        /// </summary>
        private string m_Museum;

        /// <summary>
        /// Adds a T and assigns each (name, value) pair to its field through Engine.SetField, in
        /// the order given; if aObject is inactive, Unity runs the component's Awake only once the
        /// object is activated.
        /// </summary>
        private static T On<T>(GameObject aObject, params (string, object)[] aFields) where T : Component
        {
            T lComponent = aObject.AddComponent<T>();
            foreach ((string lField, object lValue) in aFields)
            {
                Engine.SetField(lComponent, lField, lValue);
            }
            return lComponent;
        }

        /// <summary>
        /// Gives aParent a child named aTitle with a TogglableHelpSource whose title id is aTitle
        /// and whose content and pages are empty; the tests read that id back from the shown panel
        /// (for example "Win3" or "Fail2") to tell which panel came up.
        /// </summary>
        private static TogglableHelpSource HelpSource(GameObject aParent, string aTitle)
        {
            InformationPanelData lData = new InformationPanelData();
            LocalizableString lTitle = new LocalizableString();
            Engine.SetField(lTitle, "id", aTitle);
            Engine.SetField(lData, "title", lTitle);
            Engine.SetField(lData, "content", new LocalizableString());
            Engine.SetField(lData, "pages", new LocalizablePages());
            return On<TogglableHelpSource>(Rigs.Child(aParent, aTitle), ("panelData", lData));
        }

        /// <summary>
        /// The pad's name ends with the list's count before it is added, so the pads of each list
        /// are numbered 0, 1, 2 and so on; the unit box collider is what gaze hits, and the light
        /// starts off for the pad component to switch.
        /// </summary>
        private static void Pad<T>(GameObject aHolder, float aYaw, float aPitch, List<T> aPads) where T : PadObject
        {
            GameObject lPad = Rigs.Child(aHolder, typeof(T).Name + aPads.Count);
            // Pitch is negated because a positive Euler x turns forward downward. Example: yaw 30
            // and pitch 25 put the pad at about (4.53, 4.23, 7.85), 10 units from the origin.
            lPad.transform.position = Quaternion.Euler(-aPitch, aYaw, 0f) * Vector3.forward * 10f;
            lPad.AddComponent<BoxCollider>().size = Vector3.one;
            Light lLight = lPad.AddComponent<Light>();
            lLight.enabled = false;
            aPads.Add(On<T>(lPad, ("m_Light", lLight)));
        }

        /// <summary>The launch scene: the viewer rig, the stages in a row (aSkipToMemory: the intro leads to the memory stage), the shuttle and its pads.</summary>
        private void Compose(bool aSkipToMemory = false)
        {
            // Registered before anything is built, because the last step of the win and fail tests
            // waits for this scene to load.
            m_Museum = ESceneMap.Value[EScene.Museum].name;
            Engine.RegisterScene(m_Museum);
            Viewer lViewer = Rigs.Shell(out PlateAdapter lPlate);
            SequenceSelector lSelector = Rigs.Add<SequenceSelector>(lViewer.gameObject, "SequenceSelector");
            lSelector.ColliderSettings.UseThisAlgorithm = true;

            // Inactive until its fields are set; Compose activates it near its end.
            GameObject lPanelRoot = new GameObject("Panel");
            lPanelRoot.SetActive(false);
            CanvasGroup lCanvasGroup = Rigs.Add<CanvasGroup>(lPanelRoot, "Canvas");
            m_Panel = On<GenericInformationPanel>(lPanelRoot, ("CardboardSurrogate", lViewer.GetComponent<CardboardSurrogate>()),
                ("fader", On<CanvasGroupFader>(lPanelRoot, ("canvasGroup", lCanvasGroup))),
                ("title", Rigs.Add<Text>(lPanelRoot, "Title")), ("content", Rigs.Add<Text>(lPanelRoot, "Content")),
                ("dontShowAgainCheckbox", Rigs.Add<Toggle>(lPanelRoot, "DontShow")), ("rotator", lPanelRoot.transform),
                ("crosshairUiHovers", new List<CrosshairUiHover>()));

            GameObject lRoot = new GameObject("MinigameSequence");
            lRoot.SetActive(false);
            m_Game = lRoot.AddComponent<MinigameSequence>();
            m_Transition = On<SequenceTransition>(lRoot, ("m_FadeSpeed", 2f), ("m_Image", Rigs.Add<RawImage>(lRoot, "Fade")));
            CrosshairUi lUi = Rigs.Add<CrosshairUi>(lRoot, "Reticle");
            Engine.SetField(lUi.GetComponent<ImageFader>(), "image", lUi.gameObject.AddComponent<Image>());
            Engine.SetField(lUi, "animator", Rigs.ReticleAnimator(lUi.gameObject));
            CrosshairAdapter lReticle = On<CrosshairAdapter>(lRoot, ("crosshairUi", new List<CrosshairUi> { lUi }),
                ("palettes", Resources.Load<CrosshairPalettes>("Crosshair/Palettes")), ("useCrosshairVisibilityInterface", false),
                ("viewerCrosshairTypes", new List<ViewerInteractionCrosshairType>()));
            GameObject lArrow = Rigs.Child(lViewer.gameObject, "Arrow");
            Image lLeft = Rigs.Add<Image>(lArrow, "Left");
            Image lRight = Rigs.Add<Image>(lArrow, "Right");
            MinigameAlignment.AlignmentArrow lAlignmentArrow = On<MinigameAlignment.AlignmentArrow>(lArrow,
                ("leftFader", On<ImageFader>(lLeft.gameObject, ("image", lLeft))),
                ("rightFader", On<ImageFader>(lRight.gameObject, ("image", lRight))), ("defaultTarget", lArrow));
            GameObject lCanvas = Rigs.Child(lRoot, "Canvas");
            CrosshairTooltip lTooltip = On<CrosshairTooltip>(lCanvas, ("leftText", Rigs.Add<Text>(lCanvas, "Left")),
                ("rightText", Rigs.Add<Text>(lCanvas, "Right")));
            // Three energy images; the fail test sees one hidden per wrong entry, from the last
            // index down to 0.
            for (int i = 0; i < 3; i++)
            {
                m_Energy.Add(Rigs.Add<Image>(lCanvas, "Energy" + i));
            }
            GameObject lScreen = Rigs.Child(lRoot, "Movie");
            // One movie player per state, indexed like lStates; the sequence's own SequenceMovie
            // gets the first one.
            MoviePlayer[] lMovies = Enumerable.Range(0, 4).Select(i => lScreen.AddComponent<MoviePlayer>()).ToArray();
            On<AmbienceMusic>(lRoot, ("m_SoundBank", SoundBank.MinigameSequence), ("m_AmbianceMusic", EMusicAmbiance.MiniGame_LaunchSequence_Music));

            GameObject lHolder1 = Rigs.Child(lRoot, "Pads1");
            GameObject lHolder2 = Rigs.Child(lRoot, "Pads2");
            // Lays three rows 20° apart and centred straight ahead: four engine pads at eye level
            // (yaw -30 to 30), five tone pads 25° up (yaw -40 to 40), both under Pads1, and six
            // booster pads 25° down (yaw -50 to 50) under Pads2.
            for (int i = 0; i < 6; i++)
            {
                if (i < 4)
                {
                    Pad(lHolder1, -30f + 20f * i, 0f, m_EnginePads);
                }
                if (i < 5)
                {
                    Pad(lHolder1, -40f + 20f * i, 25f, m_Tones);
                }
                Pad(lHolder2, -50f + 20f * i, -25f, m_Boosters);
            }
            GameObject lShuttle = Rigs.Child(lRoot, "Shuttle");
            lShuttle.SetActive(false);
            On<Shuttle>(lShuttle, ("m_Transition", m_Transition), ("m_PadsHolder1", lHolder1), ("m_PadsHolder2", lHolder2),
                ("m_Canvas", lCanvas));

            Intro lIntro = lRoot.AddComponent<Intro>();
            m_Engines = On<StartEngine>(lRoot, ("m_EnginePads", m_EnginePads));
            m_Memory = On<Memory>(lRoot, ("m_Pads", m_Tones), ("m_Energy", m_Energy));
            m_Removal = On<RemoveBooster>(lRoot, ("m_Pads", m_Boosters), ("timeToComplete", 30f));
            // Play order of the states; index i also picks lMovies[i] and lPaths[i].
            MinigameSequenceState[] lStates = { lIntro, m_Engines, m_Memory, m_Removal };
            string[] lPaths = { "Intro", "Phase1Success", "Phase2Success", "Phase3Success" };
            GameObject lLight = Rigs.Child(lRoot, "FailureLight");
            lLight.AddComponent<Light>();
            PointLight lFailureLight = lLight.AddComponent<PointLight>();
            for (int i = 0; i < lStates.Length; i++)
            {
                // Each state leads to the next one and the last to none; with aSkipToMemory the
                // intro leads straight to the memory stage, so tests can reach it without playing
                // the engine stage.
                MinigameSequenceState lNext = i == 0 && aSkipToMemory ? m_Memory : i + 1 < lStates.Length ? lStates[i + 1] : null;
                // All states share the failure light and info panel, while help, win and fail
                // sources are named with the state's index, so the removal stage (index 3) gets
                // "Win3".
                foreach ((string lField, object lValue) in new (string, object)[]
                {
                    ("m_Sequence", m_Game), ("m_NextState", lNext), ("m_Movie", lMovies[i]), ("m_Help", HelpSource(lRoot, "Help" + i)),
                    ("winPanel", HelpSource(lRoot, "Win" + i)), ("failPanel", HelpSource(lRoot, "Fail" + i)),
                    ("failureLight", lFailureLight), ("m_InfoPanel", m_Panel), ("m_MoviePath", "Movies/LaunchSequence/" + lPaths[i])
                })
                {
                    Engine.SetField(lStates[i], lField, lValue);
                }
            }
            Engine.SetField(lIntro, "m_Shuttle", lShuttle.GetComponent<Shuttle>());
            foreach ((string lField, object lValue) in new (string, object)[]
            {
                ("m_Selector", lSelector), ("m_Transition", m_Transition), ("m_Head", lViewer.gameObject), ("m_Recticle", lReticle),
                ("m_Arrow", lAlignmentArrow), ("mCrosshairTooltip", lTooltip), ("m_CounterText", Rigs.Add<Text>(lCanvas, "Counter")),
                ("m_Movie", On<SequenceMovie>(lScreen, ("m_MoviePlayer", lMovies[0]))), ("m_Help", HelpSource(lRoot, "SequenceHelp")),
                ("m_States", lStates), ("plateAdapter", lPlate)
            })
            {
                Engine.SetField(m_Game, lField, lValue);
            }
            // Activation comes only after every field above is set.
            lPanelRoot.SetActive(true);
            lRoot.SetActive(true);
            lShuttle.SetActive(true);
        }

        /// <summary>
        /// Faces a pad from the origin: yaw is atan2(x, z) and pitch asin(y) of the unit direction,
        /// which inverts Pad's placement (the (4.53, 4.23, 7.85) pad gives yaw 30 and pitch 25);
        /// one step lets the rotation take effect before the caller checks anything.
        /// </summary>
        private static void Look(Component aPad)
        {
            Vector3 lDirection = aPad.transform.position.normalized;
            Cardboard.SDK.SetHeadRotation(Mathf.Atan2(lDirection.x, lDirection.z) * Mathf.Rad2Deg, Mathf.Asin(lDirection.y) * Mathf.Rad2Deg);
            Engine.Step();
        }

        /// <summary>
        /// Gaze alone already switches an engine pad off in the first test; Press adds the trigger
        /// for the stages that need it.
        /// </summary>
        private static void Press(Component aPad)
        {
            Look(aPad);
            Cardboard.SDK.PressTrigger();
            Engine.Step();
        }

        /// <summary>Steps until aDone, within aSeconds; aEachFrame sees every frame.</summary>
        private static void Until(Func<bool> aDone, float aSeconds, Action aEachFrame = null)
        {
            // Time advances 1/60 s per step, so a 20 s budget allows about 1200 steps. The
            // condition is checked before each step, so a condition already true costs no step;
            // aEachFrame runs after each step.
            for (float lTime = 0f; !aDone(); lTime += 1f / 60f)
            {
                Assert.True(lTime < aSeconds, "not reached in " + aSeconds + " s");
                Engine.Step();
                aEachFrame?.Invoke();
            }
        }

        /// <summary>The pads the memory stage flashes until it waits for the player's entry.</summary>
        private List<TakeoffPad> Learn()
        {
            // lShown keeps the order the pads were lit in; lLit holds the pads lit right now, so a
            // pad lit over many frames is counted once and a pad that goes dark and lights again
            // is counted again.
            List<TakeoffPad> lShown = new List<TakeoffPad>();
            HashSet<TakeoffPad> lLit = new HashSet<TakeoffPad>();
            Until(() => m_Memory.ModeState == ModeState.ENTER_SEQUENCE, 20f, () =>
            {
                foreach (TakeoffPad lPad in m_Tones)
                {
                    // Short-circuit order matters: lLit.Add runs for any lit pad in any mode, so a
                    // pad that is already lit when learning starts is not counted until it goes
                    // dark and lights again.
                    if (lPad.GetComponent<Light>().enabled && lLit.Add(lPad) && m_Memory.ModeState == ModeState.LEARN_SEQUENCE)
                    {
                        lShown.Add(lPad);
                    }
                    else if (!lPad.GetComponent<Light>().enabled)
                    {
                        lLit.Remove(lPad);
                    }
                }
            });
            return lShown;
        }

        /// <summary>
        /// Before each press it waits up to a second for ENTER_SEQUENCE, because a press can take
        /// the stage out of that mode for a while.
        /// </summary>
        private void Enter(List<TakeoffPad> aPads)
        {
            foreach (TakeoffPad lPad in aPads)
            {
                Until(() => m_Memory.ModeState == ModeState.ENTER_SEQUENCE, 1f);
                Press(lPad);
            }
        }

        /// <summary>The movie ends in the next stage, which fades in on the shuttle.</summary>
        private void MovieLeadsTo(MinigameSequenceState aNext)
        {
            // After the state switch, the first engine pad being active in the hierarchy serves as
            // the sign that the shuttle's pads are shown again.
            Until(() => m_Game.CurrentState == aNext, 30f);
            Until(() => m_EnginePads[0].gameObject.activeInHierarchy, 2f);
        }

        [Fact]
        public void TheThreePhasesPlayInARowFromTheIntroToTheWinPanelAndTheMuseum()
        {
            Compose();
            Engine.Run(0.3f);
            // Just after start, the intro movie is playing while the pads are still hidden.
            Assert.True(m_Game.States[0].Movie.play);
            Assert.False(m_EnginePads[0].gameObject.activeInHierarchy);

            MovieLeadsTo(m_Engines);
            Engine.Run(0.5f);
            Press(m_EnginePads[1]); // out of order: nothing
            Assert.False(m_EnginePads[1].IsOff);
            // Set if the second pad's light comes on at any point during the 40 frames after the
            // first pad is activated.
            bool lNextFlashed = false;
            foreach (StartEnginePad lPad in m_EnginePads)
            {
                Look(lPad);
                Assert.True(lPad.IsOff);
                for (int i = 0; i < 40 && lPad == m_EnginePads[0]; i++) // the activated pad stays lit while the next one flashes
                {
                    Engine.Step();
                    Assert.True(lPad.GetComponent<Light>().enabled && lPad.GetComponent<Light>().color == Color.blue);
                    lNextFlashed |= m_EnginePads[1].GetComponent<Light>().enabled;
                }
            }
            Assert.True(lNextFlashed);
            Assert.Equal(ModeState.FEEDBACK, m_Engines.ModeState);

            MovieLeadsTo(m_Memory);
            // With the default configuration each of the four rounds shows four pads, and no wrong
            // entry leaves all three energy images on.
            for (int i = 0; i < 4; i++)
            {
                List<TakeoffPad> lShown = Learn();
                Assert.Equal(4, lShown.Count);
                Enter(lShown);
            }
            Assert.All(m_Energy, e => Assert.True(e.gameObject.activeSelf));

            MovieLeadsTo(m_Removal);
            // The first booster is picked by PadId, not by list index.
            RemoveBoosterPad lFirst = m_Boosters.Single(p => p.PadId == 0);
            Press(m_Boosters.First(p => p != lFirst)); // pad 0 comes first
            Assert.DoesNotContain(m_Boosters, p => p.IsOff);
            Press(lFirst);
            foreach (RemoveBoosterPad lPad in m_Boosters.Where(p => p != lFirst).ToList())
            {
                Press(lPad);
            }
            Assert.All(m_Boosters, p => Assert.True(p.IsOff));
            Assert.Equal(ModeState.FEEDBACK, m_Removal.ModeState);

            // Once the removal stage's win panel is usable, the shown panel carries its title id
            // "Win3", and one trigger loads the museum.
            Until(() => Engine.GetField<TogglableHelpSource>(m_Removal, "winPanel").IsHelpUsable, 30f);
            Assert.True(m_Panel.IsShown);
            Assert.Equal("Win3", Engine.GetField<InformationPanelData>(m_Panel, "panelData").Title);
            Cardboard.SDK.PressTrigger();
            Until(() => Application.loadedLevelName == m_Museum, 2f);
        }

        [Fact]
        public void EachSequenceShowsTheConfiguredNumberOfPadsUpToTheLast()
        {
            // Set on the singleton before Compose, so that the memory stage built afterwards shows
            // three pads per round instead of four.
            BelmeZa.MonoSingleton<SequenceConfig>.Instance.InputNbInEachSequence = 3;
            Compose(true);
            MovieLeadsTo(m_Memory);
            for (int i = 0; i < 4; i++)
            {
                List<TakeoffPad> lShown = Learn();
                Assert.Equal(3, lShown.Count);
                Enter(lShown);
            }
            Assert.Equal(ModeState.FEEDBACK, m_Memory.ModeState);
        }

        [Fact]
        public void EachWrongPadCostsATryAndTheLastTryShowsTheFailPanelWhoseTriggerLeadsToTheMuseum()
        {
            Compose(true);
            MovieLeadsTo(m_Memory);
            List<TakeoffPad> lSequence = Learn();
            // Each round enters the first learned pad, then presses a tone pad other than the
            // second, which costs one try and hides energy image i (2, then 1, then 0); while
            // tries remain, the stage replays the same sequence, which Learn records again.
            for (int i = 2; i >= 0; i--)
            {
                Enter(lSequence.Take(1).ToList());
                Until(() => m_Memory.ModeState == ModeState.ENTER_SEQUENCE, 1f);
                Press(m_Tones.First(p => p != lSequence[1]));
                Assert.False(m_Energy[i].gameObject.activeSelf);
                if (i > 0)
                {
                    Assert.Equal(lSequence, Learn());
                }
            }
            Assert.Equal(ModeState.FEEDBACK, m_Memory.ModeState);
            // Index 2 in the title marks the memory stage's fail panel, and the shared failure
            // light has turned red.
            Assert.Equal("Fail2", Engine.GetField<InformationPanelData>(m_Panel, "panelData").Title);
            Assert.True(m_Panel.IsShown);
            Assert.Equal(Color.red, Engine.GetField<PointLight>(m_Memory, "failureLight").GetComponent<Light>().color);

            Cardboard.SDK.PressTrigger();
            Until(() => Application.loadedLevelName == m_Museum, 2f);
        }
    }
}
