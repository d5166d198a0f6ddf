using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BelmeZa
{
    public abstract partial class AbstractVirtualScrollList<T> : UnityBehaviour, IVirtualScrollListController where T : IVirtualScrollItemInfo, new()
    {
        #region Constants

        protected const string POOL_GAMEOBJECT_NAME = "Pool";

        #endregion

        #region Fields

        /// <summary>
        /// The total number of child this Scrollview contains.
        /// </summary>
        protected int m_ChildCount;
        /// <summary>
        /// The VirtualScrollListConfig.
        /// </summary>
        protected IVirtualScrollListConfig m_Config;
        /// <summary>
        /// List of all the loaded object.
        /// </summary>
        protected List<IVirtualScrollItemInfo> m_DisplayList;
        /// <summary>
        /// The container controller.
        /// </summary>
        protected IVirtualScrollListItemContainer m_ItemContainer;
        /// <summary>
        /// List of model.
        /// </summary>
        protected List<IVirtualScrollItemInfo> m_ItemList;
        /// <summary>
        /// List of Object ready to be added to the ScrollList.
        /// </summary>
        protected List<IVirtualScrollItemInfo> m_LoadQueue;
        /// <summary>
        /// List of entry whose <see cref="AbstractVirtualScrollList{T}.m_SizeByRData"/>  hasn't been load yet and actively waiting for it.
        /// </summary>
        protected Dictionary<string, List<AbstractVirtualScrollList<T>.PendingLoadInfo>> m_PendingSizeLoading;
        protected GameObject m_PoolContainer;
        /// <summary>
        /// List of GameObject already "Dead", but already instantiate and ready to be used again.
        /// </summary>
        protected Dictionary<RData, List<IVirtualScrollItem>> m_PooledTransform;
        /// <summary>
        /// The VirtualScroller controller.
        /// </summary>
        protected IVirtualScrollerController m_Scroller;
        protected VirtualScrollIndex m_ScrollIndex;
        /// <summary>
        /// Dictionary containing the size of each Transform by it's RData.
        /// </summary>
        protected Dictionary<RData, Vector2> m_SizeByRData;
        /// <summary>
        /// The ScrollView viewport.
        /// </summary>
        protected IScrollListViewport m_Viewport;

        /// <summary>
        /// True when the list is fully instantiated and his children correctly positioned.
        /// </summary>
        public virtual bool IsReady { get { return true; } }

        #endregion

        #region Event handling

        public event Action<IVirtualScrollList> Ready;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            StopAllCoroutines();
        }

        #endregion

        #region Public methods

        public virtual void Init(IVirtualScrollListConfig aConfig)
        {
            m_Config = aConfig;
            m_Viewport = m_Config.ViewPort<IScrollListViewport>();
            m_ItemContainer = m_Config.ItemContainer<IVirtualScrollListItemContainer>();
            m_Scroller = m_Config.Scroller<IVirtualScrollerController>();

            m_ItemContainer.PositionChanged += UpdateReferenceIndexes;

            m_ItemList = new List<IVirtualScrollItemInfo>();
            m_DisplayList = new List<IVirtualScrollItemInfo>();
            m_LoadQueue = new List<IVirtualScrollItemInfo>();

            m_SizeByRData = new Dictionary<RData, Vector2>();
            m_PendingSizeLoading = new Dictionary<string, List<PendingLoadInfo>>();
            m_PooledTransform = new Dictionary<RData, List<IVirtualScrollItem>>();

            // Pooled instances sit under an inactive object so they stay alive without rendering
            // or updating.
            m_PoolContainer = new GameObject(POOL_GAMEOBJECT_NAME);
            m_PoolContainer.transform.SetParent(m_Config.MaskTransform);
            m_PoolContainer.SetActive(false);

            m_ScrollIndex = new VirtualScrollIndex(m_Config.MaxDisplayCount);

            List<VirtualScrollDragInput> inputs = m_Config.Mask.GetComponentsInChildren<VirtualScrollDragInput>().ToList();

            inputs.ForEach(a => a.Drag += m_Scroller.OnDrag);
            inputs.ForEach(a => a.EndDrag += m_Scroller.OnEndDrag);

            StartCoroutine(LoadItemCoroutine());
        }

        public Coroutine PreloadRData(List<RData> aAvailableRData)
        {
            return this.StartCoroutineAdvanced(GenerateSizeByRDataDict(aAvailableRData));
        }

        #region IVirtualScrollListController implementation

        public virtual void AddItem(IVirtualScrollEntry aModel)
        {
            AddItemAt(aModel, m_ChildCount);
        }

        public virtual void AddItemAt(IVirtualScrollEntry aModel, int aIndex)
        {
            AddItem_Internal(aModel, aIndex);
            m_ChildCount++;
        }

        public virtual void RemoveItem(IVirtualScrollEntry aEntry)
        {
            int itemAt = -1;

            for (int i = 0; i < m_ItemList.Count; i++) {
                if (m_ItemList[i].Entry == aEntry) {
                    itemAt = i;
                    break;
                }
            }

            if (itemAt != -1)
                RemoveItemAt(itemAt);
        }

        public virtual void RemoveItemAt(int aIndex)
        {
            m_ChildCount--;
            // The count drops even if the list is empty, and an index past the end is clamped to
            // the last item.
            aIndex = Mathf.Min(m_ItemList.Count - 1, aIndex);

            if (m_ItemList.Count == 0)
                return;

            IVirtualScrollItemInfo itemInfo = m_ItemList[aIndex];
            itemInfo.SizeChanged -= ItemOnSizeChanged;
            m_ItemList.RemoveAt(aIndex);

            // Removing the centre item restarts repositioning from the item before it, so the
            // neighbours on both sides are placed against a still-positioned item.
            RefreshAfterAddOrRemove(aIndex == m_ScrollIndex.Mid ? aIndex - 1 : aIndex, true);
            // Unload after the refresh so the removed item's target goes back to the pool only
            // once the list no longer holds it.
            UnloadItem(itemInfo);
        }

        public virtual void ScrollTo(IVirtualScrollEntry aModel)
        {
            ScrollToObject(aModel.Data);
        }

        public virtual void ScrollToObject(object aObject)
        {
            for (int i = 0; i < m_ItemList.Count; i++) {
                if (m_ItemList[i].Data == aObject) {
                    ScrollTo(i);
                    return;
                }
            }
        }

        public virtual Vector2 VirtualSize { get { return new Vector2(m_ItemContainer.MaxWidth, m_ItemContainer.MaxHeight); } }

        #endregion

        #endregion
        #region Protected methods

        protected virtual void Update()
        {
            if (m_ScrollIndex.NeedUpdate)
                UpdateVirtualIndexes();
        }

        /// <summary>
        /// Loop through the load queue and load their Transforms.
        /// </summary>
        protected virtual IEnumerator LoadItemCoroutine()
        {
            while (true) // Need to be cancelable (StopCoroutine is called on GameObject destroy)
            {
                // With an empty queue wait one frame; otherwise the queue is drained with no
                // yield, and the while loop then runs again the same frame until it is empty.
                if (m_LoadQueue.Count == 0)
                    yield return null;

                // Backwards so RemoveAt keeps the remaining indexes valid.
                for (int i = m_LoadQueue.Count - 1; i >= 0; i--) {
                    StartCoroutine(UnPoolObject(m_LoadQueue[i]));
                    m_LoadQueue.RemoveAt(i);
                }
            }
        }

        /// <summary>
        ///  Loop through all p_AvailableSize and call <see cref="AbstractVirtualScrollList{T}.AddSizeReference"/> for each of them.
        /// </summary>
        /// <param name="aAvailableRData">The list of all RData whose size should be checked.</param>
        protected virtual IEnumerator GenerateSizeByRDataDict(List<RData> aAvailableRData)
        {
            // Starts one load per RData as the enumerator advances; the caller's coroutine drives
            // them one step per yield.
            return aAvailableRData.Select(aT => this.StartCoroutineAdvanced(AddSizeReference(aT))).GetEnumerator();
        }

        /// <summary>
        /// Load the RData if necessary and save his size into <see cref="AbstractVirtualScrollList{T}.m_SizeByRData"/>
        /// </summary>
        /// <param name="aRData">RData whose size we need.</param>
        protected virtual IEnumerator AddSizeReference(RData aRData)
        {
            if (aRData == null)
                throw new NullReferenceException(string.Format("VirtualScrollList::AddSizeReference -- RData is null"));

            // A size already known is reused; a second request for the same RData does not load it
            // again.
            if (m_SizeByRData.ContainsKey(aRData)) yield break;

            yield return aRData.Load();

            if (!(aRData.target is GameObject)) {
                aRData.Dispose();
                throw new NullReferenceException(string.Format("VirtualScrollList::AddSizeReference -- Fail to load {0}\rTarget is null or not a GameObject.", aRData));
            }

            var rootItem = ((GameObject)aRData.target).GetComponent(typeof(IVirtualScrollItem)) as IVirtualScrollItem;

            if (rootItem == null) {
                aRData.Dispose();
                throw new MissingComponentException(string.Format("VirtualScrollList::AddSizeReference -- Missing {0} on {1} root", typeof(IVirtualScrollItem).Name, aRData));
            }

            Vector2 targetSize = rootItem.Size;
            m_SizeByRData[aRData] = targetSize;
            aRData.Dispose();

            // Every item waiting on this GUID gets the real size now; entries are removed so later
            // adds use m_SizeByRData directly.
            if (m_PendingSizeLoading.ContainsKey(aRData.GUID)) {
                for (int i = 0; i < m_PendingSizeLoading[aRData.GUID].Count; i++) {
                    PendingLoadInfo p = m_PendingSizeLoading[aRData.GUID][i];
                    p.m_Entry.UpdateSize(m_SizeByRData[p.m_Model.RData]);
                }

                m_PendingSizeLoading[aRData.GUID].Clear();
                m_PendingSizeLoading.Remove(aRData.GUID);
            }
        }

        /// <summary>
        /// Create an IVirtualScrollItemInfo (<see cref="T"/>).
        /// </summary>
        /// <param name="aModel">The model</param>
        /// <param name="aIndex">The index</param>
        protected virtual void AddItem_Internal(IVirtualScrollEntry aModel, int aIndex)
        {
            // Clamp into 0..m_ChildCount so an out-of-range index inserts at an end.
            aIndex = Mathf.Max(0, Mathf.Min(aIndex, m_ChildCount));

            //on crée la représentation virtuelle de l'item à insérer
            var item = new T();

            if (m_SizeByRData.ContainsKey(aModel.RData)) {
                item.Init(m_SizeByRData[aModel.RData], aModel, aIndex); // Init immédiat si on a déjà la size
            } else {
                item.Init(aModel, aIndex); // Init partiel tant qu'on a pas chargé l'objet pour obtenir sa size
                
                // Only the first request for a GUID starts a load; later ones just join the
                // waiting list and are updated when it ends.
                bool shouldLoad = m_PendingSizeLoading.ContainsKey(aModel.RData.GUID);

                if (!shouldLoad)
                    m_PendingSizeLoading.Add(aModel.RData.GUID, new List<PendingLoadInfo>());

                PendingLoadInfo pendingLoadInfo = new PendingLoadInfo { m_Model = aModel, m_Entry = item };
                m_PendingSizeLoading[aModel.RData.GUID].Add(pendingLoadInfo);

                // On load l'objet dans le Coroutine pour obtenir la taille réelle
                if (!shouldLoad)
                    this.StartCoroutineAdvanced(AddSizeReference(aModel.RData));
            }

            // Subscribe before insertion so a size set later by the pending load triggers a resize
            // refresh.
            item.SizeChanged += ItemOnSizeChanged;
            AddItemAt_Internal(item, aIndex);
        }

        /// <summary>
        /// Add the already created IVirtualScrollItemInfo (<see cref="T"/>) in the list and refresh.
        /// </summary>
        /// <param name="aItem"></param>
        /// <param name="aIndex"></param>
        protected virtual void AddItemAt_Internal(IVirtualScrollItemInfo aItem, int aIndex)
        {
            m_ItemList.Insert(aIndex, aItem);
            RefreshAfterAddOrRemove(aIndex, false);
        }

        /// <summary>
        /// Refresh the VirtualScrollList
        /// </summary>
        /// <param name="aIndex">The index of the item which triggered this refresh.</param>
        /// <param name="aIsRemove">True if this refresh concern a removal</param>
        protected virtual void RefreshAfterAddOrRemove(int aIndex, bool aIsRemove)
        {
            m_ScrollIndex.SetMaxEnd(m_ItemList.Count);
            // Read the anchor before repositioning, since moving items can change where the
            // scroller reports it is.
            VirtualScrollListEnum.EScrollTo previousScrollerPosition = m_Scroller.CurrentScrollAnchor;

            //better perf if the scroller is not in extremum so we clamp before.
            RepositionAfterAddOrRemove(aIndex, aIsRemove);
            Refresh(previousScrollerPosition);
        }

        /// <summary>
        /// Refresh the VirtualScrollList
        /// </summary>
        /// <param name="aIndex">The index of the item which triggered this refresh.</param>
        protected virtual void RefreshAfterItemResize(int aIndex)
        {
            m_ScrollIndex.SetMaxEnd(m_ItemList.Count);
            VirtualScrollListEnum.EScrollTo previousScrollerPosition = m_Scroller.CurrentScrollAnchor;

            //better perf if the scroller is not in extremum so we clamp before.
            RepositionAfterSizeUpdate(aIndex);
            Refresh(previousScrollerPosition);
        }

        /// <summary>
        /// Refresh the VirtualScrollList
        /// </summary>
        /// <param name="aPreviousScrollerPosition">The previous anchor of the scroll before updating the position of every IVirtualScrollItemInfo.</param>
        protected virtual void Refresh(VirtualScrollListEnum.EScrollTo aPreviousScrollerPosition)
        {
            //if the ScrollView is anchor on left/down and the previous totalWidth/totalHeight is bigger than the current size, we need to scroll/scale the Scrollview.
            if (aPreviousScrollerPosition != VirtualScrollListEnum.EScrollTo.Custom && //the scroll is not anywhere in particular
                    ((aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Top && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.TopToBottom) || //fill from top to bottom and we're at the bottom of the scrollist
                     (aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Bottom && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.BottomToTop) || // fill from bottom to top and we're at the top of the scrollist
                     (aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Left && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.LeftToRight) || // fill from left to right and we're at the left of the scrollist
                     (aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Right && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.RightToLeft) || // fill from right to left and we're at the right of the scrollist
                     ((aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Bottom && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.TopToBottom) || // fill from top to bottom but we're scrolled at the bottom of the scrollist
                      (aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Top && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.BottomToTop) || // fill from bottom to top but we're scrolled at the top of the scrollist
                      (aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Right && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.LeftToRight) || // fill from left to right but we're scrolled at the right of the scrollist
                      (aPreviousScrollerPosition == VirtualScrollListEnum.EScrollTo.Left && m_Config.FillDirection == VirtualScrollListEnum.EFillDirection.RightToLeft)) // fill from right to left but we're scrolled at the left of the scrollist
               )) {
                // When the scroller sat at either end of the fill axis, it is pinned back to that
                // end so new or removed items keep the view at that edge.
                m_Scroller.ScrollTo(true, aPreviousScrollerPosition);
            } else {
                // Otherwise only clamp, so a mid-list scroll position stays where it was.
                m_Scroller.ClampInBounds(m_ItemList.Count == 1);
            }

            m_ScrollIndex.SetMaxEnd(m_ItemList.Count);
            UpdateReferenceIndexes();
        }

        /// <summary>
        /// Re-positionned each IVirtualScrollItemInfo acording to it's index.
        /// The positionning depends on <see cref="IVirtualScrollListConfig.FillDirection"/>
        /// </summary>
        /// <param name="aRepositionStartIndex">The index of the item which triggered the Refresh</param>
        /// <param name="aIsRemove">True if this actions concern a removal</param>
        protected virtual void RepositionAfterAddOrRemove(int aRepositionStartIndex, bool aIsRemove)
        {
            if (aRepositionStartIndex < m_ItemList.Count) {
                if (aRepositionStartIndex == 0)
                    PositionFirstItem();
                else if (aRepositionStartIndex == m_ScrollIndex.Mid && !aIsRemove) { //User add an item between start and center -> we need to push forward everything
                    m_ItemList[aRepositionStartIndex].Index = aRepositionStartIndex;
                    int previousIndex = Mathf.Min(m_ScrollIndex.Mid + 1, m_ItemList.Count - 1);
                    m_ItemList[aRepositionStartIndex].SetPosition(m_ItemList[previousIndex].Position.x, m_ItemList[previousIndex].Position.y);
                }

                if (aRepositionStartIndex < m_ScrollIndex.Mid)
                    RepositionBeforeCenter();
                else if (aRepositionStartIndex > m_ScrollIndex.Mid)
                    RepositionAfterCenter();
                else { // we start reposition from the center -> this center item won't have the appropriate position.
                    RepositionBeforeCenter();
                    RepositionAfterCenter();
                }

                // Renumber every item, as insertions and removals shift all later indexes.
                for (int i = 0; i < m_ItemList.Count; i++)
                    m_ItemList[i].Index = i;
            }

            // Bounds need a first and last item, so an empty list keeps its old bounds.
            if (m_ItemList.Count > 0) UpdateMaxBounds();

            m_ItemContainer.InvalidateSize();
        }

        protected virtual void RepositionAfterSizeUpdate(int aRepositionStartIndex)
        {
            if (aRepositionStartIndex < m_ItemList.Count) {
                if (aRepositionStartIndex == 0)
                    PositionFirstItem();

                if (aRepositionStartIndex < m_ScrollIndex.Mid)
                    RepositionBeforeCenter();
                else if (aRepositionStartIndex > m_ScrollIndex.Mid)
                    RepositionAfterCenter();
                else { // we start reposition from the center -> this center item won't have the appropriate position.
                    RepositionBeforeCenter();
                    RepositionAfterCenter();
                }

                for (int i = 0; i < m_ItemList.Count; i++)
                    m_ItemList[i].Index = i;
            }

            if (m_ItemList.Count > 0) UpdateMaxBounds();

            m_ItemContainer.InvalidateSize();
        }

        /// <summary>
        /// Each time we Add/Remove/Resize an item in the ScrollView, we modify the virtual height/width of the Container.
        /// The virtual size is defined by the first item position and the last item position.
        /// </summary>
        protected virtual void UpdateMaxBounds()
        {
            IVirtualScrollItemInfo first = m_ItemList[0];
            IVirtualScrollItemInfo last = m_ItemList[m_ItemList.Count - 1];

            switch (m_Config.FillDirection) {
            case VirtualScrollListEnum.EFillDirection.TopToBottom:
            case VirtualScrollListEnum.EFillDirection.LeftToRight:
                // Forward fills run from first to last item; reverse fills swap them so the bounds
                // still go from top-left to bottom-right.
                m_ItemContainer.SetMaxBounds(first.Top, last.Bottom, first.Left, last.Right);
                break;
            case VirtualScrollListEnum.EFillDirection.BottomToTop:
            case VirtualScrollListEnum.EFillDirection.RightToLeft:
                m_ItemContainer.SetMaxBounds(last.Top, first.Bottom, last.Left, first.Right);
                break;
            }
        }

        /// <summary>
        /// Load an object from his RData, and add a VirtualScrollDragInput if the Object is draggable.
        /// </summary>
        /// <param name="aObject">Object to be loaded</param>
        protected virtual IEnumerator UnPoolObject(IVirtualScrollItemInfo aObject)
        {
            if (!m_PooledTransform.ContainsKey(aObject.Entry.RData))
                m_PooledTransform.Add(aObject.Entry.RData, new List<IVirtualScrollItem>());

            IVirtualScrollItem item;

            if (m_PooledTransform[aObject.Entry.RData].Count <= 0) {
                yield return aObject.Entry.RData.Load();

                GameObject goInstance = Instantiate(aObject.Entry.RData.target) as GameObject;

                if (goInstance == null) {
                    aObject.Entry.RData.Dispose();
                    UnloadItem(aObject);
                    throw new NullReferenceException(string.Format("Failed to instanciate Scroll item[{0}] ", aObject.Entry.RData));
                }

                item = goInstance.GetComponent(typeof(IVirtualScrollItem)) as IVirtualScrollItem;
                if (item == null) {
                    UnloadItem(aObject);
                    throw new MissingComponentException(string.Format("Scroll item[{0}] doesn't have componenet extending {1} at it's root.", goInstance.name, typeof(IVirtualScrollItem).Name));
                }

                VirtualScrollDragInput dragInput = goInstance.GetComponent<VirtualScrollDragInput>();
                // Pooled instances keep their subscriptions, so drag handlers are only wired when
                // an instance is first created.
                if (item.IsDraggable) {
                    if (dragInput == null)
                        dragInput = goInstance.AddComponent<VirtualScrollDragInput>();

                    dragInput.Drag += m_Scroller.OnDrag;
                    dragInput.EndDrag += m_Scroller.OnEndDrag;
                } else if (dragInput != null) {
                    dragInput.Drag -= m_Scroller.OnDrag;
                    dragInput.EndDrag -= m_Scroller.OnEndDrag;
                }

                aObject.Entry.RData.Dispose();
            } else {
                item = m_PooledTransform[aObject.Entry.RData][0];

                m_PooledTransform[aObject.Entry.RData].RemoveAt(0);
            }

            // The item can be unloaded while its prefab loads; a Hidden state means it left the
            // view, so the new target goes straight back to the pool instead of being shown.
            if (aObject.State == VirtualScrollListEnum.EScrollItemInfoState.Hidden) {
                aObject.SetTarget(item);
                UnloadItem(aObject);
            } else {
                aObject.SetTarget(item);
                aObject.State = VirtualScrollListEnum.EScrollItemInfoState.Displayed;
            }
        }

        /// <summary>
        /// Hide an item and pool his target.
        /// </summary>
        /// <param name="aObject"></param>
        protected virtual void PoolObject(IVirtualScrollItemInfo aObject)
        {
            // Mark Hidden first, even for an item still loading with no target yet, so a pending
            // UnPoolObject for it pools its result instead of showing it.
            aObject.State = VirtualScrollListEnum.EScrollItemInfoState.Hidden;
            if (aObject.Target == null) return;

            if (!m_PooledTransform.ContainsKey(aObject.Entry.RData))
                m_PooledTransform.Add(aObject.Entry.RData, new List<IVirtualScrollItem>());

            aObject.Target.Pool();

            m_PooledTransform[aObject.Entry.RData].Add(aObject.Target);
            aObject.Target.SetParent(m_PoolContainer.transform);
            aObject.SetTarget(null);
        }

        /// <summary>
        /// Load the previously not displayed IVirtualScrollItemInfo and unload the one no longer visible.
        /// </summary>
        protected virtual void UpdateVirtualIndexes()
        {
            // Clear NeedUpdate first; any SetMid or SetMaxEnd raised while loading sets it again
            // for the next frame.
            m_ScrollIndex.Updated();

            for (int i = m_ScrollIndex.Begin; i < m_ScrollIndex.End; i++)
                LoadItem(m_ItemList[i]);

            // Walk backwards because UnloadItem removes from m_DisplayList during the loop.
            for (int i = m_DisplayList.Count - 1; i >= 0; i--) {
                if (!m_ScrollIndex.Contains(m_DisplayList[i].Index))
                    UnloadItem(m_DisplayList[i]);
            }
        }

        /// <summary>
        /// If the item isn't already display, we load her target GameObject, and add her to the <see cref="AbstractVirtualScrollList{T}.m_DisplayList"/> List
        /// </summary>
        /// <param name="aItem">IVirtualScrollItemInfo to Load</param>
        protected virtual void LoadItem(IVirtualScrollItemInfo aItem)
        {
            // Only Hidden items are queued; Loading and Displayed items are skipped, so repeated
            // refreshes never queue one item twice.
            if (aItem.State != VirtualScrollListEnum.EScrollItemInfoState.Hidden) return;

            m_ItemContainer.AddChild(aItem);
            m_DisplayList.Add(aItem);

            aItem.State = VirtualScrollListEnum.EScrollItemInfoState.Loading;
            m_LoadQueue.Add(aItem);
        }

        /// <summary>
        /// Remove the item Target and clear his <see cref="IVirtualScrollItemInfo.Target"/>
        /// </summary>
        /// <param name="aItem">Item to unload</param>
        protected virtual void UnloadItem(IVirtualScrollItemInfo aItem)
        {
            m_ItemContainer.RemoveChild(aItem);

            m_DisplayList.Remove(aItem);
            m_LoadQueue.Remove(aItem);

            PoolObject(aItem);
        }

        protected virtual void ItemOnSizeChanged(int aItemIndex)
        {
            RefreshAfterItemResize(aItemIndex);
        }

        protected abstract void UpdateReferenceIndexes();

        protected abstract void PositionFirstItem();

        protected abstract void RepositionBeforeCenter();

        protected abstract void RepositionAfterCenter();

        public virtual int Count
        {
            get { return m_ChildCount; }
        }

        public virtual int BeginIndex
        {
            get { return m_ScrollIndex.Begin; }
        }

        public virtual int MidIndex
        {
            get { return m_ScrollIndex.Mid; }
        }

        public virtual int EndIndex
        {
            get { return m_ScrollIndex.End; }
        }

        #endregion
        #region Nested types

        protected class PendingLoadInfo
        {
            public IVirtualScrollEntry m_Model;
            public T m_Entry;
        }

        protected class VirtualScrollIndex
        {
            private readonly int m_MaxDesiredCount;
            private int m_MaxEnd;

            public VirtualScrollIndex(int aMaxDesiredCount)
            {
                m_MaxDesiredCount = aMaxDesiredCount;
                m_MaxEnd = -1;
                Mid = -1;
            }

            public int PreviousBegin { get; private set; }

            public int PreviousEnd { get; private set; }

            public int Begin { get; private set; }

            public int End { get; private set; }

            public int Mid { get; private set; }

            public int MaxCount { get; private set; }

            public bool NeedUpdate { get; private set; }

            public void Updated()
            {
                PreviousBegin = Begin;
                PreviousEnd = End;
                NeedUpdate = false;
            }

            public void SetMaxEnd(int aMaxEnd)
            {
                if (m_MaxEnd == aMaxEnd) return;
                m_MaxEnd = aMaxEnd;

                MaxCount = Mathf.Min(m_MaxEnd, m_MaxDesiredCount);

                // With fewer items than the window, the window is the whole list from 0; otherwise
                // it keeps its width from the current Begin. Example: MaxDesiredCount 10, 25
                // items, Begin 20 gives End 30, clamped below to End 25, Begin 15.
                End = MaxCount < m_MaxDesiredCount ? MaxCount : Begin + MaxCount;
                if (End >= m_MaxEnd) {
                    End = m_MaxEnd;
                    Begin = Mathf.Max(0, End - MaxCount);
                }

                NeedUpdate = true;
            }

            public void SetMid(int aValue)
            {
                int diff = aValue - Mid;
                if (diff == 0) return;
                Mid = aValue;

                // The window is centred on Mid. Example: MaxCount 10, Mid 7 gives Begin 2, End 12,
                // unless End passes the item count and is pulled back.
                Begin = MaxCount < m_MaxDesiredCount ? 0 : Mathf.Max(0, Mathf.FloorToInt(Mid - (MaxCount * 0.5f)));

                End = MaxCount < m_MaxDesiredCount ? MaxCount : Begin + MaxCount;
                if (End >= m_MaxEnd) {
                    End = m_MaxEnd;
                    Begin = Mathf.Max(0, End - MaxCount);
                }

                NeedUpdate = true;
            }

            public bool Contains(int aIndex)
            {
                // The upper bound is at least MaxDesiredCount, so with a short list an index past
                // End still counts as inside and is not unloaded.
                return aIndex >= Begin && aIndex < Mathf.Max(End, m_MaxDesiredCount);
            }
        }

        #endregion
    }
}
