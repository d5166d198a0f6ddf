/*
 * Panel showing the best (lowest) shot count, sliding in and out through the base widget. The text
 * is refreshed when the counter reports a best and is cleared while none has been recorded.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MinigameGravity
{
    public class LowestShotCountUi : LauncherUiWidget
    {
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private LowestShotCount lowestShotCount;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Text hitCountText;

        public override void Show()
        {
            SlideIn();
        }

        public override void Hide()
        {
            SlideOut();
        }

        /// <summary>
        /// Refreshed only on LowestShotCountChanged, which LowestShotCount raises in Start and
        /// after saving a new best.
        /// </summary>
        private void Awake()
        {
            lowestShotCount.LowestShotCountChanged += OnLowestShotCountChanged;
        }

        private void OnLowestShotCountChanged(LowestShotCount highestHitCount)
        {
            if (highestHitCount.LowestCount.HasValue)
            {
                hitCountText.text = highestHitCount.LowestCount.Value.ToString();
            }
            else
            {
                hitCountText.text = string.Empty;
            }
        }
    }
}
