/*
 * Cycles launcher UI widgets for the current gravity-minigame state. Each state change selects the
 * AlternatingItem configured for that state, hides every widget found in the scene, and shows the
 * item's first widget. From then on, Update counts down switchInterval and, each time it runs out,
 * steps to the item's next widget, wrapping around at the end.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    [Serializable]
    public class AlternatingItem
    {
        public List<LauncherUiWidget> widgets;
        public MinigameGravityState GravityState;
    }

    public class AlternateUi : UnityBehaviour
    {
        // Dependencies
        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Minigame minigame;

        /// <summary>
        /// Every widget in the scene, used only to hide them all; the items hold the per-state
        /// subsets.
        /// </summary>
        [SerializeField] [SerializationOptions(FindAll = true, RequireNotNull = true)]
        private List<LauncherUiWidget> widgets;

        [SerializeField] private List<AlternatingItem> items;
        [SerializeField] private float switchInterval;

        // State
        private LauncherUiWidget currentWidget;
        private AlternatingItem currentItem;
        private float timeLeft;
        private int currentIndex;

        // Monobehaviour
        private void Update()
        {
            CheckTimerExpired();
            timeLeft -= Time.deltaTime;
        }

        private void CheckTimerExpired()
        {
            if (timeLeft <= 0)
            {
                // Example: an item with three widgets and switchInterval 2 shows widget 0, then
                // widget 1 after two seconds, widget 2 after four, and widget 0 again after six.
                IncrementUiIndex();
                ResetTimer();

                // With one widget, or two neighbouring entries that are the same widget, the step
                // leaves the same widget showing, so hiding and reshowing is skipped.
                if (HasWidgetChanged())
                {
                    HideAllWidgets();
                    ShowCurrentWidget();
                }
            }
        }

        private void IncrementUiIndex()
        {
            // The modulo wraps to 0 after the last entry; an item with a single widget always
            // stays at index 0.
            currentIndex = (currentIndex + 1) % currentItem.widgets.Count;
        }

        private void ResetTimer()
        {
            timeLeft = switchInterval;
        }

        private bool HasWidgetChanged()
        {
            return CurrentWidget() != currentWidget;
        }

        private LauncherUiWidget CurrentWidget()
        {
            return currentItem.widgets[currentIndex];
        }

        private void ShowCurrentWidget()
        {
            currentWidget = currentItem.widgets[currentIndex];
            CurrentWidget().Show();
        }

        private void ChangeItem(MinigameGravityState GravityState)
        {
            HideAllWidgets();
            currentItem = FindItem(GravityState);
            timeLeft = switchInterval;
            currentIndex = 0;
            ShowCurrentWidget();
        }

        private void HideAllWidgets()
        {
            for (int i = 0; i < widgets.Count; i++)
            {
                widgets[i].Hide();
            }
        }

        private AlternatingItem FindItem(MinigameGravityState GravityState)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GravityState == GravityState)
                {
                    return items[i];
                }
            }

            // Each state that reaches ChangeItem needs a matching item, or this throws.
            throw new Exception("Cannot find item for state " + GravityState);
        }

        // Handlers
        private void Awake()
        {
            minigame.StateChanged += MinigameOnStateChanged;
        }

        private void MinigameOnStateChanged(MinigameGravityState minigameGravityState)
        {
            ChangeItem(minigameGravityState);
        }
    }
}
