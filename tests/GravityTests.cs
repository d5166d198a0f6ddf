/*
 * Plays the gravity minigame end to end on Mars. Scene builds the whole minigame hierarchy
 * inactive, wires private fields through Set, then activates it. Aim turns the headset and waits
 * for the cannon to follow, and Shoot fires one ball and waits for it to land. Round fires misses
 * first and then hits each target, checking the counters, the state and the remaining text. A
 * reset between two rounds shows that the current shot count restarts while the lowest completed
 * count is kept. A second test checks TrajectoryCalculator against the closed-form range and apex
 * of a projectile.
 */
using System.Collections.Generic;
using System.Linq;
using Plate;
using SolarSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    using MinigameGravity; // its Minigame, MinigameConfig and Target over the moon landing's

    public class GravityTests : EngineTest
    {
        /// <summary>
        /// The pitch of every shot. Scene places the target spots on the arc of a shot at this
        /// pitch, so a shot aimed at a spot's yaw lands on it.
        /// </summary>
        private const float PITCH = 45f;
        /// <summary>
        /// Kept current by the handler Scene subscribes to Minigame.StateChanged.
        /// </summary>
        private MinigameGravityState m_State;
        private Launcher m_Launcher;
        private LowestShotCount m_Shots;
        private PlateAdapter m_Plate;
        private Transform m_Spawn;
        private Text m_Title;
        private Text m_Remaining;

        /// <summary>
        /// Takes name and value pairs from aFields two at a time, so the array must alternate names
        /// and values and have an even length; an odd length makes aFields[i + 1] throw. It returns
        /// the target so calls can nest inside other Set calls.
        /// </summary>
        private static T Set<T>(T aTarget, params object[] aFields) where T : class
        {
            for (int i = 0; i < aFields.Length; i += 2)
            {
                Engine.SetField(aTarget, (string)aFields[i], aFields[i + 1]);
            }
            return aTarget;
        }

        /// <summary>The gravity scene launched from Mars: viewer, ground, a cannon at (0, 1, 0) whose ramp
        /// sits on a body turned to stand its Z axis up, and two target spots 40 m out at 15 degrees either
        /// side, on the Mars arc of a 45 degree shot.</summary>
        private void Scene()
        {
            // The planet type is given here, before the minigame starts. The test later expects
            // Mars gravity and the Mars title.
            Set(new GameObject("Launched").AddComponent<GravityGame>(), "planetType", PlanetType.Mars);
            MinigameGravityViewer lViewer = Rigs.Shell<MinigameGravityViewer>(out m_Plate);
            CardboardHead lHead = lViewer.GetComponent<CardboardHead>();
            GameObject lRoot = new GameObject("Minigame");
            // The root stays inactive until every field is set and the options are injected, so no
            // component awakens with an unset reference.
            lRoot.SetActive(false);
            GenericInformationPanel lPanel = Rigs.Panel(Rigs.Child(lRoot, "Panel"), lViewer);
            GameObject lGround = Rigs.Child(lRoot, "Ground");
            lGround.tag = "Ground";
            lGround.transform.position = new Vector3(0f, -0.5f, 0f);
            lGround.AddComponent<BoxCollider>().size = new Vector3(400f, 1f, 400f);
            lGround.AddComponent<MeshRenderer>();
            Topographies lTopographies = Set(ScriptableObject.CreateInstance<Topographies>(), "items",
                new List<Topographies.TopographyItem> { new Topographies.TopographyItem { PlanetType = PlanetType.Mars, Material = new Material((Shader)null) } });
            MinigameConfigScriptable lConfig = ScriptableObject.CreateInstance<MinigameConfigScriptable>();
            // Two targets in total, both up at once, which matches the two targets and the
            // remaining text "2" that Round expects.
            lConfig.TargetConfig = new MinigameConfigScriptable.TargetConfigClass { TotalTargetsToHit = 2, NumberOfConcurrentTargets = 2, TargetSweepDistance = 5f };
            // perPlanetConfigs loads one PerPlanetConfiguration for each PlanetType value, in enum
            // order, from Resources under "MinigameGravity/" plus the value's name.
            Set(lRoot.AddComponent<MinigameConfig>(), "ground", Set(lRoot.AddComponent<TopographyGround>(), "objectToChange", lGround, "topographies", lTopographies),
                "minigameConfigScriptable", lConfig, "perPlanetConfigs", System.Enum.GetValues(typeof(PlanetType)).Cast<PlanetType>()
                    .Select(p => Resources.Load<PerPlanetConfiguration>("MinigameGravity/" + p)).ToList());

            Transform lBase = Rigs.Child(lRoot, "Cannon").transform;
            LauncherBody lBody = Rigs.Add<LauncherBody>(lBase.gameObject, "Body");
            Transform lMount = Rigs.Child(lBody.gameObject, "Mount").transform;
            LauncherRamp lRamp = Rigs.Add<LauncherRamp>(lMount.gameObject, "Ramp");
            m_Spawn = Rigs.Child(lRamp.gameObject, "Spawn").transform;
            m_Spawn.localPosition = Vector3.forward;
            Transform lRelease = Rigs.Child(lRamp.gameObject, "Release").transform;
            lRelease.localPosition = Vector3.forward * 2f;
            // The mount's +90 degree pitch undoes the base's −90 degree pitch, which stands the
            // base's Z axis up. With the body and ramp unturned, the ramp then faces world
            // forward.
            lMount.localRotation = Quaternion.Euler(90f, 0f, 0f);
            // The cannon base sits 1 m up, so the spawn point 1 m along the ramp starts at (0, 1,
            // 1) and the release point at (0, 1, 2).
            lBase.position = Vector3.up;
            lBase.rotation = Quaternion.Euler(-90f, 0f, 0f);
            ExtraHeadRotation lExtra = Set(Rigs.Add<ExtraHeadRotation>(lRoot, "Extra"), "head", lHead);
            Set(lBody, "head", lHead, "extraHeadRotation", lExtra, "infoPanel", lPanel, "angleLimit", 30f);
            Set(lRamp, "head", lHead, "infoPanel", lPanel, "spawnTransform", m_Spawn, "releaseTransform", lRelease);

            GameObject lBall = Engine.CreatePrefab("Ball");
            lBall.tag = "SoccerBall";
            lBall.AddComponent<SphereCollider>();
            Set(lBall.AddComponent<SoccerBall>(), "spawnState", lBall.AddComponent<SoccerBallSpawn>(), "launchState", lBall.AddComponent<SoccerBallLaunch>(),
                "releasedState", lBall.AddComponent<SoccerBallReleased>(), "groundHitLifespan", 0.5f);
            GameObject lTarget = Engine.CreatePrefab("Target");
            lTarget.tag = "Target";
            lTarget.AddComponent<Rigidbody>().isKinematic = true;
            lTarget.AddComponent<BoxCollider>().size = Vector3.one * 3f;
            Set(lTarget.AddComponent<Target>(), "targetRenderer", lTarget.AddComponent<MeshRenderer>(), "overlapRadius", 2f);
            // At 45 degrees the ball leaves at height 1 + sin 45 ≈ 1.707, about 0.707 m out from
            // the base. That leaves lX ≈ 39.293 m of horizontal flight to a target 40 m away.
            float lX = 40f - Mathf.Cos(PITCH * Mathf.Deg2Rad), lY = 1f + Mathf.Sin(PITCH * Mathf.Deg2Rad); // the ball leaves 1 m out along the ramp
            // With cos² 45 = 0.5, the term 2 v² cos² 45 reduces to v², with v = 14.9 and g = 3.71.
            // For lX ≈ 39.293 the height is 41.0 − 3.71 × 1543.9 / 222.01 ≈ 41.0 − 25.8 ≈ 15.2 m.
            Vector3 lLocation = new Vector3(0f, lY + lX - 3.71f * lX * lX / (14.9f * 14.9f), 40f); // y0 + x tan45 - g x^2 / (2 v^2 cos^2 45)
            List<TargetSpawnLocation> lLocations = new List<TargetSpawnLocation>();
            // Turning the spot about Y keeps its height and its 40 m horizontal distance, so both
            // spots lie on the same arc, one each side of straight ahead.
            foreach (float lYaw in new[] { -15f, 15f })
            {
                lLocations.Add(Rigs.Add<TargetSpawnLocation>(lRoot, "Spot"));
                lLocations.Last().transform.position = Quaternion.Euler(0f, lYaw, 0f) * lLocation;
            }

            // The minigame starts in WaitForFire, which Round asserts first.
            Set(lRoot.AddComponent<Minigame>(), "startGravityState", MinigameGravityState.WaitForFire).StateChanged += s => m_State = s;
            Set(lRoot.AddComponent<TargetSpawner>(), "targetPrefab", lTarget.GetComponent<Target>());
            Set(lRoot.AddComponent<TargetSpawnerLocationPicker>(), "spawnLocations", lLocations);
            Set(lRoot.AddComponent<LauncherFreeLookState>(), "interaction", lViewer.GetComponent<ViewerInteraction>(), "infoPanel", lPanel);
            Set(lRoot.AddComponent<LauncherFireState>(), "spawnTransform", m_Spawn, "releaseTransform", lRelease);
            lRoot.AddComponent<LauncherWaitEndFireState>();
            m_Title = Rigs.Add<Text>(lRoot, "GravityTitle");
            // The launcher drives the body and ramp as its pieces and starts in a reload state
            // that spawns the ball prefab at the spawn point.
            m_Launcher = Set(lRoot.AddComponent<Launcher>(), "head", lHead, "viewerInteraction", lViewer.GetComponent<ViewerInteraction>(),
                "pieces", new List<LauncherPiece> { lBody, lRamp }, "gravityPanelTitle", m_Title, "gravityPanelContent", Rigs.Add<Text>(lRoot, "GravityContent"),
                "startState", Set(lRoot.AddComponent<LauncherReloadState>(), "spawnTransform", m_Spawn, "soccerBallPrefab", lBall.GetComponent<SoccerBall>()));
            m_Shots = lRoot.AddComponent<LowestShotCount>();
            lRoot.AddComponent<HighestHitCount>();
            Set(lRoot.AddComponent<MinigameGravity.PlateStateHandler>(), "adapter", m_Plate);
            m_Remaining = Rigs.Add<Text>(lRoot, "Remaining");
            Set(lRoot.AddComponent<RemainingTargetsLeftUi>(), "RemainingTargetCountText", m_Remaining);
            // The template holds one enabled Reset button, so the test's press of button index 0
            // is a reset.
            m_Plate.Template = Set(ScriptableObject.CreateInstance<Template>(), "buttonMap",
                new List<Template.ButtonItem> { new Template.ButtonItem { Enabled = true, Type = ButtonType.Reset } });
            Assert.Equal(0, SerializationOptionsInjector.Apply(lRoot));
            lRoot.SetActive(true);
            // One step lets the activated components start before any test assertion.
            Engine.Step();
        }

        /// <summary>Turns the head aYaw right and aPitch up, and lets the cannon follow.</summary>
        private static void Aim(float aYaw, float aPitch)
        {
            Cardboard.SDK.SetHeadRotation(aYaw, aPitch);
            // Three seconds of engine time lets the cannon finish turning toward the head before
            // anything is checked or fired.
            Engine.Run(3f);
        }

        /// <summary>Aims 45 degrees up at aYaw, pulls the trigger and watches the ball fly, land and go.</summary>
        private void Shoot(float aYaw)
        {
            Aim(aYaw, PITCH);
            // A trigger press plus one step must raise the current count by exactly one. The
            // following 7 s covers flight, the ground hit with its 0.5 s lifespan, and loading the
            // next ball.
            int lShots = m_Shots.CurrentCount;
            Cardboard.SDK.PressTrigger();
            Engine.Step();
            Assert.Equal(lShots + 1, m_Shots.CurrentCount);
            Engine.Run(7f);
        }

        private static Target[] Targets()
        {
            // Finds only targets still in the scene, so a hit target must be gone for Round's
            // count to drop.
            return Object.FindObjectsOfType<Target>();
        }

        /// <summary>One round: aMisses shots into the ground between the targets, then one shot at each target.</summary>
        private void Round(int aMisses)
        {
            Assert.Equal(MinigameGravityState.WaitForFire, m_State);
            Assert.True(m_Launcher.IsLauncherUseable);
            Assert.Equal(2, Targets().Length);
            Assert.Equal("2", m_Remaining.text);
            // Each miss aims at yaw 0, between the spots at ±15 degrees, so the ball hits the
            // ground and both targets remain.
            for (int i = 0; i < aMisses; i++)
            {
                Shoot(0f);
                Assert.Single(Object.FindObjectsOfType<SoccerBall>()); // only the next ball, loaded on the cannon
                Assert.Equal(2, Targets().Length);
            }
            for (int lLeft = 1; lLeft >= 0; lLeft--)
            {
                // The yaw to aim at is atan2(x, z) of the first remaining target; a spot 15
                // degrees right gives 15. lLeft counts 1 then 0, the targets expected after each
                // hit.
                Vector3 lAt = Targets()[0].transform.position;
                Shoot(Mathf.Atan2(lAt.x, lAt.z) * Mathf.Rad2Deg);
                Assert.Equal(lLeft, Targets().Length);
                Assert.Equal(lLeft.ToString(), m_Remaining.text);
            }
            // Once the last target falls, the minigame moves to Observation and the launcher can
            // no longer be used.
            Assert.Equal(MinigameGravityState.Observation, m_State);
            Assert.False(m_Launcher.IsLauncherUseable);
        }

        [Fact]
        public void OnMarsTheCannonAimedByTheHeadHitsTheTargetsUnderMarsGravityAndKeepsTheLowestShotCount()
        {
            Scene();
            Assert.Equal(new Vector3(0f, -3.71f, 0f), Physics.gravity);
            Assert.Equal("Gravity on Mars", m_Title.text);
            Assert.Null(m_Shots.LowestCount);

            Aim(50f, -10f); // beyond the body's 30 degrees, and down where the ramp stops level
            // The spawn's forward lying within 0.1 degree of the level 30 degree heading shows
            // both limits at once: the yaw is clamped and the ramp has no downward tilt.
            Assert.True(Vector3.Angle(Quaternion.Euler(0f, 30f, 0f) * Vector3.forward, m_Spawn.forward) < 0.1f);
            Round(0);
            // Two shots and two hits make this round's count, 2, the lowest so far.
            Assert.Equal(2, m_Shots.LowestCount);

            // After the reset the current count restarts at 0. The next round takes one miss and
            // two hits, 3 shots, and because 3 is above 2 the lowest count stays 2.
            m_Plate.OnButtonPressed(0); // Reset
            Engine.Step();
            Assert.Equal(0, m_Shots.CurrentCount);
            Round(1);
            Assert.Equal(3, m_Shots.CurrentCount);
            Assert.Equal(2, m_Shots.LowestCount);
        }

        [Fact]
        public void TheTrajectoryFollowsTheRangeAndHeightFormulasAlongMinusZ()
        {
            // 45 degrees at 10 m/s under 10 m/s^2: range v^2/g = 10, apex at x = 5 of height 5 - 10*25/(2*100*0.5) = 2.5.
            TrajectoryCalculator lArc = new TrajectoryCalculator(45f, 10f, 0f, 10f);
            // The arc runs along −Z, so the full range of 10 appears as z = −10, where the height
            // is back to 0.
            Assert.Equal(-10f, lArc.Position.z, 3);
            Assert.Equal(0f, lArc.Height, 3);
            Assert.Equal(44.71f, lArc.TargetPitch, 1); // descending: slope from x = 9.9, height 0.099
            // Recalculate(0.5) puts the position halfway along the range, at the apex of height
            // 2.5 and z = −5.
            lArc.Recalculate(0.5f);
            Assert.Equal(2.5f, lArc.Position.y, 3);
            Assert.Equal(-5f, lArc.Position.z, 3);
        }
    }
}
