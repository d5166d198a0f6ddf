/*
 * Tracks one constellation's input: a click counter that cycles and a hover flag, each of which
 * raises an event only when its value actually changes. Hover loss is deferred to the next Update,
 * so a hover enter arriving in between, such as moving between stars of the same constellation,
 * cancels it. When a loss does go through, the counter is also reset.
 */
using System;

namespace Skydome
{
    public class ConstellationInputState
    {
        private int triggerCount;

        private bool isHovered;

        private bool tryStopHover;

        public event Action<ConstellationInputState> TriggerCountChanged;

        public event Action<ConstellationInputState> HoverGained;

        public event Action<ConstellationInputState> HoverLost;

        public int TriggerCount
        {
            get
            {
                return this.triggerCount;
            }
            private set
            {
                if (this.triggerCount != value)
                {
                    this.triggerCount = value;
                    FunctionUtil.SafeInvoke(this.TriggerCountChanged, this);
                }
            }
        }

        public bool IsHovered
        {
            get
            {
                return this.isHovered;
            }
            private set
            {
                if (this.isHovered != value)
                {
                    this.isHovered = value;
                    if (value)
                    {
                        FunctionUtil.SafeInvoke(this.HoverGained, this);
                    }
                    else
                    {
                        FunctionUtil.SafeInvoke(this.HoverLost, this);
                    }
                }
            }
        }

        public void OnClick(ConstellationVisibilityConfiguration configuration)
        {
            // Cycles through 0 to HighestTriggerCount: with a highest count of 2, the counter goes
            // 0, 1, 2, 0.
            if (this.TriggerCount >= configuration.HighestTriggerCount)
            {
                this.TriggerCount = 0;
            }
            else
            {
                this.TriggerCount++;
            }
        }

        public void OnHoverEnter()
        {
            this.IsHovered = true;
            this.tryStopHover = false;
        }

        public void OnHoverLost()
        {
            // Only marks the loss; the next Update applies it unless OnHoverEnter clears the mark
            // first.
            this.tryStopHover = true;
        }

        public void Update()
        {
            this.LoseHover();
        }

        private void LoseHover()
        {
            if (this.tryStopHover)
            {
                this.tryStopHover = false; ;
                // Hover is cleared before the count is reset, so listeners receive HoverLost first
                // and then, if the count was non-zero, TriggerCountChanged.
                this.IsHovered = false;
                this.TriggerCount = 0;
            }
        }
    }
}
