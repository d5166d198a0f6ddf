/*
 * Arranges menu items in a ring around the viewer. On Awake it collects the serialized items and
 * appends numCopies clones of the whole list. allItems therefore holds items.Count × (numCopies +
 * 1) objects. Activate spaces them evenly on a horizontal circle of radius itemDistance around the
 * world origin. It then orients each item toward the head.
 */
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace Museum
{
    public class SelectionMenu : global::BelmeZa.UnityBehaviour
    {
        #region SerializedFields

        [UnityEngine.SerializeField] [global::SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private CardboardHead head;

        [global::SerializationOptions(RequireNotNull = true)] [UnityEngine.SerializeField] 
        private System.Collections.Generic.List<UnityEngine.GameObject> items;

        [UnityEngine.SerializeField]
        private float itemDistance;

        [UnityEngine.SerializeField]
        private int numCopies;

        #endregion

        private System.Collections.Generic.List<UnityEngine.GameObject> allItems = new List<GameObject>();
        
        void Awake()
        {
            AddBaseItemsToAllItems();
            CopyBaseItems();
        }

        void AddBaseItemsToAllItems()
        {
            for (int i = 0; i < items.Count; i++)
            {
                allItems.Add(items[i]);
            }
        }

        void CopyBaseItems()
        {
            for (int i = 0; i < numCopies; i++)
            {
                for (int j = 0; j < items.Count; j++)
                {
                    var copyItem = items[j].InstantiateWithTransform();
                    allItems.Add(copyItem);
                }
            }
        }

        public void Activate()
        {
            DistributeObjects();
            MakeObjectsLookViewer();
        }

        public void Deactivate()
        {
        }

        void DistributeObjects()
        {
            if (allItems.Count > 1)
            {
                // Item i sits at angle i × 360/count on the XZ plane, starting on +Z. With 4 items
                // at distance 2 the positions are (0,0,2), (2,0,0), (0,0,-2) and (-2,0,0).
                var angle = 360f / allItems.Count;
                for (int i = 0; i < allItems.Count; i++)
                {
                    var pos = i * angle;
                    var x = itemDistance * Mathf.Sin(pos * Mathf.Deg2Rad);
                    var z = itemDistance * Mathf.Cos(pos * Mathf.Deg2Rad);

                    var item = allItems[i];
                    item.transform.position = new Vector3(x, 0f, z);
                }
            }
            else if (allItems.Count == 0)
            {
                UnityEngine.Debug.Log("Object list is empty");
            }
            else
            {
                // A single item goes straight ahead on +Z, the same spot angle zero gives in the
                // ring formula.
                allItems[0].transform.position = new Vector3(0f, 0f, itemDistance);
            }
        }

        void MakeObjectsLookViewer()
        {
            for (int i = 0; i < allItems.Count; i++)
            {
                var item = allItems[i];
                // Each item is turned relative to the head's transform, with a 180° Y offset
                // passed to TransformUtil.LookAt.
                TransformUtil.LookAt(item.transform, head.transform, new Vector3(0, 180, 0));
            }
        }
    }
}
