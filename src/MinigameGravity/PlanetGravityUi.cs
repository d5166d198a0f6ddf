/*
 * Panel showing the current planet's title and real gravity, sliding in and out through the base
 * widget.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameGravity
{
    public class PlanetGravityUi : LauncherUiWidget
    {
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private MinigameConfig config;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Text title;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Text content;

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
            config.ConfigChanged += OnConfigChanged;
        }

        /// <summary>
        /// Runs only on ConfigChanged, which is raised when a configuration is applied, not when it
        /// is merely sampled. RealGravity uses the "N" format, so 9.807 shows as 9.81 in a culture
        /// with two decimal places.
        /// </summary>
        private void OnConfigChanged(ConfigChangedArgs configChangedArgs)
        {
            title.text = Localization.Get(configChangedArgs.Config.PlanetGravityTitleId);
            content.text = configChangedArgs.Config.RealGravity.ToString("N");
        }
    }
}
