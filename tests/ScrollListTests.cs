/*
 * Tests a virtual scroll list built in the constructor: a canvas holding a root whose config
 * points at a mask, a functionalities object, a scrollbar and a wheel controller, with the item
 * prefab registered as a resource. Each test adds entries through Fill, drives time with
 * Engine.Step and Engine.Run, and sends pointer events through Send. Results are read back from
 * the items under the container: which entries are shown, and where they sit in the mask.
 */
using System.Collections.Generic;
using System.Linq;
using BelmeZa;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>A vertical list of 50-high items in a 200-high mask: eight items shown, the rest pooled.</summary>
    public class ScrollListTests : EngineTest
    {
        private readonly VirtualScrollList m_List;
        private readonly GameObject m_Mask;
        private readonly GameObject m_Wheel;
        private readonly Scrollbar m_Scrollbar;
        private readonly Transform m_Container;
        private readonly Transform m_Pool;
        /// <summary>
        /// Names the prefab registered as "Tests/Item" in the constructor, so entries built with it
        /// load that prefab.
        /// </summary>
        private readonly RData m_ItemRData = new RData("Tests", "Item", typeof(GameObject));
        private readonly List<IVirtualScrollEntry> m_Entries = new List<IVirtualScrollEntry>();

        public ScrollListTests()
        {
            GameObject lItem = Engine.CreatePrefab("Item");
            // Items are 50 high, so the 200-high mask takes four of them, while m_MaxDisplayCount
            // below allows eight.
            lItem.AddComponent<RectTransform>().sizeDelta = new Vector2(300f, 50f);
            lItem.AddComponent<VirtualScrollItem>();
            Engine.RegisterResource("Tests/Item", lItem);

            GameObject lCanvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            lCanvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(Screen.width, Screen.height);
            GameObject lRoot = new GameObject("List", typeof(RectTransform));
            // The root stays inactive while its children and config are wired up. In Unity, Awake
            // on an inactive object waits until it is activated, so the list's components see the
            // filled config.
            lRoot.SetActive(false);
            lRoot.transform.SetParent(lCanvas.transform);
            m_Mask = Child(lRoot, "Mask");
            ((RectTransform)m_Mask.transform).sizeDelta = new Vector2(300f, 200f);
            m_Mask.AddComponent<VirtualScrollDragInput>();
            GameObject lParts = Child(lRoot, "Functionalities");
            lParts.AddComponent<VirtualScrollListVertical>();
            lParts.AddComponent<ScrollListViewport>();
            lParts.AddComponent<VirtualScrollListItemContainer>();
            lParts.AddComponent<VirtualScrollerControllerVertical>();
            GameObject lBar = Child(lRoot, "Scrollbar");
            m_Scrollbar = lBar.AddComponent<Scrollbar>();
            lBar.AddComponent<VirtualScrollbarVertical>();
            m_Wheel = Child(lRoot, "Wheel");
            m_Wheel.AddComponent<MouseWheelControllerVertical>();

            VirtualScrollListConfig lConfig = lRoot.AddComponent<VirtualScrollListConfig>();
            lConfig.m_CanvasTransform = (RectTransform)lCanvas.transform;
            lConfig.m_Mask = m_Mask;
            lConfig.m_FunctionalitiesContainer = lParts;
            lConfig.m_Scrollbar = lBar;
            lConfig.m_MouseWheelController = m_Wheel;
            lConfig.m_UseScrollbar = true;
            lConfig.m_UseMouseWheel = true;
            lConfig.m_MaxDisplayCount = 8;
            m_List = lRoot.AddComponent<VirtualScrollList>();
            lRoot.SetActive(true);
            // Container and Pool are looked up only after activation, and are expected under the
            // mask.
            m_Container = m_Mask.transform.Find("Container");
            m_Pool = m_Mask.transform.Find("Pool");
            Engine.Step();
        }

        private static GameObject Child(GameObject aParent, string aName)
        {
            GameObject lChild = new GameObject(aName, typeof(RectTransform));
            lChild.transform.SetParent(aParent.transform);
            return lChild;
        }

        /// <summary>
        /// Entries are indexed from i = 0, so this expects m_Entries to be empty when called.
        /// </summary>
        private void Fill(int aCount, bool aWait = true)
        {
            for (int i = 0; i < aCount; i++)
            {
                m_Entries.Add(new VirtualScrollEntry(m_ItemRData, "item" + i));
                m_List.AddItem(m_Entries[i]);
            }
            if (aWait)
            {
                // Half a second gives the added items time to load and lay out before the
                // assertions.
                Engine.Run(0.5f);
            }
        }

        private float ContainerY
        {
            get { return m_Container.localPosition.y; }
        }

        /// <summary>The entries whose items are in the container, in list order.</summary>
        private string Shown()
        {
            // Data is "item" plus the index, and Substring(4) keeps the number: "item17" gives
            // "17". Sorting numerically puts "2" before "10".
            return string.Join(",", m_Container.Cast<Transform>().Select(t => (string)t.GetComponent<VirtualScrollItem>().Info.Data)
                .OrderBy(d => int.Parse(d.Substring(4))).Select(d => d.Substring(4)));
        }

        /// <summary>Where the item's centre is in the mask (200 high, y from -100 to 100).</summary>
        private float ShownY(int aEntry)
        {
            Transform lItem = m_Container.Cast<Transform>().Single(t => t.GetComponent<VirtualScrollItem>().Info.Entry == m_Entries[aEntry]);
            // The item's local y plus the container's y is its place in the mask. Item 0 at the
            // top has centre 75, so centre + 25 = 100.
            return lItem.localPosition.y + ContainerY;
        }

        private static void Send<T>(GameObject aTarget, ExecuteEvents.EventFunction<T> aEvent, float aDeltaY = 0f) where T : IEventSystemHandler
        {
            // Both delta and scrollDelta carry aDeltaY, so one helper serves drag events and wheel
            // events.
            ExecuteEvents.Execute(aTarget, new PointerEventData(null) { delta = new Vector2(0f, aDeltaY), scrollDelta = new Vector2(0f, aDeltaY) }, aEvent);
        }

        private void Drag(float aDeltaY, int aFrames)
        {
            for (int i = 0; i < aFrames; i++)
            {
                // One drag event is sent per frame. The end-drag event that follows is not
                // stepped, so a test's next Run sees any momentum.
                Send(m_Mask, ExecuteEvents.dragHandler, aDeltaY);
                Engine.Step();
            }
            Send(m_Mask, ExecuteEvents.endDragHandler);
        }

        [Fact]
        public void OnlyAWindowOfItemsIsShownAndTheRestPooled()
        {
            // A preload and the first add ask for the item's size in the same frame.
            m_List.PreloadRData(new List<RData> { m_ItemRData });
            Fill(20);
            Assert.Equal(20, m_List.Count);
            Assert.Equal("0,1,2,3,4,5,6,7", Shown());
            Assert.Equal(100f, ShownY(0) + 25f, 3);
            Assert.Equal(50f, ShownY(2) - ShownY(3), 3);

            // One entry is removed by object and sixteen by index 0. That leaves 17, 18 and 19,
            // and the 8 − 3 = 5 unused items go to the pool.
            m_List.RemoveItem(m_Entries[0]);
            for (int i = 0; i < 16; i++)
            {
                m_List.RemoveItemAt(0);
            }
            Engine.Run(0.5f);
            Assert.Equal(3, m_List.Count);
            Assert.Equal("17,18,19", Shown());
            Assert.Equal(5, m_Pool.childCount);

            m_Entries.Add(new VirtualScrollEntry(m_ItemRData, "item20"));
            // Index 1 places entry 20 between 17 and 18, 50 below 17. One pooled item is reused,
            // leaving 4 in the pool.
            m_List.AddItemAt(m_Entries[20], 1);
            Engine.Run(0.5f);
            Assert.Equal("17,18,19,20", Shown());
            Assert.Equal(ShownY(17) - 50f, ShownY(20), 3);
            Assert.Equal(ShownY(20) - 50f, ShownY(18), 3);
            Assert.Equal(4, m_Pool.childCount);
        }

        [Fact]
        public void ScrollsToAnIndexAnObjectAndAPercentage()
        {
            // Scrolled away while the first items are still loading: they go to the pool, not the scene.
            m_List.PreloadRData(new List<RData> { m_ItemRData });
            Engine.Run(0.1f);
            Fill(20, false);
            Engine.Step();
            m_List.ScrollTo(15);
            Engine.Run(0.5f);
            Assert.Equal("11,12,13,14,15,16,17,18", Shown());
            // Entry 15's centre is at the mask's middle, with 11 to 18 shown around it: the
            // display count of eight.
            Assert.Equal(0f, ShownY(15), 3);
            Assert.Equal(8, Object.FindObjectsOfType<VirtualScrollItem>().Length);

            m_List.ScrollToObject(m_Entries[0].Data);
            Engine.Run(0.5f);
            Assert.Equal("0,1,2,3,4,5,6,7", Shown());
            Assert.Equal(100f, ShownY(0) + 25f, 3);

            m_List.ScrollToPercent(1f);
            Engine.Run(1f);
            // At 100%, item 19's bottom edge (centre − 25) lies on the mask's bottom at −100. The
            // content is 20 × 50 = 1000 high, so this is a scroll of 800.
            Assert.Equal(-100f, ShownY(19) - 25f, 3);
            Assert.Equal(1f, m_Scrollbar.value);
        }

        [Fact]
        public void ADragCarriesOnWithMomentumAndIsPulledBackInBounds()
        {
            Fill(20);
            float lTop = ContainerY;
            Drag(30f, 3);
            // Three drags of 30 move the container by exactly 90 while the drag lasts.
            Assert.Equal(lTop + 90f, ContainerY, 3);
            Engine.Run(1f);
            float lStop = ContainerY;
            Engine.Run(1f);
            // Momentum carries it a further 20 to 110 past the drag, then it stops. The second
            // second of Run shows no movement.
            Assert.InRange(lStop, lTop + 110f, lTop + 200f);
            Assert.Equal(lStop, ContainerY);

            Drag(-300f, 3);
            // A drag of −900 takes the list far above its start. Two seconds later it is pulled
            // back exactly to the top.
            Assert.True(ContainerY < lTop - 500f);
            Engine.Run(2f);
            Assert.Equal(lTop, ContainerY, 3);
        }

        [Fact]
        public void TheWheelAndTheScrollbarScrollTheList()
        {
            Fill(20);
            Send<IPointerDownHandler>(m_Scrollbar.gameObject, (h, d) => h.OnPointerDown((PointerEventData)d));
            m_Scrollbar.value = 0.5f;
            Send<IPointerUpHandler>(m_Scrollbar.gameObject, (h, d) => h.OnPointerUp((PointerEventData)d));
            Engine.Run(0.5f);
            // Half of the 800 range is 400. Item 9 spans 450 to 500 from the content's top, so
            // after the scroll its bottom edge sits at the mask's centre, 0.
            Assert.Equal(0f, ShownY(9) - 25f, 3);

            Send<IScrollHandler>(m_Wheel, (h, d) => h.OnScroll((PointerEventData)d), -1f);
            Engine.Run(1f);
            Assert.Equal(0f, ShownY(11) - 25f, 3);
            // One wheel notch of −1 moved item 11's bottom edge to 0, a scroll of 500. The
            // scrollbar follows as 500 / 800.
            Assert.Equal(500f / 800f, m_Scrollbar.value, 3);
        }
    }
}
