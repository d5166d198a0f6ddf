/*
 * Holds lists of bundle names and RData to preload and exposes them through virtual getters.
 * PreLoad and UnLoad start coroutines whose default bodies end immediately, and subclasses
 * override the internal bodies to do real work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrimaTools;
using BelmeZa;

public class PreloaderData : MonoBehaviour
{
	public List<string> m_BundleToOpen = new List<string>();
	public List<RData> m_DataToLoad = new List<RData>();
	
	public virtual List<RData> GetRDataToLoad()
	{
		return m_DataToLoad;
	}
	
	public virtual List<string> GetBundleToOpen()
	{
		return m_BundleToOpen;
	}
	
	public virtual Coroutine PreLoad()
	{
		// The returned Coroutine lets callers yield until preloading finishes.
		return this.StartCoroutineAdvanced(PreLoad_Internal());
	}
	
	protected virtual IEnumerator PreLoad_Internal()
	{
		yield break;
	}

	public virtual Coroutine UnLoad()
	{
		return this.StartCoroutineAdvanced(UnLoad_Internal());
	}

	protected virtual IEnumerator UnLoad_Internal()
	{
		yield break;
	}
}
