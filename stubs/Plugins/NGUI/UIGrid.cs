// Stand-in for NGUI's UIGrid: Reposition lays its active children out in cells, left to right and
// top to bottom, in their hierarchy order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Cells per row; 0 puts every child on one row.</summary>
    public int maxPerLine;
    public bool hideInactive = true;

    public void Reposition()
    {
        List<Transform> lChildren = new List<Transform>();
        foreach (Transform lChild in transform)
        {
            if (!hideInactive || lChild.gameObject.activeSelf)
            {
                lChildren.Add(lChild);
            }
        }
        for (int i = 0; i < lChildren.Count; i++)
        {
            int lColumn = maxPerLine > 0 ? i % maxPerLine : i;
            int lRow = maxPerLine > 0 ? i / maxPerLine : 0;
            Vector3 lPosition = lChildren[i].localPosition;
            lChildren[i].localPosition = new Vector3(lColumn * cellWidth, -lRow * cellHeight, lPosition.z);
        }
    }
}
