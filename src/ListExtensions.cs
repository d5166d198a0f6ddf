/*
 * Returns the largest int in the list. A null or empty list returns int.MinValue, which looks the
 * same as a list whose maximum really is int.MinValue.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    public static int Max(this List<int> list)
    {
        int max = int.MinValue;
        if (list == null)
        {
            return max;
        }

        if (list.Count == 0)
        {
            return max;
        }

        for (int i = 0; i < list.Count; i++)
        {
            max = Mathf.Max(max, list[i]);
        }

        return max;
    }
}
