/*
 * Builds the whole sky dome scene in the constructor, which xUnit runs before each test, so every
 * test starts at the globe in a fresh scene. Prefabs for stars, segments, constellations, points
 * of interest and meteors are made with Engine.CreatePrefab and registered as resources under
 * Skydome/, and components get their references through Set, which takes alternating field names
 * and values. The root stays inactive until wiring is complete and
 * SerializationOptionsInjector.Apply has run. GoObserve moves from the globe to the observation
 * state, and Look aims the head through the viewer's parent.
 */
using System.Collections.Generic;
using BelmeZa;
using Fading;
using Plate;
using Skydome;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Dome = Skydome.Skydome;

namespace Tests
{
    /// <summary>The sky dome scene: the globe to pick a place, then its sky with Cassiopeia, Andromeda and meteors.</summary>
    public class SkydomeTests : EngineTest
    {
        /// <summary>
        /// Used for every ViewpointSocket the scene needs, for both the globe's viewpoint and the
        /// lookout's.
        /// </summary>
        private class Socket : ViewpointSocket
        {
        }

        private readonly SkydomeViewer m_Viewer;
        private readonly ViewpointRotator m_Globe;
        private readonly CelestialSphere m_Sky;
        private readonly ObservationViewpoint m_Observation;
        private readonly GenericInformationPanel m_Panel;

        /// <summary>
        /// Creates a prefab, lets aCompose add its components, registers it as "Skydome/" + aName
        /// and returns an RData naming the same folder, name and type, which the scene gets as its
        /// prefab reference.
        /// </summary>
        private static RData Prefab(string aName, System.Action<GameObject> aCompose)
        {
            GameObject lPrefab = Engine.CreatePrefab(aName);
            aCompose(lPrefab);
            Engine.RegisterResource("Skydome/" + aName, lPrefab);
            return new RData("Skydome", aName, typeof(GameObject));
        }

        /// <summary>
        /// aFields must hold pairs: a field name at each even index and its value after it.
        /// Returning aTarget lets calls nest, as in the point of interest's lookAt.
        /// </summary>
        private static T Set<T>(T aTarget, params object[] aFields) where T : class
        {
            for (int i = 0; i < aFields.Length; i += 2)
            {
                Engine.SetField(aTarget, (string)aFields[i], aFields[i + 1]);
            }
            return aTarget;
        }

        public SkydomeTests()
        {
            RData lStar = Prefab("Star", aStar => Set(aStar.AddComponent<StarItem>(), "lensFlare", aStar.AddComponent<LensFlare>(),
                "meshFilter", aStar.AddComponent<MeshFilter>()));
            RData lSegment = Prefab("Segment", aSegment => Set(aSegment.AddComponent<ConstellationSegment>(), "meshFilter", aSegment.AddComponent<MeshFilter>()));
            // The constellation prefab refers to the segment prefab's RData, so segments come from
            // that prefab.
            RData lConstellation = Prefab("Constellation", aItem => Set(aItem.AddComponent<ConstellationItem>(),
                "config", Resources.Load<ConstellationVisibilityConfiguration>("Skydome/ConstellationVisibility"),
                "starContainer", Rigs.Child(aItem, "Stars").transform, "segmentMeshFilter", Rigs.Add<MeshFilter>(aItem, "Lines"),
                "segmentContainer", Rigs.Child(aItem, "Segments").transform, "art", Rigs.Add<ConstellationArt>(aItem, "Art"), "segmentPrefab", lSegment));
            RData lPoi = Prefab("Poi", aPoi =>
            {
                Transform lButton = Rigs.Child(aPoi, "Button").transform;
                Set(aPoi.AddComponent<PointOfInterest>(), "icon", Rigs.Add<Image>(lButton.gameObject, "Icon"), "buttonContainer", lButton,
                    "lookAt", Set(aPoi.AddComponent<Lookat>(), "toRotate", lButton));
            });
            RData lMeteor = Prefab("Meteor", aMeteor =>
            {
                aMeteor.AddComponent<Meteor>();
                aMeteor.AddComponent<TrailRenderer>().time = 0.5f;
            });

            GameObject lRoot = new GameObject("Skydome");
            lRoot.SetActive(false);
            Dome lDome = lRoot.AddComponent<Dome>();
            LocationSelect lLocation = lRoot.AddComponent<LocationSelect>();
            Observation lObservationState = lRoot.AddComponent<Observation>();
            FadeTransition lFade = lRoot.AddComponent<FadeTransition>();
            PlaneFader lFader = Set(lRoot.AddComponent<PlaneFader>(), "fadeMaterial", new Material((Shader)null), "fadePlane", Rigs.Child(lRoot, "FadePlane"));
            Set(lFade, "fader", lFader);
            GameObject lEarth = Rigs.Child(lRoot, "Earth");
            EarthShader lEarthShader = Set(lEarth.AddComponent<EarthShader>(), "groundRenderer", Rigs.Add<MeshRenderer>(lEarth, "Ground"),
                "skyRenderer", Rigs.Add<MeshRenderer>(lEarth, "Atmosphere"), "earth", lEarth.transform, "viewer", lRoot.transform);
            Set(lRoot.AddComponent<ZoneHighlighter>(), "earthShader", lEarthShader);
            Set(lLocation, "earth", lEarthShader);
            m_Globe = Rigs.Add<ViewpointRotator>(lRoot, "Globe");
            LocationSelectViewpoint lGlobeView = Set(lRoot.AddComponent<LocationSelectViewpoint>(), "rotator", m_Globe,
                "socket", Rigs.Add<Socket>(lRoot, "GlobeSocket"));
            GameObject lLookout = Rigs.Child(lRoot, "Lookout");
            lLookout.transform.position = new Vector3(0f, 0f, 10f);
            m_Observation = Set(lLookout.AddComponent<ObservationViewpoint>(), "skydome", lDome, "ObservationState", lObservationState,
                "fadeTransition", lFade, "rotator", lLookout.AddComponent<ViewpointRotator>(), "socket", Rigs.Add<Socket>(lRoot, "Socket"));
            // The globe view leads on to the observation viewpoint, the one GoObserve's trigger
            // moves to.
            Set(lGlobeView, "observationViewpoint", m_Observation);

            GameObject lSkyObject = Rigs.Child(lRoot, "Sky");
            CrosshairTooltip lTooltip = Rigs.Add<CrosshairTooltip>(lRoot, "Tooltip");
            Set(lTooltip, "leftText", Rigs.Add<Text>(lTooltip.gameObject, "Left"), "rightText", Rigs.Add<Text>(lTooltip.gameObject, "Right"));
            m_Sky = Set(lSkyObject.AddComponent<CelestialSphere>(), "constellationPrefab", lConstellation, "constellationContainer", lSkyObject.transform,
                "constellationDataList", new List<ConstellationData> { Resources.Load<ConstellationData>("Skydome/Constellations/Cassiopeia") },
                "tooltip", lTooltip);
            GameObject lCatalog = Rigs.Child(lRoot, "Catalog");
            Set(lCatalog.AddComponent<StarCatalog>(), "starPrefab", lStar, "starMeshRenderer", lCatalog.AddComponent<MeshRenderer>(),
                "starMeshFilter", lCatalog.AddComponent<MeshFilter>());
            GameObject lTimeUi = Rigs.Child(lRoot, "TimeUi");
            lTimeUi.SetActive(false);
            TimeControllerSettings lSettings = ScriptableObject.CreateInstance<TimeControllerSettings>();
            lSettings.timeIncrements = 2;
            lSettings.maxSteps = 3;
            Set(lRoot.AddComponent<TimeController>(), "settings", lSettings, "ui", Set(lTimeUi.AddComponent<TimeControllerUi>(),
                "timeText", Rigs.Add<Text>(lTimeUi, "Time"), "playButton", Rigs.Child(lTimeUi, "Play"), "pausedButton", Rigs.Child(lTimeUi, "Pause")));
            GameObject lImage = Rigs.Child(lRoot, "Image");
            SkydomeImage lSkyImage = Set(lImage.AddComponent<SkydomeImage>(), "monoImageRenderer", Rigs.Add<MeshRenderer>(lImage, "Mono"),
                "leftImageRenderer", Rigs.Add<MeshRenderer>(lImage, "Left"), "rightImageRenderer", Rigs.Add<MeshRenderer>(lImage, "Right"));
            PoiAdapter lPois = Set(lRoot.AddComponent<PoiAdapter>(), "palettes", Resources.Load<PoiPalettes>("Skydome/PoiPalettes"), "poiPrefab", lPoi,
                "container", Rigs.Child(lRoot, "Pois").transform, "skydomeImage", lSkyImage, "tooltip", lTooltip);
            Skydome.PlateStateHandler lHandler = Set(lRoot.AddComponent<Skydome.PlateStateHandler>(), "timeControllerUi", lTimeUi.GetComponent<TimeControllerUi>(),
                "earth", lEarth.transform);
            // The observation gets one point of interest, the Andromeda data that the
            // point-of-interest test finds.
            Set(lObservationState, "ground", Rigs.Child(lRoot, "Ground"), "aurora", Rigs.Add<MeshRenderer>(lRoot, "Aurora"), "celestialSphere", m_Sky,
                "poi", new List<PointOfInterestData> { Resources.Load<InfoPanelPOIData>("Skydome/Poi/Andromeda") });

            // The callback wires the viewer rig: it adds the UI with a crosshair adapter on an
            // inactive object, adds an ExtraHeadRotation driving the rig's CardboardHead, and
            // starts the viewer at the globe view.
            m_Viewer = Rigs.Shell<SkydomeViewer>(out PlateAdapter lPlate, aRig =>
            {
                aRig.AddComponent<HeadRotationDelta>();
                GameObject lCrosshair = new GameObject("Crosshair");
                lCrosshair.SetActive(false);
                Set(aRig.AddComponent<SkydomeViewerUi>(), "crosshairAdapter", lCrosshair.AddComponent<Crosshair.CrosshairAdapter>(), "plateHandler", lHandler);
                ExtraHeadRotation lHeadTurn = new GameObject("HeadTurn").AddComponent<ExtraHeadRotation>();
                Set(aRig.GetComponent<SkydomeViewer>(), "extraHeadRotation", Set(lHeadTurn, "head", aRig.GetComponent<CardboardHead>()),
                    "currentViewpoint", lGlobeView);
            });
            // These references need the viewer's selector and plate, which exist only once the
            // shell is built.
            Selector lSelector = m_Viewer.GetComponent<Selector>();
            m_Panel = Rigs.Panel(Rigs.Child(lRoot, "Panel"), m_Viewer);
            Set(lHandler, "plate", lPlate);
            Set(lObservationState, "plate", lPlate, "selector", lSelector);
            Set(lLocation, "selector", lSelector);
            Set(m_Sky, "selector", lSelector);
            Set(lPois, "infoPanel", m_Panel);
            // Location select is both first in the list and the start state, so the scene opens on
            // the globe.
            Set(lDome, "states", new List<SkydomeSceneState> { lLocation, lObservationState }, "startState", lLocation, "celestialSphere", m_Sky,
                "skydomeViewer", m_Viewer);
            Assert.Equal(1, SerializationOptionsInjector.Apply(lRoot)); // the globe's help viewpoint is not composed
            lRoot.SetActive(true);
            Set(new GameObject("Meteors").AddComponent<ShootingStarManager>(), "meteorPrefab", lMeteor);
            Engine.Step();
        }

        /// <summary>Turns the head to look along a world direction, through the head-turn parent the scene set.</summary>
        private void Look(Vector3 aDirection)
        {
            // The direction is turned into the frame of the viewer's parent, since the head
            // rotation is relative to it, then converted to yaw atan2(x, z) and pitch asin(y).
            Vector3 lLocal = Quaternion.Inverse(m_Viewer.transform.parent.rotation) * aDirection.normalized;
            Cardboard.SDK.SetHeadRotation(Mathf.Atan2(lLocal.x, lLocal.z) * Mathf.Rad2Deg, Mathf.Asin(lLocal.y) * Mathf.Rad2Deg);
            Engine.Step();
        }

        /// <summary>Looks down 40° at the globe and commits: latitude 40 N, then the sky of that place.</summary>
        private void GoObserve()
        {
            // Two steps let the gaze settle on the globe before the trigger; 0.6 s then runs the
            // move to the observation viewpoint.
            Cardboard.SDK.SetHeadRotation(0f, -40f);
            Engine.Step();
            Engine.Step();
            Rigs.Trigger();
            Engine.Run(0.6f);
        }

        [Fact]
        public void TurningTheGlobeAndTriggeringSetsTheZoneAndShowsItsTurningSky()
        {
            GoObserve();

            Assert.Equal(40f, LocationManager.Instance.Latitude);
            Assert.Same(m_Observation, m_Viewer.CurrentViewpoint);
            Assert.True(m_Sky.gameObject.activeSelf);
            float lTime = Engine.GetField<float>(Object.FindObjectOfType<Observation>(), "currentTime");
            Assert.InRange(lTime, 0.1f, 0.4f); // half real time at normal speed
            // A sky tilted 50° (90 - 40) about x puts the pole 40° above the horizon, and time /
            // 240 degrees about y is 15° per 3600 s hour, so two hours later it has turned 30°.
            Quaternion lExpected = Quaternion.AngleAxis(50f, Vector3.right) * Quaternion.AngleAxis(lTime / 240f, Vector3.up);
            Assert.True(Quaternion.Angle(lExpected, m_Sky.transform.rotation) < 0.01f);
            Assert.Equal(40f, 90f - Vector3.Angle(m_Sky.transform.up, Vector3.up), 2); // the pole stands at the latitude

            Quaternion lNow = m_Sky.transform.rotation;
            m_Sky.UpdateRotation(lTime + 2 * Observation.ONE_HOUR);
            Assert.Equal(30f, Quaternion.Angle(lNow, m_Sky.transform.rotation), 1);
        }

        [Fact]
        public void AStarHoveredAndClickedCyclesItsConstellationFlaresSegmentsAndImage()
        {
            GoObserve();
            ConstellationItem lCassiopeia = Object.FindObjectOfType<ConstellationItem>();
            StarItem lNavi = StarCatalog.Instance.GetStarItem(Resources.Load<StarData>("Skydome/Stars/Navi"));
            GameObject lLines = Engine.GetField<MeshFilter>(lCassiopeia, "segmentMeshFilter").gameObject;
            GameObject lArt = Engine.GetField<ConstellationArt>(lCassiopeia, "art").gameObject;
            List<string> lSeen = new List<string>();
            System.Action lNote = () => lSeen.Add((lNavi.gameObject.activeSelf ? "F" : "-") + (lLines.activeSelf ? "S" : "-") + (lArt.activeSelf ? "I" : "-"));

            Assert.Equal(16, lLines.GetComponent<MeshFilter>().mesh.vertices.Length); // four lines of four corners, in one mesh
            lNote();
            Look(lNavi.Position);
            Engine.Step();
            lNote();
            Assert.Equal("Cassiopeia", Engine.GetField<Text>(Object.FindObjectOfType<CrosshairTooltip>(), "leftText").text);
            for (int i = 0; i < 3; i++)
            {
                Rigs.Trigger();
                lNote();
            }
            // Looking the opposite way ends the hover.
            Look(-lNavi.Position);
            Engine.Step();
            lNote();

            // Hovering shows the flare, the first two triggers add lines and then art, the third
            // goes back to the flare alone, and looking away clears everything.
            Assert.Equal(new[] { "---", "F--", "FS-", "FSI", "F--", "---" }, lSeen);
        }

        [Fact]
        public void APointOfInterestOpensItsPanelUntilTheNextTrigger()
        {
            GoObserve();
            m_Viewer.InteractionType = ViewerInteractionType.Information; // the plate's POI button
            Engine.Step();
            PointOfInterest lAndromeda = Object.FindObjectOfType<PointOfInterest>();
            Assert.Equal("Andromeda Galaxy", lAndromeda.name);
            Assert.Equal(700f, lAndromeda.Container.position.magnitude, 1);

            // Opening the panel switches the viewer to Viewing, and closing it with a trigger
            // restores Information.
            lAndromeda.OnButtonClicked();
            Engine.Run(0.6f);
            Assert.True(m_Panel.IsShown);
            Assert.Equal(ViewerInteractionType.Viewing, m_Viewer.InteractionType);

            Rigs.Trigger();
            Engine.Run(0.6f);
            Assert.False(m_Panel.IsShown);
            Assert.Equal(ViewerInteractionType.Information, m_Viewer.InteractionType);
        }

        [Fact]
        public void AMeteorFallsFromAStarAndIsRemoved()
        {
            GoObserve();
            Assert.Null(Object.FindObjectOfType<Meteor>());
            Engine.Run(0.5f); // about a second after the scene starts, at a random star
            Meteor lMeteor = Object.FindObjectOfType<Meteor>();
            // Sampled so that one step later a lower height shows the meteor falling.
            float lHeight = lMeteor.transform.position.y;
            Engine.Step();
            Assert.True(lMeteor.transform.position.y < lHeight);
            Engine.Run(0.5f); // its trail's time
            // A destroyed Unity object compares equal to null through ==, which a plain null check
            // would not see.
            Assert.True(lMeteor == null);
        }
    }
}
