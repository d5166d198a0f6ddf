/*
 * Drives the moon landing minigame end to end by stepping the engine and aiming a simulated head.
 * Compose builds the scene on an inactive root, setting private fields by reflection, and Wire
 * fills whatever marked fields are still empty before the root is switched on. Press turns the
 * head toward a trigger registered in m_Objectives and pulls the trigger, so Compose has to run
 * before it. The minigame's GameStateChanged event appends to m_States, which makes Current the
 * latest state, and ScreenManager.OnLevelChange appends to m_Levels until Dispose removes that
 * handler. The two scenario tests react to the cabin's tilt while the game is in Waiting, and the
 * third test builds only the exterior module to check when a leg's joint breaks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelmeZa;
using Fading;
using MinigameAlignment;
using Plate;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class MoonLandingTests : EngineTest
    {
        /// <summary>
        /// State names in the order they became current, appended by the handler Compose adds to
        /// GameStateChanged. Repeats are kept, so m_States[1] is the second state entered.
        /// </summary>
        private readonly List<string> m_States = new List<string>();
        /// <summary>
        /// Level names reported by ScreenManager.OnLevelChange. Compose subscribes this list's Add
        /// and Dispose unsubscribes it.
        /// </summary>
        private readonly List<string> m_Levels = new List<string>();
        /// <summary>
        /// Maps the short names Press takes ("Start", "Left", "Right", "Flag", "Shutter") to the
        /// transforms of the trigger objectives Compose creates.
        /// </summary>
        private readonly Dictionary<string, Transform> m_Objectives = new Dictionary<string, Transform>();
        private Transform m_Head;
        private PlateAdapter m_Plate;
        private TiltController m_Tilt;
        private InteriorLunarModule m_Interior;
        private NormalPlayerScore m_Score;

        public override void Dispose()
        {
            // OnLevelChange is reached through the type, so it outlives this test instance. The
            // handler is removed here even in tests that never called Compose, and removing a
            // delegate that was never added is a no-op for a C# event.
            ScreenManager.OnLevelChange -= m_Levels.Add;
            base.Dispose();
        }

        private string Current
        {
            // Null until the first state change has been recorded.
            get { return m_States.LastOrDefault(); }
        }

        [Fact]
        public void TargetsAndLeversPlayTheLandingFromStartToTheEnding()
        {
            Compose();
            Press("Start");
            // Pressing Start leaves exactly one Target in the scene, which is why Single() is
            // used. That target is checked before and after 0.3 s of running.
            Target lStart = Object.FindObjectsOfType<Target>().Single();
            Assert.False(lStart.IsDone); // triggered, still fading out
            Engine.Run(0.3f);
            Assert.True(lStart.IsDone);
            // Index 0 is Start, so this checks that Waiting is the very next state.
            Assert.Equal("Waiting", m_States[1]);

            // Capped at 2000 steps so that a game stuck short of BeforeLanding fails the
            // assertions below instead of looping forever.
            for (int i = 0; i < 2000 && Current != "BeforeLanding"; i++)
            {
                // Reacts only while the game is in Waiting, the cabin is off level and at least
                // two Target objects exist. Otherwise it just steps a frame.
                if (Current == "Waiting" && !m_Tilt.IsPerfectAngle && Object.FindObjectsOfType<Target>().Length >= 2)
                {
                    // TiltAngle is signed, so an angle of +10° presses Right and −10° presses
                    // Left. The 0.3 s run lets the press play out before the loop checks the state
                    // again.
                    Press(TiltAngle() > 0f ? "Right" : "Left"); // the lever on the other side levels the module
                    Engine.Run(0.3f);
                }
                Engine.Step();
            }
            Assert.Equal(14, m_Score.CurrentScore); // two levers pulled right
            // The score reached is also the stored high score here, read back through the key that
            // the second test seeds.
            Assert.Equal(14, PlayerPrefs.GetInt("AlignmentGameHighestScore"));
            Assert.True(m_Interior.transform.position.y < 205f); // it went down

            // From BeforeLanding, each Press below advances to the next state, and each run gives
            // the fades and clips of that step time to finish. The order matches the sequence
            // asserted at the end.
            Press("Start");
            Engine.Run(2f); // fade, landing clip, fade
            Press("Flag");
            Engine.Run(0.3f);
            Press("Shutter");
            Engine.Run(0.6f);
            Press("Start");
            Engine.Run(3f); // lift-off: a second's wait, then up past 1 m
            // Once the game is over, a plain trigger press with no aim leads to the single level
            // change asserted below.
            Cardboard.SDK.PressTrigger();
            Engine.Step();

            // Drops TiltLeft and TiltRight but keeps TiltAuto, then Distinct keeps each first
            // occurrence in order. For example, Waiting, TiltAuto, TiltLeft, Waiting, TiltAuto,
            // BeforeLanding reduces to Waiting, TiltAuto, BeforeLanding.
            Assert.Equal(new[] { "Start", "Waiting", "TiltAuto", "BeforeLanding", "Landing", "PutFlag", "Outside", "Inside", "TakeOff", "Won" },
                m_States.Where(s => !s.StartsWith("Tilt") || s == "TiltAuto").Distinct());
            // Counts every TiltLeft and TiltRight entry, repeats included, in the full unfiltered
            // list.
            Assert.Equal(2, m_States.Count(s => s == "TiltLeft" || s == "TiltRight"));
            Assert.Equal(new[] { ESceneMap.Value[EScene.Museum].name }, m_Levels);
        }

        [Fact]
        public void TheSameSideLeverTiltsIntoTheDeadZoneAndThePlateResetsAndExits()
        {
            Compose();
            // Seeds a high score of 30 so the test can show that a lost game ending at 0 leaves
            // the stored best untouched.
            new PlayerPrefInt("AlignmentGameHighestScore").Save(30);
            Press("Start");
            Engine.Run(0.3f);
            for (int i = 0; i < 2000 && Current != "Lost"; i++)
            {
                if (Current == "Waiting" && !m_Tilt.IsPerfectAngle && Object.FindObjectsOfType<Target>().Length >= 2)
                {
                    // The opposite choice to the first test: +10° presses Left, so the lever
                    // pushes the cabin further off level.
                    Press(TiltAngle() > 0f ? "Left" : "Right");
                    Engine.Run(0.3f);
                }
                Engine.Step();
            }
            Assert.Equal("Lost", Current);
            Assert.Equal(0, m_Score.CurrentScore);
            Assert.Equal(30, m_Score.HighestScore);

            // Gives the plate the minigame's template so that the button indices passed to
            // OnButtonPressed refer to that template's buttons.
            m_Plate.Template = Resources.Load<Template>("MinigameAlignment/PlateTemplate");
            m_Plate.OnButtonPressed(3); // Reset
            Engine.Run(0.6f);
            Assert.Equal("Start", Current);
            // After the reset, the cabin is level again as well as back in Start.
            Assert.True(m_Tilt.IsPerfectAngle);
            m_Plate.OnButtonPressed(4); // Exit
            Assert.Equal(new[] { ESceneMap.Value[EScene.Museum].name }, m_Levels);
        }

        [Fact]
        public void ALandingPartBreaksOffOnlyWhenItHitsFastAndBreakingIsAllowed()
        {
            Ground();
            GameObject lRoot = new GameObject("Scene");
            // Kept inactive until Wire has run, so the components' Awake and OnEnable see the
            // wired fields when SetActive(true) starts them.
            lRoot.SetActive(false);
            ExteriorModule lModule = Exterior(lRoot, new Vector3(0f, 10f, 0f));
            Wire(lRoot);
            lRoot.SetActive(true);
            Engine.Step();
            GameObject lLeg = lModule.Parts.Single(p => p.name == "Leg").gameObject;

            // Unbreakable first: the same 10 m drop must leave the leg's joint in place.
            lModule.ImpossibleToBreak();
            lModule.Live();
            Engine.Run(2f);
            Assert.NotNull(lLeg.GetComponent<FixedJoint>());

            lModule.ResetForceToBreak();
            // Puts the module back up for a second drop, now with the breaking force reset. The
            // leg's box is 0.5 m and sits at the root, so its bottom is at 9.75 m and it lands at
            // about √(2·9.81·9.75) ≈ 13.8 m/s.
            lModule.ResetTransform();
            Engine.Run(2f);
            Assert.Null(lLeg.GetComponent<FixedJoint>()); // about 14 m/s

            lModule.ResetTransform();
            Assert.NotNull(lLeg.GetComponent<FixedJoint>()); // restored
            // The ground's top face is at y = 0 and the leg's bottom is 0.25 m below the root, so
            // a root at 0.3 m leaves a 0.05 m gap, about √(2·9.81·0.05) ≈ 0.99 m/s at impact.
            lModule.transform.position = new Vector3(0f, 0.3f, 0f); // dropped 5 cm: under a metre a second
            Engine.Run(1f);
            Assert.NotNull(lLeg.GetComponent<FixedJoint>());
        }

        #region Scene

        private float TiltAngle()
        {
            // Unity reports Euler angles in [0, 360), so a tilt of −10° reads as 350.
            float lZ = m_Tilt.transform.localRotation.eulerAngles.z;
            // Maps the angle to (−180, 180], for example 350 → −10 and 10 → 10, so its sign tells
            // which way the cabin leans.
            return lZ <= 180f ? lZ : lZ - 360f;
        }

        /// <summary>Turns the head to the objective and presses the trigger.</summary>
        private void Press(string aObjective)
        {
            Vector3 lDirection = m_Objectives[aObjective].position - m_Head.position;
            // The simulated head's rotation is relative to its parent, so the world look rotation
            // is taken into the parent's frame before it is set.
            Cardboard.SDK.SetHeadRotation(Quaternion.Inverse(m_Head.parent.rotation) * Quaternion.LookRotation(lDirection));
            // Two frames pass before the press so the new aim is already in effect when the
            // trigger is read. The frame after the press lets the press be handled before Press
            // returns.
            Engine.Step();
            Engine.Step();
            Cardboard.SDK.PressTrigger();
            Engine.Step();
        }

        private static Transform Point(GameObject aParent, string aName, Vector3 aLocal)
        {
            // Creates the child through Rigs.Child and places it relative to aParent.
            Transform lPoint = Rigs.Child(aParent, aName).transform;
            lPoint.localPosition = aLocal;
            return lPoint;
        }

        private static void Ground()
        {
            GameObject lGround = new GameObject("Ground");
            // A 1 m thick box centred at −0.5, so its top face is the plane y = 0 that the drop
            // distances are measured from.
            lGround.transform.position = new Vector3(0f, -0.5f, 0f);
            lGround.AddComponent<BoxCollider>().size = new Vector3(50f, 1f, 50f);
        }

        /// <summary>A hull and a leg jointed to it, with its three landing clips.</summary>
        private static ExteriorModule Exterior(GameObject aParent, Vector3 aPosition)
        {
            GameObject lRoot = Rigs.Child(aParent, "Exterior");
            lRoot.transform.position = aPosition;
            ExteriorModule lModule = lRoot.AddComponent<ExteriorModule>();
            ExteriorModuleAnimations lAnimations = lRoot.AddComponent<ExteriorModuleAnimations>();
            Animation lAnimation = lRoot.AddComponent<Animation>();
            // Each landing clip lasts 1 s and is registered under the name that selects it.
            foreach (string lClip in new[] { "GoodLanding", "AverageLanding", "BadLanding" })
            {
                lAnimation.AddClip(new AnimationClip { length = 1f }, lClip);
            }
            Engine.SetField(lAnimations, "landingFX", Rigs.Child(lRoot, "Dust"));
            Engine.SetField(lModule, "arrowFollowTarget", Rigs.Child(lRoot, "ArrowPoint"));
            // The hull sits 1 m above the root and the leg at the root, and a FixedJoint on the
            // leg holds it to the hull's body. The breaking test checks whether that joint is
            // present.
            Rigidbody lHull = Part(lRoot, "Hull", new Vector3(0f, 1f, 0f), 1f).rigidbody;
            Part(lRoot, "Leg", Vector3.zero, 0.5f).gameObject.AddComponent<FixedJoint>().connectedBody = lHull;
            return lModule;
        }

        private static ExteriorModulePart Part(GameObject aParent, string aName, Vector3 aLocal, float aSize)
        {
            ExteriorModulePart lPart = Rigs.Add<ExteriorModulePart>(aParent, aName);
            lPart.transform.localPosition = aLocal;
            // Every part starts kinematic, so nothing falls until the module's own code changes
            // that.
            lPart.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            BoxCollider lCollider = lPart.gameObject.AddComponent<BoxCollider>();
            lCollider.size = Vector3.one * aSize;
            // The part's collider list holds only the box created here.
            Engine.SetField(lPart, "colliders", new List<Collider> { lCollider });
            Engine.SetField(lPart, "feetModelRenderer", lPart.gameObject.AddComponent<MeshRenderer>());
            return lPart;
        }

        private static Target TargetPrefab(GameObject aParent, string aName)
        {
            GameObject lObject = Rigs.Child(aParent, aName);
            // The object serves as the factory's prefab, so it stays inactive and its own scripts
            // do not start.
            lObject.SetActive(false);
            Target lTarget = lObject.AddComponent<Target>();
            Engine.SetField(lTarget, "image", lObject.AddComponent<Image>());
            Engine.SetField(lTarget, "sphereSize", 1f);
            Engine.SetField(lTarget, "defaultColorLerpTime", 0.2f);
            Engine.SetField(lTarget, "dotForBeingLookedAt", 0.95f);
            TargetColors lColors = Engine.GetField<TargetColors>(lTarget, "colors");
            Engine.SetField(lColors, "colors", new List<TargetColor>
            {
                new TargetColor { colorType = TargetColorType.Normal, color = Color.white },
                new TargetColor { colorType = TargetColorType.Good, color = Color.green }
            });
            Engine.SetField(lColors, "alphas", Enum.GetValues(typeof(TargetAlphaType)).Cast<TargetAlphaType>()
                .Select(t => new TargetAlpha { alphaType = t, alpha = (int)t / 3f }).ToList());
            return lTarget;
        }

        private T State<T>(GameObject aParent, string aName, params object[] aFields) where T : GameState
        {
            T lState = Rigs.Add<T>(aParent, aName);
            // aFields alternates field name and value. An odd count makes aFields[i + 1] throw
            // IndexOutOfRangeException.
            for (int i = 0; i < aFields.Length; i += 2)
            {
                Engine.SetField(lState, (string)aFields[i], aFields[i + 1]);
            }
            return lState;
        }

        /// <summary>The moon landing scene: viewer, lunar module inside and out, targets, tilt and states.</summary>
        private void Compose()
        {
            new GameObject("ScreenManager").AddComponent<UnityScreenManager>();
            ScreenManager.OnLevelChange += m_Levels.Add;
            // Rigs.Shell returns the viewer and hands back the plate adapter. The viewer's
            // transform is what Press aims from.
            Viewer lViewer = Rigs.Shell(out m_Plate);
            m_Head = lViewer.transform;
            // Adds a BehindPlate to the PlateUi's implementations list, next to whatever that list
            // already holds.
            Engine.GetField<List<PlateUiImpl>>(m_Plate.GetComponent<PlateUi>(), "implementations").Add(m_Plate.gameObject.AddComponent<BehindPlate>());
            Ground();
            GameObject lRoot = new GameObject("MoonLanding");
            // Everything below is attached while the root is inactive. Wire runs before the root
            // is switched on at the end.
            lRoot.SetActive(false);
            AlignmentMinigameConfig lConfig = Resources.Load<AlignmentMinigameConfig>("MinigameAlignment/Config");

            Rigs.Add<ExtraHeadRotation>(lRoot, "ExtraHead");
            GameObject lInterior = Rigs.Child(lRoot, "Interior");
            m_Interior = lInterior.AddComponent<InteriorLunarModule>();
            InteriorLunarModuleView lView = lInterior.AddComponent<InteriorLunarModuleView>();
            lInterior.AddComponent<Animator>();
            lInterior.AddComponent<InteriorModuleWarningLight>();
            Engine.SetField(lView, "viewerPosition", Point(lInterior, "Seat", Vector3.zero));
            // The window target is 5 m in front of the seat, which sits at the interior's origin.
            Engine.SetField(lView, "lookAt", Point(lInterior, "Window", new Vector3(0f, 0f, 5f)));
            FuelMeter lFuel = Rigs.Add<FuelMeter>(lInterior, "Fuel");
            Engine.SetField(lFuel, "mask", lFuel.gameObject.AddComponent<Image>());
            Engine.SetField(lFuel, "rotationFullFuel", 90f);
            Engine.SetField(lFuel, "totalDepleteTime", 60f);
            Engine.SetField(m_Interior, "initialGoinupTransform", Point(lRoot, "LiftOff", Vector3.zero));

            m_Tilt = Rigs.Add<TiltController>(lRoot, "Cabin");
            TiltAnimation lTiltView = Rigs.Add<TiltAnimation>(lRoot, "CabinView");
            Engine.SetField(lTiltView, "targetTransform", m_Tilt.transform);
            Engine.SetField(lTiltView, "rotationSpeed", 100f);
            Engine.SetField(lTiltView, "animationDeadZone", 0.5f);
            Engine.SetField(m_Tilt, "tiltAnimation", lTiltView);
            // Each tilt turns the cabin 10° about z. The danger zone is 0.15 and the tilt quantity
            // is 2, values the tilt and ending paths in both scenario tests run against.
            Engine.SetField(m_Tilt, "tiltRotation", new Vector3(0f, 0f, 10f));
            Engine.SetField(m_Tilt, "dangerZone", 0.15f);
            Engine.SetField(m_Tilt, "tiltQuantity", 2);

            // The exterior module starts 3 m above the ground and 10 m ahead, and the Shutter
            // trigger is placed at that same spot.
            ExteriorModule lExterior = Exterior(lRoot, new Vector3(0f, 3f, 10f));
            AlignmentArrow lArrow = Rigs.Add<AlignmentArrow>(lRoot, "Arrow");
            // Each name is both the fader object's name and the arrow field it is assigned to.
            foreach (string lSide in new[] { "leftFader", "rightFader" })
            {
                ImageFader lFader = Rigs.Add<ImageFader>(lArrow.gameObject, lSide);
                Engine.SetField(lFader, "image", lFader.gameObject.AddComponent<Image>());
                Engine.SetField(lArrow, lSide, lFader);
            }

            GameObject lGame = Rigs.Child(lRoot, "Game");
            Minigame lMinigame = lGame.AddComponent<Minigame>();
            m_Score = lGame.AddComponent<NormalPlayerScore>();
            lGame.AddComponent<ObjectiveSpawner>();
            ObjectiveFactory lFactory = lGame.AddComponent<ObjectiveFactory>();
            Engine.SetField(lFactory, "insideTargetPrefab", TargetPrefab(lRoot, "InsideTarget"));
            Engine.SetField(lFactory, "outsideTargetPrefab", TargetPrefab(lRoot, "OutsideTarget"));
            // Each tuple gives the Press key, the factory field, the parent and the local
            // position. The three levers sit in the interior, in front of the seat.
            foreach (var lObjective in new[] { ("Start", "minigameStartTrigger", lInterior, new Vector3(0f, -0.5f, 1f)),
                         ("Left", "tiltLeftObjective", lInterior, new Vector3(-1f, 0f, 1f)),
                         ("Right", "tiltRightObjective", lInterior, new Vector3(1f, 0f, 1f)),
                         ("Flag", "putFlagTrigger", lRoot, new Vector3(3f, 0f, 0f)),
                         ("Shutter", "enterShutterTrigger", lRoot, new Vector3(0f, 1f, 10f)) })
            {
                TriggerObjective lTrigger = Rigs.Add<TriggerObjective>(lObjective.Item3, lObjective.Item1);
                lTrigger.transform.localPosition = lObjective.Item4;
                Engine.SetField(lFactory, lObjective.Item2, lTrigger);
                // Registers the trigger under its short name so Press can aim at it.
                m_Objectives[lObjective.Item1] = lTrigger.transform;
            }
            PlaneFader lFader2 = lGame.AddComponent<PlaneFader>();
            Engine.SetField(lFader2, "fadeMaterial", new Material((Shader)null));
            Engine.SetField(lFader2, "fadePlane", Rigs.Child(lGame, "FadePlane"));
            Engine.SetField(lMinigame, "planeFader", lFader2);
            Engine.SetField(lMinigame, "helpSource", Rigs.Add<TogglableHelpSource>(lRoot, "Help"));
            Engine.SetField(lMinigame, "adapter", m_Plate);
            // These marker points all sit 5 m behind the root. The HeadShake object is named after
            // its type so Find can look it up below.
            foreach (string lName in new[] { "viewerLookat", "Outside", "FlagSpot", "MinigameGravity.HeadShake" })
            {
                Point(lRoot, lName, new Vector3(0f, 0f, -5f));
            }
            lRoot.transform.Find("MinigameGravity.HeadShake").gameObject.AddComponent<MinigameGravity.HeadShake>();

            CrosshairTooltip lTooltip = Rigs.Add<CrosshairTooltip>(lRoot, "Tooltip");
            Engine.SetField(lTooltip, "leftText", Rigs.Add<Text>(lTooltip.gameObject, "L"));
            Engine.SetField(lTooltip, "rightText", Rigs.Add<Text>(lTooltip.gameObject, "R"));
            GameObject lGlow = Rigs.Child(lRoot, "Glow");
            GameObject lFlag = Rigs.Child(lRoot, "FlagVisual");
            Transform lLookat = lRoot.transform.Find("viewerLookat");

            // The states are built from the ending backwards, so each one can be given a reference
            // to the state that follows it.
            GameObject lStates = Rigs.Child(lRoot, "States");
            StateEnding lWon = State<StateEnding>(lStates, "Won", "endingType", EndingType.Good);
            StateEnding lLost = State<StateEnding>(lStates, "Lost", "endingType", EndingType.Bad);
            // TakeOff moves on to Won once its tracked height passes 1, which the 3 s lift-off run
            // in the first test allows for.
            StateTakeOff lTakeOff = State<StateTakeOff>(lStates, "TakeOff", "endingState", lWon, "positionYToNextState", 1f);
            StateInsideTakeOff lInside = State<StateInsideTakeOff>(lStates, "Inside", "takeOffState", lTakeOff, "viewerLookat", lLookat, "trusterButtonGlow", lGlow);
            StateOutsideTakeOff lOutside = State<StateOutsideTakeOff>(lStates, "Outside", "insideTakeOffState", lInside);
            StatePutFlag lPutFlag = State<StatePutFlag>(lStates, "PutFlag", "outsideTakeOffSate", lOutside, "flagVisual", lFlag,
                "viewerPosition", lRoot.transform.Find("FlagSpot"), "viewerTargetPosition", m_Objectives["Flag"]);
            StateLanding lLanding = State<StateLanding>(lStates, "Landing", "nextState", lPutFlag, "landingType", LandingType.Good,
                "viewerPosition", lRoot.transform.Find("Outside"), "plateAlignTransform", lLookat);
            StateBeforeLanding lBefore = State<StateBeforeLanding>(lStates, "BeforeLanding", "landingState", lLanding, "trusterButtonGlow", lGlow);
            // The wait before a tilt is drawn between 0.2 s and 0.4 s, with a 5 s timeout.
            StateGoingDownWaiting lWaiting = State<StateGoingDownWaiting>(lStates, "Waiting", "beforeLandingState", lBefore,
                "waitingTimeMin", 0.2f, "waitingTimeMax", 0.4f, "timeoutTime", 5f, "timeoutText", Rigs.Add<Text>(lRoot, "Timeout"));
            foreach (StateTiltSide lSide in Enum.GetValues(typeof(StateTiltSide)))
            {
                // One StateTilt per StateTiltSide value, named TiltAuto, TiltLeft or TiltRight.
                // The test assertions match on these names.
                string lName = "Tilt" + (lSide == StateTiltSide.AUTOMATIC ? "Auto" : lSide == StateTiltSide.LEFT ? "Left" : "Right");
                StateTilt lTilt = State<StateTilt>(lStates, lName, "tiltSide", lSide, "goingDownWaitingState", lWaiting, "endingState", lLost);
                // Chooses which Waiting field receives the tilt state. AUTOMATIC goes to
                // tiltAutomaticState, otherwise the name is rewritten, so TiltLeft becomes
                // tiltLeftState.
                Engine.SetField(lWaiting, lSide == StateTiltSide.AUTOMATIC ? "tiltAutomaticState" : lName.Replace("Tilt", "tilt") + "State", lTilt);
            }
            StateStart lStart = State<StateStart>(lStates, "Start", "goingDown", lWaiting, "viewerLookat", lLookat, "exteriorModule", lExterior,
                "trusterButtonGlow", lGlow, "flagVisual", lFlag);
            Engine.SetField(lMinigame, "startState", lStart);
            // Both endings lead back to Start, which the reset in the second test relies on.
            Engine.SetField(lWon, "startState", lStart);
            Engine.SetField(lLost, "startState", lStart);
            Engine.SetField(lTakeOff, "headShake", lRoot.transform.Find("MinigameGravity.HeadShake").GetComponent<MinigameGravity.HeadShake>());
            Engine.SetField(lTakeOff, "interiorLunarModule", m_Interior);
            Engine.SetField(lInside, "exteriorModule", lExterior);
            // Each ending gets its own help, fail and win panel objects.
            foreach (StateEnding lEnding in new[] { lWon, lLost })
            {
                foreach (string lPanel in new[] { "help", "failPanel", "winPanel" })
                {
                    Engine.SetField(lEnding, lPanel, Rigs.Add<TogglableHelpSource>(lEnding.gameObject, lPanel));
                }
            }
            // Objects outside the root that a marked single field may need: the config, the plate
            // adapter and the viewer's components.
            Wire(lRoot, lConfig, m_Plate, lViewer.GetComponent<CardboardSurrogate>(), lViewer.GetComponent<CardboardHead>(),
                lViewer.GetComponent<ViewerInteraction>());
            // Subscribed before the root is switched on, so the first state is recorded and
            // m_States[0] is Start.
            lMinigame.GameStateChanged += s => m_States.Add(s.name);
            lRoot.SetActive(true);
            Engine.Step();
        }

        /// <summary>
        /// Sets each empty field marked with SerializationOptions, as the scene held it: a list gets every
        /// object of its type, a single field the one object of its type (in the scene or given).
        /// </summary>
        private static void Wire(GameObject aRoot, params Object[] aGiven)
        {
            // The pool of candidates: every component under the root, inactive ones included,
            // followed by the given objects.
            Object[] lAll = aRoot.GetComponentsInChildren<Component>(true).Concat(aGiven).ToArray();
            foreach (MonoBehaviour lBehaviour in aRoot.GetComponentsInChildren<MonoBehaviour>(true))
            {
                // Walks up to MonoBehaviour with DeclaredOnly, so private fields of base classes
                // are reached and each field is visited once.
                for (Type lType = lBehaviour.GetType(); lType != typeof(MonoBehaviour); lType = lType.BaseType)
                {
                    foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object lValue = lField.GetValue(lBehaviour);
                        // Skips fields without SerializationOptions and fields already set. A
                        // destroyed Unity object compares equal to null and counts as empty.
                        if (lField.GetCustomAttribute<SerializationOptions>() == null || lValue != null && !(lValue is Object lObject && lObject == null))
                        {
                            continue;
                        }
                        bool lIsList = typeof(IList).IsAssignableFrom(lField.FieldType);
                        // A list's element type is taken from its first generic argument.
                        Type lElement = lIsList ? lField.FieldType.GetGenericArguments()[0] : lField.FieldType;
                        // Distinct keeps a given object that is also found in the scene from being
                        // counted twice.
                        Object[] lFound = lAll.Where(lElement.IsInstanceOfType).Distinct().ToArray();
                        if (lIsList)
                        {
                            // A list field is always replaced, with an empty list when nothing
                            // matches.
                            IList lList = (IList)Activator.CreateInstance(lField.FieldType);
                            Array.ForEach(lFound, o => lList.Add(o));
                            lField.SetValue(lBehaviour, lList);
                        }
                        else if (lFound.Length == 1)
                        {
                            // A single field is set only when exactly one candidate matches. With
                            // none, or with several, it stays empty.
                            lField.SetValue(lBehaviour, lFound[0]);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
