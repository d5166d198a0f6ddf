/*
 * Runs one constellation in the sky. It spawns the constellation's stars through the shared
 * StarCatalog, merges its line segments into one mesh, sets up its artwork, and shows or hides
 * art, lines and star highlights according to input. Star clicks and hovers feed a
 * ConstellationInputState, whose change events refresh visibility through ConstellationVisibility,
 * play sounds, and re-raise Hovered and HoverLost for CelestialSphere. The call order is
 * Initialize, then InitializeSegments, InitializeArt and InitializeVisibility once every
 * constellation's stars exist. OnDestroy releases the meshes and materials this item created.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Skydome
{
    public class ConstellationItem : UnityBehaviour
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private ConstellationVisibilityConfiguration config;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Transform starContainer;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private MeshFilter segmentMeshFilter;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform segmentContainer;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private ConstellationArt art;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private RData segmentPrefab;

        private ConstellationVisibility visibility;

        private ConstellationData data;

        private List<ConstellationSegment> segments = new List<ConstellationSegment>();

        private ConstellationInputState inputState;

        public event Action<ConstellationEventArguments> Hovered;

        public event Action<ConstellationEventArguments> HoverLost;

        public void Initialize(ConstellationData constellationData)
        {
            this.data = constellationData;
            base.name = this.data.Name.LocalizedString;
            // A new empty mesh owned by this item receives the merged segments; OnDestroy clears
            // and destroys it.
            this.segmentMeshFilter.mesh = new Mesh();

            for (int i = 0; i < this.data.Stars.Count; i++)
            {
                // Only stars not yet in the catalog are spawned and subscribed to, so a star
                // shared with an earlier constellation feeds only that earlier item's input state.
                if (!MonoSingleton<StarCatalog>.Instance.DoesStarExist(this.data.Stars[i]))
                {
                    StarItem starItem = MonoSingleton<StarCatalog>.Instance.SpawnStar(this.data.Stars[i], this.starContainer);
                    starItem.Inputted += this.OnStarInputted;
                    starItem.Hovered += this.OnStarHovered;
                    starItem.HoverLost += this.OnStarHoverLost;
                }
            }
            MonoSingleton<StarCatalog>.Instance.CombineMeshes();
        }

        public void InitializeSegments()
        {
            for (int i = 0; i < this.data.Segments.Count; i++)
            {
                // Each segment is created at the origin with identity rotation and then parented,
                // and it builds its quad from the two stars' world positions.
                GameObject gameObject = (GameObject)Object.Instantiate(this.segmentPrefab.target, Vector3.zero, Quaternion.identity);
                gameObject.transform.parent = this.segmentContainer;
                ConstellationSegment component = gameObject.GetComponent<ConstellationSegment>();
                this.segments.Add(component);
                StarItem starItem = MonoSingleton<StarCatalog>.Instance.GetStarItem(this.data.Segments[i].FirstStar);
                StarItem starItem2 = MonoSingleton<StarCatalog>.Instance.GetStarItem(this.data.Segments[i].SecondStar);
                component.Initialize(starItem, starItem2);
            }
            // Merging all segment meshes into segmentMeshFilter and then hiding the container
            // leaves a single mesh to toggle, and that mesh starts hidden.
            this.CombineMeshes();
            this.segmentContainer.gameObject.SetActive(false);
            this.ShowSegments(false);
        }

        private void CombineMeshes()
        {
            // GetComponentsInChildren returns only active children by default, which is why this
            // runs before the container is deactivated; each child is switched off after being
            // read.
            MeshFilter[] componentsInChildren = this.segmentContainer.GetComponentsInChildren<MeshFilter>();
            CombineInstance[] array = new CombineInstance[componentsInChildren.Length];
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                array[i].mesh = componentsInChildren[i].sharedMesh;
                // Each segment's local-to-world matrix bakes its placement into the merged
                // vertices.
                array[i].transform = componentsInChildren[i].transform.localToWorldMatrix;
                componentsInChildren[i].gameObject.SetActive(false);
            }
            this.segmentMeshFilter.mesh.CombineMeshes(array);
        }

        public void InitializeArt()
        {
            // Art is built only when there is a texture and all three anchor stars are set;
            // otherwise the art object stays uninitialized but is still toggled by visibility.
            if (this.data.ArtData.imageTexture != null && this.data.ArtData.star1 != null && this.data.ArtData.star2 != null && this.data.ArtData.star3 != null)
            {
                this.art.Initialize(this.data.ArtData);
            }
        }

        public void InitializeVisibility()
        {
            // Applies the initial state (not hovered, count 0), so art, lines and highlights start
            // out as ConstellationVisibility decides for that state.
            this.RefreshVisibility(this.inputState);
        }

        private void OnStarInputted()
        {
            this.inputState.OnClick(this.config);
        }

        private void OnStarHovered()
        {
            this.inputState.OnHoverEnter();
        }

        private void OnStarHoverLost()
        {
            this.inputState.OnHoverLost();
        }

        protected override void OnDestroy()
        {
            for (int i = 0; i < this.segments.Count; i++)
            {
                this.segments[i].DestroySegment();
            }
            this.segments.Clear();
            this.art.DestroyArt();
            this.segmentMeshFilter.mesh.Clear();
            UnityEngine.Object.Destroy(this.segmentMeshFilter.mesh);

            base.OnDestroy();
        }

        private void Update()
        {
            this.inputState.Update();
        }

        private void Awake()
        {
            // Created in Awake so that the visibility rules and input state exist before star
            // handlers or InitializeVisibility use them.
            this.visibility = new ConstellationVisibility(this.config);
            this.inputState = new ConstellationInputState();
            this.inputState.TriggerCountChanged += this.InputStateOnTriggerCountChanged;
            this.inputState.HoverGained += this.InputStateOnHoverGained;
            this.inputState.HoverLost += this.InputStateOnHoverLost;
        }

        private void InputStateOnTriggerCountChanged(ConstellationInputState constellationInputState)
        {
            this.RefreshVisibility(constellationInputState);
            // The switch sound plays on every count change, including the reset to 0 that follows
            // a hover loss.
            SkydomeSounds.PlayConstellationSwitchSound();
        }

        private void InputStateOnHoverGained(ConstellationInputState constellationInputState)
        {
            this.RefreshVisibility(constellationInputState);
            FunctionUtil.SafeInvoke(this.Hovered, new ConstellationEventArguments
                                            {
                                                Item = this,
                                                Data = this.data
                                            });
            SkydomeSounds.PlayConstellationHoverSound();
        }

        private void InputStateOnHoverLost(ConstellationInputState constellationInputState)
        {
            this.RefreshVisibility(constellationInputState);
            FunctionUtil.SafeInvoke(this.HoverLost, new ConstellationEventArguments
                                                {
                                                    Item = this,
                                                    Data = this.data
                                                });
        }

        private void RefreshVisibility(ConstellationInputState constellationInputState)
        {
            this.ShowArt(this.visibility.ShouldShowImage(constellationInputState));
            this.ShowSegments(this.visibility.ShouldShowSegments(constellationInputState));
            this.ShowFlares(this.visibility.ShouldShowFlares(constellationInputState));
        }

        private void ShowArt(bool isVisible)
        {
            this.art.gameObject.SetActive(isVisible);
        }

        private void ShowSegments(bool isVisible)
        {
            this.segmentMeshFilter.gameObject.SetActive(isVisible);
        }
        
        private void ShowFlares(bool isVisible)
        {
            // Highlights follow the segments: both ends of each pair are toggled, so a listed star
            // that belongs to no segment is never highlighted, and a star in several segments is
            // set once per segment.
            for (int i = 0; i < this.data.Segments.Count; i++)
            {
                StarItem starItem = MonoSingleton<StarCatalog>.Instance.GetStarItem(this.data.Segments[i].FirstStar);
                StarItem starItem2 = MonoSingleton<StarCatalog>.Instance.GetStarItem(this.data.Segments[i].SecondStar);
                starItem.Highlight(isVisible);
                starItem2.Highlight(isVisible);
            }
        }
    }
}
