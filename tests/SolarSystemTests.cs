/*
 * Drives the solar system scene end to end through the test engine. Compose builds everything
 * under an inactive root and then activates it: a view mode, a time controller, a settings
 * sampler, four bodies in three selection groups, overview and planet viewpoints, transitions, a
 * Mars minigame map, and a viewer shell with a plate of buttons. The tests aim the simulated
 * Cardboard head at a body and press the trigger, advance engine time, and then check the current
 * viewpoint, orbit line visibility and body scales. Other tests check the time controller's
 * speeds, the elliptical calculator against a hand-solved Kepler equation, and the round trip to
 * the Mars gravity minigame. Body and Compose fill the dictionaries, and the tests read them back
 * by body name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fading;
using Plate;
using SolarSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own scene, and these fields keep the parts the assertions later read.
    /// </summary>
    public class SolarSystemTests : EngineTest
    {
        /// <summary>
        /// Parent of every composed part. Compose keeps it inactive while it wires fields, so Unity
        /// does not wake the added components until their references are in place.
        /// </summary>
        private GameObject m_Root;
        /// <summary>
        /// The viewer created by Rigs.Shell in Compose, whose CurrentViewpoint and position the
        /// tests check.
        /// </summary>
        private SolarSystemViewer m_Viewer;
        private PlateAdapter m_Plate;
        private TimeController m_Time;
        private OverviewViewpoint m_Overview;
        /// <summary>
        /// Keyed by the name given to Body. Assignment by indexer means a second Compose, such as
        /// when the scene reloads, replaces entries instead of throwing on duplicate keys.
        /// </summary>
        private readonly Dictionary<string, CelestialBody> m_Bodies = new Dictionary<string, CelestialBody>();
        /// <summary>
        /// Holds only Earth, Moon and Mars, since the sun gets no planet viewpoint; the overview is
        /// kept separately in m_Overview.
        /// </summary>
        private readonly Dictionary<string, Viewpoint> m_Viewpoints = new Dictionary<string, Viewpoint>();

        /// <summary>
        /// Adds a named component object under m_Root, so m_Root must already exist; Compose
        /// creates it first.
        /// </summary>
        private T Part<T>(string aName) where T : Component
        {
            return Rigs.Add<T>(m_Root, aName);
        }

        /// <summary>
        /// Settings carrying only a body scale. Body passes 1 for the overview, 2 for an observed
        /// group and 0.5 for the rest, and the first test reads these back as BodyScale.
        /// </summary>
        private static PerViewModeSettings Mode(float aBodyScale)
        {
            PerViewModeSettings lMode = new PerViewModeSettings();
            Engine.SetField(lMode, "bodyScale", aBodyScale);
            return lMode;
        }

        /// <summary>A body aDistance from its parent (a moon's planet, else the sun at the origin), going round in 48 s, drawn 2x when its group is observed.</summary>
        private CelestialBody Body(string aName, CelestialBody aParent, float aDistance, ViewMode aMode, CelestialBodySettingsSampler aSampler)
        {
            // With no parent the object goes under the root, so a planet's distance is measured
            // from the sun at the origin. A moon becomes a child of its planet, so its 8 is
            // measured from Earth.
            CelestialBody lBody = Rigs.Add<CelestialBody>(aParent == null ? m_Root : aParent.gameObject, aName);
            CelestialOrbitalSettings lOrbit = new CelestialOrbitalSettings();
            // A one-day year. The timing test measures about 7.5 degrees per second from this,
            // which is one turn in 48 s.
            Engine.SetField(lOrbit, "lengthOfYearDays", new Days(1f));
            LocalizableString lTitle = new LocalizableString();
            Engine.SetField(lTitle, "id", aName);
            InformationPanelData lPanel = new InformationPanelData();
            Engine.SetField(lPanel, "title", lTitle);
            CelestialBodySettings lSettings = ScriptableObject.CreateInstance<CelestialBodySettings>();
            Engine.SetField(lSettings, "orbitalSettings", lOrbit);
            Engine.SetField(lSettings, "overviewSettings", Mode(1f));
            Engine.SetField(lSettings, "selectedObservationSettings", Mode(2f));
            Engine.SetField(lSettings, "unselectedObservationSettings", Mode(0.5f));
            // The first test relies on both flags: the Moon's orbit is drawn in the overview and
            // while at Earth, and hidden once Mars is observed.
            Engine.SetField(lSettings, "viewSettings", new CelestialBodyViewSettings { OrbitVisibleInOverview = true, OrbitVisibleWhenGroupSelected = true });
            Engine.SetField(lSettings, "informationPanelData", lPanel);
            Engine.SetField(lBody, "settings", lSettings);
            Engine.SetField(lBody, "sampler", aSampler);
            Engine.SetField(lBody, "viewMode", aMode);
            GameObject lAbove = Rigs.Child(lBody.gameObject, "Above"); // the socket stands above the body
            // A -90 degree turn about x maps local (0, 0, 3) to (0, 3, 0), so the socket sits 3
            // units straight above the body's centre.
            lAbove.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
            ViewpointPlanetSocket lSocket = Rigs.Add<ViewpointPlanetSocket>(lAbove, "Socket");
            lSocket.transform.localPosition = new Vector3(0f, 0f, 3f);
            // The socket and the body refer to each other.
            Engine.SetField(lSocket, "body", lBody);
            Engine.SetField(lBody, "socket", lSocket);
            Engine.SetField(lBody, "rotator", Rigs.Add<ViewpointRotator>(lBody.gameObject, "Rotator"));
            GameObject lModel = Rigs.Child(lBody.gameObject, "Model");
            Engine.SetField(lBody, "bodyRenderer", lModel.AddComponent<MeshRenderer>());
            // Gaze selection hits this radius-1 sphere, because Compose leaves only the Selector's
            // collider algorithm on.
            lModel.AddComponent<SphereCollider>().radius = 1f;
            // The first test reads this Model's localScale to see the body grow to 2 while
            // observed.
            Engine.SetField(lModel.AddComponent<CelestialBodyScale>(), "body", lBody);
            // The sun, at distance 0, gets no parent, orbit or orbit drawer, so no "SunOrbit"
            // object exists for OrbitLine to find.
            if (aDistance > 0f)
            {
                Engine.SetField(lBody, "parent", aParent);
                EllipticalOrbit lEllipse = lBody.gameObject.AddComponent<EllipticalOrbit>();
                Engine.SetField(lEllipse, "body", lBody);
                // The drawer sits under the root rather than on the body. It is named aName +
                // "Orbit", which is the name OrbitLine and the first test search for.
                OrbitDrawer lDrawer = Rigs.Add<OrbitDrawer>(m_Root, aName + "Orbit");
                Engine.SetField(lDrawer, "viewMode", aMode);
                Engine.SetField(lDrawer, "orbit", lEllipse);
                Engine.SetField(lDrawer, "lineRenderer", lDrawer.GetComponent<LineRenderer>());
            }
            lBody.transform.localPosition = new Vector3(aDistance, 0f, 0f); // after its parts, which keep their world place
            // An entry with the same name is overwritten, not duplicated.
            m_Bodies[aName] = lBody;
            return lBody;
        }

        /// <summary>
        /// The first body names the group and becomes its main body, and every body gets a back
        /// reference. An empty call fails on aBodies[0]. Putting the Moon in Earth's group is why
        /// it is scaled 2 while Earth is observed.
        /// </summary>
        private void Group(params CelestialBody[] aBodies)
        {
            CelestialBodySelectionGroup lGroup = Part<CelestialBodySelectionGroup>(aBodies[0].name + "Group");
            Engine.SetField(lGroup, "bodies", new List<CelestialBody>(aBodies));
            Engine.SetField(lGroup, "mainBody", aBodies[0]);
            foreach (CelestialBody lBody in aBodies)
            {
                Engine.SetField(lBody, "group", lGroup);
            }
        }

        /// <summary>The solar system scene: sun, Earth with the Moon, Mars (with the gravity game), viewpoints, view mode, time.</summary>
        private void Scene()
        {
            // One step lets the freshly activated scene run its first update before the
            // assertions.
            Compose();
            Engine.Step();
        }

        private void Compose()
        {
            m_Root = new GameObject("SolarSystem");
            m_Root.SetActive(false);
            // The one-second observation transition also sets the 1 s growth to scale 2 that the
            // first test waits for.
            ViewMode lMode = Part<ViewMode>("ViewMode");
            Engine.SetField(lMode, "toObservationTransitionTime", 1f);
            m_Time = Part<TimeController>("TimeController");
            TimeControllerSettings lTimeSettings = ScriptableObject.CreateInstance<TimeControllerSettings>();
            // With these settings, two fast-forward presses give a dilatation of 4 in the timing
            // test.
            lTimeSettings.timeIncrements = 2;
            lTimeSettings.maxSteps = 3;
            Engine.SetField(m_Time, "settings", lTimeSettings);
            TimeControllerUi lTimeUi = Part<TimeControllerUi>("TimeUi");
            Engine.SetField(lTimeUi, "timeText", Rigs.Add<Text>(lTimeUi.gameObject, "Text"));
            Engine.SetField(lTimeUi, "playButton", Rigs.Child(lTimeUi.gameObject, "Play"));
            Engine.SetField(lTimeUi, "pausedButton", Rigs.Child(lTimeUi.gameObject, "Pause"));
            Engine.SetField(m_Time, "ui", lTimeUi);
            ViewpointTimeControllerState lTimeState = Part<ViewpointTimeControllerState>("TimeState");
            Engine.SetField(lTimeState, "timeController", m_Time);
            CelestialBodySettingsSampler lSampler = Part<CelestialBodySettingsSampler>("Sampler");
            Engine.SetField(lSampler, "viewMode", lMode);
            Engine.SetField(lSampler, "timeController", m_Time);

            // Every body starts on the x axis: the sun at 0, Earth at 40, the Moon at 8 past Earth
            // (48 in world space) and Mars at 70.
            CelestialBody lSun = Body("Sun", null, 0f, lMode, lSampler);
            CelestialBody lEarth = Body("Earth", null, 40f, lMode, lSampler);
            CelestialBody lMoon = Body("Moon", lEarth, 8f, lMode, lSampler);
            CelestialBody lMars = Body("Mars", null, 70f, lMode, lSampler);
            Group(lSun);
            Group(lEarth, lMoon);
            Group(lMars);

            FadeTransition lFade = Part<FadeTransition>("Fade");
            Engine.SetField(lFade, "fader", lFade.gameObject.AddComponent<FloatFader>());
            SatelliteTransition lSatellite = Part<SatelliteTransition>("Satellite");
            Engine.SetField(lSatellite, "viewMode", lMode);
            Engine.SetField(lSatellite, "totalTransitionTime", 1f);
            m_Overview = Part<OverviewViewpoint>("Overview");
            Engine.SetField(m_Overview, "fadeTransition", lFade);
            Engine.SetField(m_Overview, "sun", lSun);
            Engine.SetField(m_Overview, "viewMode", lMode);
            ExtraHeadRotation lExtra = Part<ExtraHeadRotation>("ExtraHeadRotation");
            lExtra.gameObject.SetActive(false);
            Engine.SetField(m_Overview, "extraHeadRotation", lExtra);
            // The list is pre-sized to PlanetType.Mars + 1 null slots so it can be filled by enum
            // index. Slots for types without a body here stay null.
            List<Viewpoint> lPlanetViewpoints = new List<Viewpoint>(new Viewpoint[(int)PlanetType.Mars + 1]);
            foreach (CelestialBody lBody in new[] { lEarth, lMoon, lMars })
            {
                PlanetViewpoint lViewpoint = Part<PlanetViewpoint>(lBody.name + "Viewpoint");
                Engine.SetField(lViewpoint, "satelliteTransition", lSatellite);
                Engine.SetField(lViewpoint, "fadeTransition", lFade);
                Engine.SetField(lViewpoint, "attachedBody", lBody);
                Engine.SetField(lViewpoint, "viewMode", lMode);
                m_Viewpoints[lBody.name] = lViewpoint;
                // Enum.Parse needs each body name to match a PlanetType member exactly, or it
                // throws ArgumentException.
                lPlanetViewpoints[(int)Enum.Parse<PlanetType>(lBody.name)] = lViewpoint;
            }

            // The game sits on Mars and is marked for Mars. The minigame test checks that the
            // loaded game still reports Mars.
            GravityGame lGravity = Rigs.Add<GravityGame>(lMars.gameObject, "GravityGame");
            Engine.SetField(lGravity, "planetType", PlanetType.Mars);
            Minigames lMinigames = Part<Minigames>("Minigames");
            // MinigameRelationMap is a non-public nested type, so the test uses reflection to
            // build one map pairing Mars with its launcher and to build a List of that type. If
            // the type is not found, GetNestedType returns null and Activator.CreateInstance
            // throws.
            Type lMapType = typeof(Minigames).GetNestedType("MinigameRelationMap", System.Reflection.BindingFlags.NonPublic);
            object lMap = Activator.CreateInstance(lMapType);
            lMapType.GetField("attachedBody").SetValue(lMap, lMars);
            lMapType.GetField("minigameLauncher").SetValue(lMap, lGravity);
            IList lMaps = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(lMapType));
            lMaps.Add(lMap);
            Engine.SetField(lMinigames, "minigames", lMaps);

            SolarSystemViewerUi lViewerUi = Part<SolarSystemViewerUi>("ViewerUi");
            SolarSystem.PlateStateHandler lPlateHandler = lViewerUi.gameObject.AddComponent<SolarSystem.PlateStateHandler>();
            Engine.SetField(lPlateHandler, "minigames", lMinigames);
            Engine.SetField(lPlateHandler, "timeControllerUi", lTimeUi);
            Engine.SetField(lViewerUi, "plateHandler", lPlateHandler);

            // The callback receives the newly built viewer, so parts built above can be pointed at
            // it. The viewer starts in the overview.
            m_Viewer = Rigs.Shell<SolarSystemViewer, SolarSystemInteraction>(out m_Plate, aViewer =>
            {
                Engine.SetField(aViewer, "currentViewpoint", m_Overview);
                Engine.SetField(aViewer, "viewerUi", lViewerUi);
                Engine.SetField(aViewer, "planetViewpoints", lPlanetViewpoints);
                aViewer.gameObject.AddComponent<HeadRotationDelta>();
                CrosshairTooltip lTooltip = aViewer.gameObject.AddComponent<CrosshairTooltip>();
                Engine.SetField(lTooltip, "leftText", Rigs.Add<Text>(aViewer.gameObject, "Left"));
                Engine.SetField(lTooltip, "rightText", Rigs.Add<Text>(aViewer.gameObject, "Right"));
                Engine.SetField(lExtra, "head", aViewer.GetComponent<CardboardHead>());
                Engine.SetField(lMode, "solarSystemViewer", aViewer);
                Engine.SetField(lTimeState, "viewer", aViewer);
                Engine.SetField(lPlateHandler, "plate", m_Plate);
            });
            Selector lSelector = m_Viewer.GetComponent<Selector>();
            // Only the collider algorithm is enabled, so a gaze selects whatever body sphere the
            // ray hits.
            lSelector.ColliderSettings.UseThisAlgorithm = true;
            lSelector.ConeSettings.UseThisAlgorithm = false;
            lSelector.KdSettings.UseThisAlgorithm = false;
            Template lTemplate = ScriptableObject.CreateInstance<Template>();
            List<Template.ButtonItem> lButtons = new List<Template.ButtonItem>();
            // The plate's template enables six buttons; the tests press Exit and Minigame.
            foreach (ButtonType lType in new[] { ButtonType.Information, ButtonType.TimeController, ButtonType.Minigame, ButtonType.Help, ButtonType.Mute, ButtonType.Exit })
            {
                lButtons.Add(new Template.ButtonItem { Enabled = true, Type = lType });
            }
            Engine.SetField(lTemplate, "buttonMap", lButtons);
            m_Plate.Template = lTemplate;
            // Activated last, once every field above is set.
            m_Root.SetActive(true);
        }

        /// <summary>Turns the head to the body (moving on its orbit) and presses the trigger.</summary>
        private void GazeAndTrigger(string aBody)
        {
            // Bodies move along their orbits, so the aim is recomputed on each of three steps,
            // measured from the viewer's position. The trigger is pressed only on the third step,
            // after the head has been on target for two.
            for (int i = 0; i < 3; i++)
            {
                Vector3 lTarget = m_Bodies[aBody].transform.position;
                Cardboard.SDK.SetHeadRotation(Quaternion.LookRotation(lTarget - m_Viewer.transform.position));
                if (i == 2)
                {
                    Cardboard.SDK.PressTrigger();
                }
                Engine.Step();
            }
        }

        [Fact]
        public void GazeAndTriggerTravelBetweenBodiesAndExitReturnsToTheOverview()
        {
            Scene();
            // A new scene starts in the overview.
            Assert.Same(m_Overview, m_Viewer.CurrentViewpoint);
            // Found by the name Body gave the Moon's drawer.
            LineRenderer lMoonOrbit = GameObject.Find("MoonOrbit").GetComponent<LineRenderer>();
            Assert.True(lMoonOrbit.enabled);
            Assert.Equal(1f, m_Bodies["Mars"].BodyScale);

            GazeAndTrigger("Earth");
            // Right after the trigger, the current viewpoint is the fade transition itself, and
            // input is off until it ends.
            Assert.IsType<FadeTransition>(m_Viewer.CurrentViewpoint);
            Assert.False(m_Viewer.AllowInput);
            Engine.Run(0.5f);
            Assert.Same(m_Viewpoints["Earth"], m_Viewer.CurrentViewpoint);
            // Arriving at Earth puts the viewer exactly on Earth's socket.
            Assert.Equal(m_Bodies["Earth"].Socket.transform.position, m_Viewer.transform.position);
            Assert.False(OrbitLine("Earth").enabled); // its own orbit is hidden, the Moon's is drawn
            Assert.True(lMoonOrbit.enabled);
            // The Moon shares Earth's group and is drawn at 2, while Mars, outside the group,
            // shrinks to 0.5.
            Assert.Equal(2f, m_Bodies["Moon"].BodyScale);
            Assert.Equal(0.5f, m_Bodies["Mars"].BodyScale);
            Engine.Run(1f);
            Assert.Equal(Vector3.one * 2f, m_Bodies["Earth"].transform.Find("Model").localScale);

            GazeAndTrigger("Moon");
            // Moving from Earth to the Moon stays within one group, so the satellite transition
            // runs. Its total time of 1 s is why the test runs 1.1 s.
            Assert.IsType<SatelliteTransition>(m_Viewer.CurrentViewpoint);
            Engine.Run(1.1f);
            Assert.Same(m_Viewpoints["Moon"], m_Viewer.CurrentViewpoint);

            GazeAndTrigger("Mars");
            // Mars is in another group, so this move fades again.
            Assert.IsType<FadeTransition>(m_Viewer.CurrentViewpoint);
            Engine.Run(0.5f);
            Assert.Same(m_Viewpoints["Mars"], m_Viewer.CurrentViewpoint);
            // With Mars observed, the Moon's group is no longer selected and its orbit is hidden.
            Assert.False(lMoonOrbit.enabled);

            // Exit brings back the overview, the Moon's orbit and the overview scale of 1.
            Rigs.Press(m_Plate, ButtonType.Exit);
            Engine.Run(0.5f);
            Assert.Same(m_Overview, m_Viewer.CurrentViewpoint);
            Assert.True(lMoonOrbit.enabled);
            Assert.Equal(1f, m_Bodies["Mars"].BodyScale);
        }

        /// <summary>Degrees the body goes round the sun in aSeconds.</summary>
        private float Turn(string aBody, float aSeconds)
        {
            // The angle is measured around the origin, that is the sun, even for the Moon.
            // Vector3.Angle is at most 180, so aSeconds must stay short. The sign of the cross
            // product's y tells the direction, which makes a rewind come out negative.
            Vector3 lFrom = m_Bodies[aBody].transform.position;
            Engine.Run(aSeconds);
            Vector3 lTo = m_Bodies[aBody].transform.position;
            return Vector3.Angle(lFrom, lTo) * Mathf.Sign(Vector3.Cross(lFrom, lTo).y);
        }

        [Fact]
        public void TheTimeControllerSetsTheSpeedOfTheBodiesInTheOverviewOnly()
        {
            Scene();
            TimeControllerUi lUi = Engine.GetField<TimeControllerUi>(m_Time, "ui");
            float lNormal = Turn("Earth", 1f);
            // 360 degrees over 48 s is 7.5 degrees per second.
            Assert.InRange(lNormal, 7.3f, 7.7f); // a turn in 48 s

            lUi.OnFastForwardPressed();
            lUi.OnFastForwardPressed();
            Assert.Equal(4, m_Time.TimeDilatation);
            // Four times the normal turn in the same second.
            Assert.InRange(Turn("Earth", 1f) / lNormal, 3.9f, 4.1f);
            lUi.OnPausePressed();
            Assert.True(m_Time.IsPaused);
            // Paused, the body stays in place.
            Assert.Equal(0f, Turn("Earth", 1f), 3);
            lUi.OnRewindPressed();
            // Rewind after a pause runs backwards at normal speed, giving a ratio near -1.
            Assert.InRange(Turn("Earth", 1f) / lNormal, -1.1f, -0.9f);
            lUi.OnPlayPressed();
            lUi.OnFastForwardPressed();
            Engine.Step();
            Assert.Equal("2", Engine.GetField<Text>(lUi, "timeText").text); // steps shown

            GazeAndTrigger("Earth"); // at a planet the controller is off: normal speed, UI hidden
            Engine.Run(0.5f);
            Assert.Equal(1, m_Time.TimeDilatation);
            Assert.False(lUi.gameObject.activeSelf);
        }

        [Fact]
        public void TheOrbitPositionSolvesKeplersEquation()
        {
            // a = 1 gives a period of 365 days; day 91.25 is mean anomaly M = pi/2. With e = 0.5,
            // E - 0.5 sin E = pi/2 gives E = 2.02098 (Newton by hand), so the body is at
            // x = -b sin E = -0.77974 (b = sqrt(1 - e^2)), y = -a (cos E - e) = 0.93513.
            EllipticalBodyCalculator lCalculator = new EllipticalBodyCalculator(1f, 0.5f);
            Assert.Equal(365, lCalculator.OrbitalPeriod);
            // A whole period more than 91.25 days is added, and DaysElapsed still reads 91.25, so
            // elapsed days wrap at the orbital period.
            lCalculator.AddTime(365f + 91.25f);

            Assert.Equal(91.25f, lCalculator.DaysElapsed, 3);
            Assert.Equal(-0.77974f, lCalculator.CurrentPosition.x, 3);
            Assert.Equal(0.93513f, lCalculator.CurrentPosition.y, 3);
        }

        [Fact]
        public void TheMinigameButtonOnMarsLoadsTheGravityGameForMarsAndBackReturnsToMars()
        {
            Player.Scenes.Register();
            // Loading this scene runs the spawner and then Compose, so the fields of this test
            // object point at the loaded scene. The same happens again when the test navigates
            // back.
            Engine.RegisterScene("SolarSystem", () =>
            {
                Player.Scenes.Spawner();
                Compose();
            });
            Application.LoadLevel("SolarSystem");
            // Two steps are taken so the loaded scene gets past its first update before the plate
            // is pressed.
            Engine.Step();
            Engine.Step();
            Rigs.Press(m_Plate, ButtonType.Minigame); // no game at the sun
            Assert.Same(m_Overview, m_Viewer.CurrentViewpoint);
            GazeAndTrigger("Mars");
            Engine.Run(0.5f);

            Rigs.Press(m_Plate, ButtonType.Minigame);
            // Six seconds covers leaving the scene and loading the minigame level.
            Engine.Run(6f);

            Assert.Equal("MinigameGravity", Application.loadedLevelName);
            Assert.Equal(PlanetType.Mars, UnityEngine.Object.FindObjectOfType<GravityGame>().PlanetType);
            NavigationManager.Instance.GoBack();
            Engine.Run(6f);
            Assert.Equal("SolarSystem", Application.loadedLevelName);
            // Going back rebuilds the scene through Compose, yet the viewer returns to Mars rather
            // than to the overview.
            Assert.Same(m_Viewpoints["Mars"], m_Viewer.CurrentViewpoint);
        }

        /// <summary>
        /// Only bodies with a distance greater than 0 have an orbit object; for the sun, Find
        /// returns null and GetComponent throws.
        /// </summary>
        private static LineRenderer OrbitLine(string aBody)
        {
            return GameObject.Find(aBody + "Orbit").GetComponent<LineRenderer>();
        }
    }
}
