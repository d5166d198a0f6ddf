/*
 * Drives gaze selection with a head-mounted viewer built by hand. A selector on the head picks a
 * selectable in view, hover and trigger events are reported to it, and a selectable may pass the
 * next trigger on to an overrider. Probe records every call it receives, in order. Viewer builds
 * the head inactive and activates it only after serialization options are applied. Place puts
 * targets on a 700 m circle so a yaw angle maps straight to a gaze direction. Tests choose one of
 * three selection algorithms through flags on the selector's settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class GazeTests : EngineTest
    {
        /// <summary>A selectable that notes what the viewer sends it; OnInput hands out Claim.</summary>
        private class Probe : MonoBehaviour, Selectable, InputOverrider
        {
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Set only on the front probe, so a trigger on Front hands the following input to this
            /// overrider.
            /// </summary>
            public InputOverrider Claim;

            public bool IsSelectable
            {
                get { return true; }
            }

            public Vector3 Position
            {
                get { return transform.position; }
            }

            public bool AllowCardboardInput
            {
                get { return true; }
            }

            public Optional<InputOverrider> OnInput(InteractionInfo aInfo)
            {
                Calls.Add("input " + aInfo.InputType);
                return new Optional<InputOverrider>(Claim);
            }

            public Optional<InputOverrider> OnInputOverride(InteractionInfo aInfo)
            {
                Calls.Add("override " + aInfo.InputType);
                return Optional.Empty<InputOverrider>();
            }

            public void OnHover(InteractionInfo aInfo)
            {
                Calls.Add("hover");
            }

            public void OnHoverLost(InteractionInfo aInfo)
            {
                Calls.Add("lost");
            }
        }

        /// <summary>
        /// Assigned by Viewer; it stays null until Viewer runs.
        /// </summary>
        private Selector m_Selector;

        /// <summary>A head at the origin carrying the gaze (event system, interaction, selector).</summary>
        private void Viewer()
        {
            GameObject lHead = new GameObject("Head");
            // The head stays inactive while components are added and set up, so their activation
            // sees the camera tag, the collider flags and the injected options already in place.
            lHead.SetActive(false);
            lHead.tag = "MainCamera";
            lHead.AddComponent<Camera>();
            lHead.AddComponent<CardboardHead>();
            GameObject lGaze = new GameObject("Gaze");
            lGaze.transform.parent = lHead.transform;
            lGaze.AddComponent<EventSystem>();
            lGaze.AddComponent<ViewerInteraction>();
            m_Selector = lGaze.AddComponent<Selector>();
            // GetComponent right after adding Selector must find a collider and a rigidbody, so
            // they come with the Selector. They are made a kinematic trigger without gravity so
            // the gaze object only senses overlaps and never falls.
            m_Selector.GetComponent<BoxCollider>().isTrigger = true;
            m_Selector.GetComponent<Rigidbody>().isKinematic = true;
            m_Selector.GetComponent<Rigidbody>().useGravity = false;
            Assert.Equal(0, SerializationOptionsInjector.Apply(lHead));
            lHead.SetActive(true);
        }

        /// <summary>A selectable 700 m away, aYaw degrees right of straight ahead, with a 50 m box.</summary>
        private static T Place<T>(string aName, float aYaw) where T : Component
        {
            GameObject lObject = new GameObject(aName);
            // Forward is rotated by aYaw about Y, then scaled. For a yaw of 30 this gives (700 sin
            // 30, 0, 700 cos 30) = (350, 0, 606.2).
            lObject.transform.position = Quaternion.Euler(0f, aYaw, 0f) * Vector3.forward * 700f;
            lObject.AddComponent<BoxCollider>().size = Vector3.one * 50f;
            return lObject.AddComponent<T>();
        }

        [Fact]
        public void GazeHoversTheSelectableAndTheTriggerGoesToItOrToItsOverrider()
        {
            Probe lFront = Place<Probe>("Front", 0f);
            Probe lRight = Place<Probe>("Right", 30f);
            Probe lOverrider = new GameObject("Overrider").AddComponent<Probe>();
            lFront.Claim = lOverrider;
            Viewer();
            // Only the collider algorithm is switched on for this test.
            m_Selector.ColliderSettings.UseThisAlgorithm = true;

            Rigs.Look(0f);
            Rigs.Trigger();
            Rigs.Look(30f);
            Rigs.Trigger();
            Rigs.Trigger();
            Rigs.Look(90f);
            Engine.Step();

            // Front takes the first trigger and hands out the overrider. The next trigger, at 30
            // degrees, reaches the overrider as an Overriding input instead of reaching Right. The
            // overrider returns nothing, so the third trigger reaches Right as Normal. Looking
            // away to 90 degrees leaves each probe with a final lost call.
            Assert.Equal(new[] { "hover", "hover", "input Normal", "lost" }, lFront.Calls);
            Assert.Equal(new[] { "hover", "hover", "hover", "input Normal", "lost" }, lRight.Calls);
            Assert.Equal(new[] { "override Overriding" }, lOverrider.Calls);
            Assert.False(Cardboard.SDK.Triggered);
        }

        /// <summary>
        /// At 29 degrees the gaze at 700 m passes about 700 sin 1 ≈ 12 m from Right, inside its 25
        /// m half box, so every algorithm picks Right. At 10 degrees it passes about 122 m from
        /// Front, so the collider ray hits nothing, while cone and kd still pick the nearer Front.
        /// At −60 degrees nothing is near.
        /// </summary>
        [Theory]
        [InlineData("collider", "Right", null)]
        [InlineData("cone", "Right", "Front")]
        [InlineData("kd", "Right", "Front")]
        public void EachAlgorithmPicksTheSelectableNearestTheGaze(string aAlgorithm, string aAt29, string aAt10)
        {
            Place<SelectableObject>("Front", 0f);
            Place<SelectableObject>("Right", 30f);
            Viewer();
            m_Selector.ColliderSettings.UseThisAlgorithm = aAlgorithm == "collider";
            m_Selector.ConeSettings.UseThisAlgorithm = aAlgorithm == "cone";
            m_Selector.KdSettings.UseThisAlgorithm = aAlgorithm == "kd";
            m_Selector.KdSettings.ExtraRotation = Quaternion.identity;

            Rigs.Look(29f);
            // The ?.name yields null when Value is null or not a Component, which is what the
            // collider row expects at 10 degrees.
            Assert.Equal(aAt29, (m_Selector.SelectBest().Value as Component)?.name);
            Rigs.Look(10f);
            Assert.Equal(aAt10, (m_Selector.SelectBest().Value as Component)?.name);
            Rigs.Look(-60f);
            Assert.False(m_Selector.SelectBest().HasValue);
        }
    }
}
