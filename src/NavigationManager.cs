/*
 * Keeps a back-history of the screens and scenes the app leaves and replays it on demand. Init
 * hooks the ScreenManager change events. When a screen change begins, the old screen is pushed.
 * When a level change begins, the loaded scene, looked up in ESceneMap, is pushed. Neither is
 * pushed when GoBack or GoHome started the change, which they signal with mIsGoingBack.
 * IsNavigating turns true on a level change or GoHome and stays true until a level-changed or
 * screen-change-end event clears it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using BelmeZa;
using UnityEngine;

public class NavigationManager : MonoSingleton<NavigationManager> {
    private bool mIsNavigating;
    private List<RData> mNavigationHistory = new List<RData>();

    /// <summary>
    /// Set by GoBack and GoHome and cleared by the next screen-change-begin or level-change
    /// handler, so the change they start adds nothing to the history.
    /// </summary>
    private bool mIsGoingBack;

    public bool IsNavigating {
        get { return mIsNavigating; }
        private set { mIsNavigating = value; }
    }

    protected override void Init() {
        ScreenManager.OnLevelChange += OnLevelChange;
        ScreenManager.OnLevelChanged += OnLevelChanged;
        
        ScreenManager.OnScreenChangeBegin += OnScreenChangeBegin;
        ScreenManager.OnScreenChangeEnd += OnScreenChangeEnd;
    }

    private void OnScreenChangeRequest(RData aOldData) {
        Debug.Log("Screen change requested. Old: " + aOldData);
        IsNavigating = true;
    }

    private void OnLevelChange(string aNewLevelName) {
        Debug.Log("OnLevelChange");
        // The scene being left is pushed, as for screens. A change started by GoBack must not push
        // it, or the history would grow again on every back step.
        if (!mIsGoingBack && !String.IsNullOrEmpty(aNewLevelName)) {
            RData currentRData = null;
            // The first entry whose name equals the loaded scene wins; with no match, nothing is
            // pushed and only a warning is logged.
            foreach (EScene e in Enum.GetValues(typeof(EScene))) {
                if (ESceneMap.GetValue(e).name == Application.loadedLevelName) {
                    currentRData = ESceneMap.GetValue(e);
                    break;
                }
            }
            
            if (currentRData == null) {
                Debug.LogWarning("Scene " + Application.loadedLevelName + " not found in ESceneMap!");
            } else {
                mNavigationHistory.Add(currentRData);    
            }
        }
        
        mIsGoingBack = false;
        IsNavigating = true;
    }

    private void OnLevelChanged(string aLevelName) {
        IsNavigating = false;
    }

    protected override void OnDestroy() {
        ScreenManager.OnLevelChange -= OnLevelChange;
        ScreenManager.OnLevelChanged -= OnLevelChanged;

        ScreenManager.OnScreenChangeBegin -= OnScreenChangeBegin;
        ScreenManager.OnScreenChangeEnd -= OnScreenChangeEnd;
    }

    private void OnScreenChangeBegin(RData aOldData, RData aNewData) {
        Debug.Log("Navigating. Old: " + aOldData + "; New: " + aNewData);
        if (!mIsGoingBack && aOldData != null) {
            mNavigationHistory.Add(aOldData);
        }

        mIsGoingBack = false;
    }

    private void OnScreenChangeEnd(RData aOldData, RData aNewData) {
        Debug.Log("Screen change end. Old: " + aOldData + "; New: " + aNewData);
        IsNavigating = false;
    }

    public bool CanGoBack {
        get { return mNavigationHistory.Count > 0; }
    }

    public void GoBack() {
        if (mNavigationHistory.Count > 0) {
            mIsGoingBack = true;

            // Example: with history [A, B], GoBack pops B and loads it, and the flag keeps the
            // resulting change from being pushed, leaving [A]. The entry is removed before its
            // type is checked, so an unsupported entry is dropped with only an error logged.
            RData previous = mNavigationHistory[mNavigationHistory.Count - 1];
            mNavigationHistory.RemoveAt(mNavigationHistory.Count - 1);
            Debug.Log("Going back. Current history: " + GetHistoryString());

            if (previous.type == typeof(GameObject)) {
                ESceneMap.Value.VrLoadScene(rdata: previous);
            } else if (previous.type == typeof(UnityEngine.Object)) {
                ESceneMap.Value.VrLoadScene(rdata: previous);
            } else {
                Debug.LogError(string.Format("Unsupported RData type ({0}) found in navigation history.", previous.type), this);
            }
        } else {
            Debug.LogWarning("Can't go back any further", this);
        }
    }

    public void GoHome() {
        IsNavigating = true;
        // The history is cleared first and the flag set, so the screen left on the way to the main
        // menu is not pushed and the history stays empty.
        ResetHistory();
        mIsGoingBack = true;
        DeviceManager.Instance.SetScreenToPortrait();
        ScreenManager.Instance.ChangeScreen(
            EScreenMap.Value[EScreen.MainMenu].m_Screen
        );
    }

    public void ResetHistory() {
        Debug.Log("Resetting navigation history");
        mNavigationHistory.Clear();
    }

    /// <summary>
    /// Lists entries oldest first, comma-separated; an empty history gives an empty string.
    /// </summary>
    public string GetHistoryString() {
        var str = new System.Text.StringBuilder();
        for (var i = 0; i < mNavigationHistory.Count; i++) {
            if (i > 0) {
                str.Append(", ");
            }

            str.Append(mNavigationHistory[i].ResourcesName);
        }

        return str.ToString();
    }
}
