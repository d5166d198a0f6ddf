/*
 * At startup, hooks the plate's exit button to loading the Museum scene and its reset button to
 * the sequence game, then sets the BehindPlate floor type.
 */
using BelmeZa;
using UnityEngine;

public class PlateStateHandler : UnityBehaviour {

   [SerializeField]
   [SerializationOptions(RequireNotNull = true, AutoInject = true)]
   private Plate.PlateAdapter plate;
   public void Start() {
      BindPlateEvents();
      plate.ChangeFloorPlateType(Plate.FloorPlateType.BehindPlate);
   }

   private void BindPlateEvents() {
      plate.ExitPressed += OnExitPressed;
      // Binds to whichever MinigameSequence instance exists when Start runs.
      plate.ResetPressed += MonoSingleton<MinigameSequence>.Instance.ResetGame;
   }

   private void OnExitPressed() {
      LevelUtil.LoadLevel(ESceneMap.Value, EScene.Museum);
   }
}
