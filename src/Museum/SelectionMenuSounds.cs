/*
 * Plays museum selection-menu sounds through static calls that read the singleton's serialized
 * choices. Each Sounds value is passed to AudioController as its enum member name, so those names
 * serve as the audio identifiers.
 */
using BelmeZa;

namespace Museum
{
    public class SelectionMenuSounds : AutoSingleton<SelectionMenuSounds>
    {
        [UnityEngine.SerializeField] private Sounds hoverSound;
        [UnityEngine.SerializeField] private Sounds selectionSound = Sounds.General_Museum_ModelSelection;

        public static void PlayModelHover()
        {
            AudioController.Play(SelectionMenuSounds.GetInstance().hoverSound.ToString());
        }

        public static void PlayModelSelection()
        {
            AudioController.Play(SelectionMenuSounds.GetInstance().selectionSound.ToString());
        }

        enum Sounds
        {
            General_Museum_ModelHover,
            General_Museum_ModelSelection
        }
    }
}
