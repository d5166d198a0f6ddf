/*
 * Queues popup requests by priority and shows only the queue's first entry on the Popup screen
 * layer. Adding or removing an entry re-sorts the queue, and mIsFirstPopupInvalid marks when the
 * head may differ from what is displayed. RefreshDisplayedPopup then hides the layer, shows the
 * new head and raises PopupChanged. Closing with a default or tagged command only runs that
 * command and does not itself remove the popup. It falls back to closing the head when there is no
 * command to run.
 */
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

public class PopupManager : MonoSingleton<PopupManager>
{
    public RData m_PopupPrefab;

    private PopupData mCurrentPopup;
    private List<PopupData> mPopupQueue = new List<PopupData>();

    private ScreenManager.Layer mPopupLayer;
    /// <summary>
    /// True when the head must be re-shown; ChangeCurrentPopup still ignores a head that equals the
    /// current popup.
    /// </summary>
    private bool mIsFirstPopupInvalid;

    public event PopupChangedHandler PopupChanged;

    public delegate void PopupChangedHandler(PopupData aPopup);

    public bool IsDisplayingPopup
    {
        get { return mCurrentPopup != null; }
    }

    private PopupData FirstPopupInQueue
    {
        get { return mPopupQueue.Count > 0 ? mPopupQueue[0] : null; }
    }

    protected override void Init()
    {
        mPopupLayer = ScreenManager.Instance.GetLayerByName("Popup");
    }

    public void ShowPopup(PopupData aPopupData)
    {
        if (aPopupData != null)
        {
            AddPopupToQueue(aPopupData);
        }
        else
        {
            Debug.LogError("Trying to show Popup with null data!");
        }
    }

    public void CloseCurrentPopup()
    {
        if (mPopupQueue.Count > 0)
        {
            RemovePopupFromQueue(FirstPopupInQueue);
        }
    }

    public void CloseCurrentPopupWithDefaultCommand()
    {
        if (mCurrentPopup != null)
        {
            // DefaultCommand is used only when it is below the command count; otherwise the first
            // command runs.
            if ((mCurrentPopup.CommandList != null) && (mCurrentPopup.CommandList.Count > mCurrentPopup.DefaultCommand))
            {
                mCurrentPopup.CommandList[mCurrentPopup.DefaultCommand].Command();
            }
            else if ((mCurrentPopup.CommandList != null) && (mCurrentPopup.CommandList.Count > 0))
            {
                mCurrentPopup.CommandList[0].Command();
            }
            else
            {
                CloseCurrentPopup();
            }
        }
    }

    public void CloseCurrentPopupWithTaggedCommand(string aTag)
    {
        if (mCurrentPopup != null)
        {
            if ((mCurrentPopup.CommandList != null) && mCurrentPopup.CommandList.Exists(a => a.Tag == aTag))
            {
                // A tag not found in CommandList falls through to closing the popup.
                mCurrentPopup.CommandList.Find(a => a.Tag == aTag).Command();
            }
            else
            {
                CloseCurrentPopup();
            }
        }
    }

    public void ClosePopup(PopupData aPopupData)
    {
        RemovePopupFromQueue(aPopupData);
    }

    public void CloseAllPopup()
    {
        ClearQueue();
    }

    private void AddPopupToQueue(PopupData aPopupData)
    {
        // Rejects the same instance, or any popup equal to a queued one by PopupData.Equals.
        if ((mPopupQueue.Find(aData => aData.Equals(aPopupData)) != null) || mPopupQueue.Contains(aPopupData))
            return;

        mPopupQueue.Add(aPopupData);

        SortQueueByPriority();
    }

    private void RemovePopupFromQueue(PopupData aPopupData)
    {
        if (aPopupData != null && mPopupQueue.Remove(aPopupData))
        {
            SortQueueByPriority();
        }
    }

    private void ClearQueue()
    {
        mPopupQueue.Clear();
        mIsFirstPopupInvalid = true;

        RefreshDisplayedPopup();
    }

    private void SortQueueByPriority()
    {
        if (mPopupQueue.Count > 1)
        {
            PopupData lastPopup = mCurrentPopup;

            // Sorts the highest Priority value first. List.Sort is not stable, so popups of equal
            // priority may change order. Example: while A shows at normal priority, adding a
            // higher-priority B gives [B, A]; the head now differs from A, so B replaces A on
            // screen.
            mPopupQueue.Sort((a, b) => b.Priority.CompareTo(a.Priority));

            mIsFirstPopupInvalid = lastPopup != FirstPopupInQueue;
        }
        else
        {
            // With one entry or none, the head is always re-checked, so the last removal clears
            // the display and the first add shows its popup.
            mIsFirstPopupInvalid = true;
        }

        RefreshDisplayedPopup();
    }

    private void RefreshDisplayedPopup()
    {
        if (mIsFirstPopupInvalid)
        {
            ChangeCurrentPopup(FirstPopupInQueue);

            mIsFirstPopupInvalid = false;
        }
    }

    private void ChangeCurrentPopup(PopupData aPopupData)
    {
        if (aPopupData == mCurrentPopup)
            return;

        if (mPopupQueue.Count == 0)
        {
            // An empty queue forces null, so the layer is hidden, nothing is shown and listeners
            // receive null.
            aPopupData = null;
        }

        HidePopup();

        mCurrentPopup = aPopupData;
        
        DisplayPopup(aPopupData);
        if (PopupChanged != null)
        {
            PopupChanged(aPopupData);
        }
    }

    private void HidePopup()
    {
        ScreenManager.Instance.HideScreenLayer(mPopupLayer);
    }

    private void DisplayPopup(PopupData aPopupData)
    {
        if (aPopupData != null)
        {
            // A popup's own prefab takes precedence over m_PopupPrefab.
            RData popup = aPopupData.PopupPrefab ?? m_PopupPrefab;

            ScreenManager.Instance.ShowScreen(popup, aPopupData, ScreenManager.Instance.GetLayerByName("Popup"));
        }
    }

    private void Update()
    {
    }
}
