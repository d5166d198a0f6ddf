/*
 * Panel showing how many targets remain, sliding in and out through the base widget.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MinigameGravity
{
    public class RemainingTargetsLeftUi : LauncherUiWidget
    {
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private TargetSpawner spawner;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Text RemainingTargetCountText;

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
            // The text changes only when the spawner reports a new count, so it keeps its scene
            // value until the first report.
            spawner.RemainingTargetCountChanged += SpawnerOnRemainingTargetCountChanged;

        }

        private void SpawnerOnRemainingTargetCountChanged(int remainingCount)
        {
            RemainingTargetCountText.text = remainingCount.ToString();
        }
    }
}
