/*
 * Drives a module made of ExteriorModulePart pieces as one unit. The display modes switch physics
 * and rendering on every part, and ResetTransform returns the module and its parts to their
 * starting pose. Collisions from any part are relayed through OnCollision with this module
 * attached. Start records the starting pose and hooks the part collisions, and each Update hands
 * the module to ExteriorModuleAnimations. As an ArrowTarget it always asks for an arrow, anchored
 * on arrowFollowTarget.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;


namespace MinigameAlignment
{
    public class ExteriorModule : UnityBehaviour, ArrowTarget
    {

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ExteriorModuleAnimations animations;

        [SerializeField, SerializationOptions(FindAll = true, RequireNotNull = true)]
        private List<ExteriorModulePart> parts;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        private GameObject arrowFollowTarget;

        private Vector3 startPosition;

        private Quaternion startRotation;

        public event Action<Collision, ExteriorModule> OnCollision;

        bool ArrowTarget.ShowArrow { get { return true;} }
        
        bool ArrowTarget.CullWithDot(float dot)
        {
            // True only when dot is strictly above 0.9.
            return dot > 0.9;
        }

        GameObject ArrowTarget.ArrowFollowObject { get { return arrowFollowTarget; } }
        
        public List<ExteriorModulePart> Parts
        {
            get { return parts; }
        }

        /// <summary>
        /// Each mode sets all three of isKinematic, useGravity and renderer visibility, so the
        /// result never depends on the previous mode. ShowFrozen and Hide are kinematic without
        /// gravity, Animate is non-kinematic without gravity, and Live is non-kinematic with
        /// gravity. Only Hide turns the renderers off.
        /// </summary>
        public void ShowFrozen()
        {
            ForeachRigidbody(x => x.isKinematic = true);
            ForeachRigidbody(x => x.useGravity = false);
            ForeachRenderers(x => x.enabled = true);
        }

        public void Animate()
        {
            ForeachRigidbody(x => x.isKinematic = false);
            ForeachRigidbody(x => x.useGravity = false);
            ForeachRenderers(x => x.enabled = true);
        }

        public void Live()
        {
            ForeachRigidbody(x => x.isKinematic = false);
            ForeachRigidbody(x => x.useGravity = true);
            ForeachRenderers(x => x.enabled = true);
        }

        public void Hide()
        {
            ForeachRigidbody(x => x.isKinematic = true);
            ForeachRigidbody(x => x.useGravity = false);
            ForeachRenderers(x => x.enabled = false);
        }

        public void TransferMovementToVelocity()
        {       
            for (int i = 0; i < parts.Count; i++)
                parts[i].TransferMovementToVelocity();
        }

        protected void ForeachRenderers(Action<MeshRenderer> action)
        {
            for (int i = 0; i < parts.Count; i++)
                parts[i].ForeachRenderers(action);
        }     
        
        protected void ForeachRigidbody(Action<Rigidbody> action)
        {
            for (int i = 0; i < parts.Count; i++)
                parts[i].ForeachRigidbody(action);
        }

        /// <summary>
        /// Uses the pose captured in Start; if called before Start runs, it applies the fields'
        /// default values.
        /// </summary>
        public void ResetTransform()
        {
            transform.position = startPosition;
            transform.rotation = startRotation;

            for (int i = 0; i < parts.Count; i++)
                parts[i].ResetTransform();
        }

        public void ResetForceToBreak()
        {
            for (int i = 0; i < parts.Count; i++)
                parts[i].CanBreak(true);
        }

        public void ImpossibleToBreak()
        {
            for (int i = 0; i < parts.Count; i++)
                parts[i].CanBreak(false);
        }

        private void RegisterCollisionEvents()
        {
            for (int i = 0; i < parts.Count; i++)
                parts[i].OnCollision += OnPartCollision;
        }

        /// <summary>
        /// Adds this module as the second argument, so a listener subscribed to several modules can
        /// tell which one was hit.
        /// </summary>
        private void OnPartCollision(Collision collision)
        {
            FunctionUtil.SafeInvoke(OnCollision, collision, this);
        }

        private void Update()
        {
            animations.UpdateAnimations(this);
        }

        private void Start()
        {
            startPosition = transform.position;
            startRotation = transform.rotation;
            
            RegisterCollisionEvents();
        }
    }
}
