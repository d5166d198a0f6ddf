/*
 * Viewpoint that puts the camera at a module's socket and handles selection input there. Input
 * reaches RedirectInput, which acts only in selection mode and takes the root of the module under
 * the gaze. Picking the module already being viewed toggles examination, and any other root module
 * starts a transition to that module's viewpoint. Moves to another module viewpoint use the shared
 * lerping module transition, and moves to any other viewpoint use a fade. While examination is on,
 * this viewpoint claims input as its own overrider, and UpdateSelectedViewpoint forwards the
 * viewer's rotation delta to the examination helper.
 */
using UnityEngine;

namespace MinigameAssembly
{
    /// <summary>
    /// Describes the position where the camera should go. Invisible component
    /// </summary>
    public class ModuleViewpoint : Viewpoint
    {
        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private ModuleTransition moduleTransition;

        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private FadeTransition fadeTransition;

        /// <summary>
        /// Read from the parent transform, so this component must sit under its module; Position
        /// and ResetPosition both go through it.
        /// </summary>
        private LazyComponent<Module> attachedModule;
        private readonly ExaminableViewpoint examination = new ExaminableViewpoint();

        // Viewpoint
        public override Vector3 Position
        {
            get { return AttachedModule.Socket.transform.position; }
        }

        public override Module AttachedModule
        {
            get { return attachedModule.Component(transform.parent); }
        }

        public override bool AllowInput
        {
            get { return true; }
        }

        public override bool IsTransitionViewpoint
        {
            get { return false; }
        }

        public override bool IsExamining
        {
            get { return examination.IsEnabled(); }
        }

        public override Optional<InputOverrider> RedirectInput(InteractionInfo interactionInfo)
        {
            var assemblyViewer = interactionInfo.Viewer.GetComponent<AssemblyViewer>();
            // This is null when the best interactable this frame is not a Module.
            var module = interactionInfo.ThisFrameBest.Value as Module;

            DoSelection(assemblyViewer, module);

            return GetOverridingInteractable();
        }

        private void DoSelection(AssemblyViewer assemblyViewer, Module module)
        {
            if (assemblyViewer.InteractionType == ViewerInteractionType.Selection)
            {
                // Selection always works on the root of the hit module, so a click on a child part
                // targets its root module.
                var otherModule = module.Root;
                if (ShouldToggleExamination(assemblyViewer, otherModule))
                {
                    examination.Toggle();
                }
                else
                {
                    TransitionToSelectable(assemblyViewer, otherModule);
                }
            }
        }

        /// <summary>
        /// You shouldn't be able to focus on the selected module. Instead you can examine it
        /// </summary>
        private bool ShouldToggleExamination(AssemblyViewer assemblyViewer, Module module)
        {
            // Both checks are needed: the hit must be this viewpoint's module, and the viewer must
            // already be at it. Otherwise the click is treated as a request to move there.
            return module == AttachedModule && assemblyViewer.AttachedModule == module;
        }

        private void TransitionToSelectable(AssemblyViewer assemblyViewer, Module otherModule)
        {
            var otherViewpoint = Viewpoint.GetModuleViewpoint(otherModule);
            TransitionToViewpoint(assemblyViewer, otherViewpoint);
        }

        public override void TransitionToViewpoint(AssemblyViewer assemblyViewer, Viewpoint otherViewpoint)
        {
            // Module-to-module moves lerp through moduleTransition; a move to any other viewpoint
            // type fades instead.
            if (otherViewpoint is ModuleViewpoint)
            {
                moduleTransition.Setup(assemblyViewer, this, otherViewpoint);
            }
            else
            {
                fadeTransition.Setup(assemblyViewer, this, otherViewpoint);
            }
        }

        public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            // Examination is switched off when input is overridden, and the result below is
            // computed after that change.
            if (examination.IsEnabled())
            {
                examination.SetState(false);
            }

            return GetOverridingInteractable();
        }

        private Optional<InputOverrider> GetOverridingInteractable()
        {
            if (examination.IsEnabled())
            {
                return new Optional<InputOverrider>(this);
            }
            else
            {
                return new Optional<InputOverrider>();
            }
        }

        public override void OnActivate(AssemblyViewer assemblyViewer, ViewpointTransition transition)
        {
            // Selecting the module and starting the idle timer here pairs with StopIdleTimer in
            // OnDeactivate.
            AttachedModule.Select();
            assemblyViewer.StartIdleTimer();
        }

        public override void OnDeactivate(AssemblyViewer assemblyViewer)
        {
            assemblyViewer.StopIdleTimer();
        }

        public override void ResetPosition(AssemblyViewer assemblyViewer)
        {
            AttachedModule.Rotator.AlignWithViewer(assemblyViewer.transform);
        }

        public override void UpdateSelectedViewpoint(AssemblyViewer assemblyViewer)
        {
            // Runs while this viewpoint is the selected one, passing the viewer's rotation change
            // on to the examination helper.
            examination.RotateRotator(assemblyViewer, this, assemblyViewer.RotationDelta);
        }
    }
}
