using UnityEngine;
using BelmeZa;

/// <summary>
/// Special Ambience Music for the sequence minigame.
/// Overrides SoundBanksLoaded to not do anything, which
/// prevents the Detective's Journal from playing at the beginning.
/// The sequence minigame manages it's own logic.
/// </summary>
public class SequenceAmbienceMusic : AmbienceMusic {

   /// <summary>
   /// do nothing on load/look back
   /// </summary>
   /// <param name="loadedBankInfos"></param>
   protected override void SoundBanksLoadedCallback(SoundBankInfo loadedBankInfos) {
   }

}
