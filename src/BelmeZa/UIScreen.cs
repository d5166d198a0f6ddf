using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BelmeZa
{
    /// <summary>
    /// A screen that ScreenManager shows on a layer: it gets its arguments through InitInfos, and
    /// its raycasters follow whether the screen takes input.
    /// </summary>
    public class UIScreen : UnityBehaviour
    {
        public List<Camera> m_ScreenCameras = new List<Camera>();

        /// <summary>The screen's raycasters, found again on each read.</summary>
        public BaseRaycaster[] BaseRaycastersRefresh
        {
            get { return GetComponentsInChildren<BaseRaycaster>(true); }
        }

        public virtual void InitInfos(object aInfos)
        {
        }
    }

    /// <summary>
    /// The screen shown while a level changes: its intro plays, it loads what the next screen
    /// needs, and EndLoading lets ScreenManager load the level.
    /// </summary>
    public class UIScreenLoading : UIScreen
    {
        public RData m_NextScreen;
        public RData m_PreviousScreen;

        public bool IsLoadingDone { get; private set; }

        public virtual Coroutine StartIntro()
        {
            return StartCoroutine(PlayIntro());
        }

        private System.Collections.IEnumerator PlayIntro()
        {
            yield return null;
            OnAnimationDoneCall(true);
        }

        protected virtual void OnAnimationDoneCall(bool aIsIntro)
        {
        }

        /// <summary>The outro has played: called by ScreenManager once the level is loaded.</summary>
        internal void OnOutroDone()
        {
            OnAnimationDoneCall(false);
        }

        public void EndLoading()
        {
            IsLoadingDone = true;
        }
    }

    public class ScreenInfos
    {
        public UIScreen m_UIScreen;
        public RData m_RData;
        public bool m_AllowInput;
    }
}
