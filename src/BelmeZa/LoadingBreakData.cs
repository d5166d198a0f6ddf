/*
 * Groups a screen's RData, an argument object and a callback taking a UIScreen into one internal
 * record, so the three can be stored and passed together.
 */
namespace BelmeZa
{
	using UnityEngine;
	using UnityEngine.UI;
	using System;
	using System.Collections.Generic;

	using EventMap		= System.Collections.Generic.Dictionary<BelmeZa.UIScreen, System.Collections.Generic.List<System.Action<BelmeZa.UIScreen>>>;

	using AllalorTools;

	internal class LoadingBreakData
	{
		public RData m_Screen;
		public object m_Args;
		public Action<UIScreen> m_Callback;

		/// <summary>
		/// Stores the values as given, with no null checks.
		/// </summary>
		public LoadingBreakData( RData aScreen, object aArgs, Action<UIScreen> aCallback )
		{
			this.m_Screen = aScreen;
			this.m_Args = aArgs;
			this.m_Callback = aCallback;
		}
	}
}
