/*
 * Converts between LevelValues, log4net Level objects and LevelIndices. Two lookup tables are
 * filled once by the static constructor before any method runs. Lookups with keys outside those
 * tables throw KeyNotFoundException.
 */
using System.Collections.Generic;
using log4net.Core;

namespace BelmeZa
{
    public static class LevelExtensions
    {
        private static readonly Dictionary<LevelValues, Level> mLevelMap;
        private static readonly Dictionary<Level, LevelIndices> mLevelIndicesMap;

        public static Level ToLevel (this LevelValues vLevelValue)
        {
            // LevelValues.Undefined maps to null, so ToLevel returns null for it instead of
            // throwing.
            return mLevelMap [vLevelValue];
        }

        public static LevelValues ToLevelValue (this Level vLevel)
        {
            // No table here: the integer is cast directly, which names a LevelValues member only
            // where its number equals log4net's.
            return (LevelValues)vLevel.Value;
        }

        public static bool IsDefined (this LevelValues vLevel)
        {
            return vLevel != LevelValues.Undefined;
        }

        public static LevelIndices ToLevelIndex (this Level vLevelIndex)
        {
            // Only Debug through Fatal are keys, so Level.All, Level.Off or a custom level throws.
            return mLevelIndicesMap [vLevelIndex];
        }

        static LevelExtensions ()
        {
            Dictionary<LevelValues, Level> levelMap = new Dictionary<LevelValues, Level> ();
            levelMap.Add (LevelValues.Undefined, null);
            levelMap.Add (LevelValues.All, Level.All);
            levelMap.Add (LevelValues.Debug, Level.Debug);
            levelMap.Add (LevelValues.Info, Level.Info);
            levelMap.Add (LevelValues.Warn, Level.Warn);
            levelMap.Add (LevelValues.Error, Level.Error);
            levelMap.Add (LevelValues.Fatal, Level.Fatal);
            levelMap.Add (LevelValues.Off, Level.Off);

            mLevelMap = levelMap;

			Dictionary<Level, LevelIndices> vLevelIndicesMap = new Dictionary<Level, LevelIndices> ();
			vLevelIndicesMap.Add (Level.Debug, LevelIndices.Debug);
			vLevelIndicesMap.Add (Level.Info, LevelIndices.Info);
			vLevelIndicesMap.Add (Level.Warn, LevelIndices.Warn);
			vLevelIndicesMap.Add (Level.Error, LevelIndices.Error);
			vLevelIndicesMap.Add (Level.Fatal, LevelIndices.Fatal);

			mLevelIndicesMap = vLevelIndicesMap;
        }
    }
}
