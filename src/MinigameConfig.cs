using BelmeZa;
using UnityEngine;

/// <summary>
/// The design config for various minigame things, including movies, and timers.
/// </summary>
public class MinigameConfig : MonoSingleton<MinigameConfig> {
   /// <summary>
   /// You can see what the cutting position
   /// of the shuttle is based of this value.
   /// </summary>
   [SerializeField]
   public float MovieCutPosition;

   /// <summary>
   /// Dot threshold for starting the engine
   /// </summary>
   [SerializeField]
   public float StartEngineDot = 0.8f;

   /// <summary>
   /// Dot threshold for takeoff
   /// </summary>
   [SerializeField]
   public float TakeoffDot = 0.8f;

   /// <summary>
   /// Dot threshold for removing boosters
   /// </summary>
   [SerializeField]
   public float RemoveBoosterDot = 0.8f;

   /// <summary>
   /// Field on how long we care about a new phase
   /// </summary>
   [SerializeField]
   public float PhaseStartTooltipTimer = 3f;

   /// <summary>
   /// Field for how long we care about tooltips during states.
   /// </summary>
   [SerializeField]
   public float StateHelpTimer = 3f;

   /// <summary>
   /// No setup needed; all values come from the serialized fields.
   /// </summary>
   protected override void Init() {}
}
