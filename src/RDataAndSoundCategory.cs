/*
 * Serializable, non-generic form of RDataAndEnum bound to the SoundCategory enum.
 */
using System;
using BelmeZa;

[Serializable]
public class RDataAndSoundCategory : RDataAndEnum<SoundCategory>
{
    
}
