/*
 * Random-pick helpers over lists. One avoids a single current objective by stepping to the next
 * index with wraparound. The other avoids a set of already chosen items and falls back to any
 * element of the original list when every item has been chosen.
 */
using BelmeZa;
using System.Collections.Generic;
using UnityEngine;

namespace MinigameAlignment
{
	public static class LookObjectiveExtensions
	{
		public static T PickDifferent<T>(this List<T> list, Optional<T> objective) where T : class
		{
			if (list == null)
			{
				throw new System.ArgumentException("List must not be null");
			}
			if (list.Count < 2)
			{
				throw new System.ArgumentException("The list must have more than one elements to pick a different element!");
			}
			// Example: with 3 items, a roll of 2 that equals the objective steps to 3, wraps to 0
			// and returns item 0.
			int randomIndex = Random.Range(0, list.Count);
			T result = list[randomIndex];
			// T is a class, so this compares references.
			if (result == objective.Value)
			{
				++randomIndex;
				if (randomIndex >= list.Count)
				{
					randomIndex = 0;
				}
				result = list[randomIndex];
			}
			return result;
		}

		public static T PickDifferent<T>(this List<T> originalList, List<T> alreadyChoosen) where T : class
		{
			if (originalList == null)
			{
				throw new System.ArgumentException("List must not be null");
			}
			// Works on a copy so the caller's list is untouched; the reverse loop keeps indices
			// valid while removing.
			List<T> choosenFromList = new List<T>(originalList);

			for (int i = choosenFromList.Count - 1; i >= 0; --i)
			{
				if (alreadyChoosen.Contains(choosenFromList[i]))
				{
					choosenFromList.RemoveAt(i);
				}
			}

			// Reached when every item was already chosen.
			if (choosenFromList.Count <= 0)
			{
				Debug.Log("There is not enough object to pick, return a target that's already been choosen");
				return originalList[Random.Range(0, originalList.Count)];
			}

			return choosenFromList[Random.Range(0, choosenFromList.Count)];
		}
	}
}
