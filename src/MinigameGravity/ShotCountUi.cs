/*
 * Panel showing the shots fired in the current round, sliding in and out through the base widget.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MinigameGravity
{
    public class ShotCountUi : LauncherUiWidget
    {
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private LowestShotCount lowestShotCount;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Text hitCountText;

        public override void Show()
        {
            SlideIn();
        }

        public override void Hide()
        {
            SlideOut();
        }

        private void Awake()
        {
            // LowestShotCount raises this in Start, on each launch and on a reset from a nonzero
            // count, so the text tracks the running count.
            lowestShotCount.ShotCountChanged += OnShotCountChanged;
        }

        private void OnShotCountChanged(LowestShotCount highestHitCount)
        {
            hitCountText.text = highestHitCount.CurrentCount.ToString();
        }
    }
}
