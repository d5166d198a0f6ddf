/*
 * Bundles the settings for moving a target between rotating points into one immutable value. Every
 * field is readonly and is set only by the constructor, in the same order as its parameters.
 */
using System.Collections.Generic;

namespace MinigameAlignment
{
	public struct RandomMoveTargetConfig
	{
		/// <summary>
		/// Readonly stops the list reference from being replaced, not its contents from being
		/// changed, since the struct holds the caller's list.
		/// </summary>
		public readonly List<RotatingPoint> RotatingPoints;
		public readonly NormalPlayerScore NormalPlayerScore;
		public readonly float FlightTime;
		public readonly float TotalTimeNextPoint;
		public readonly float RealMoveSpeed;
		public readonly float LerpSpeed;
		public readonly float MinPointSelectionDistance;
		public readonly float FadeOutTime;
		public readonly float ScoreInterval;
		public readonly float TotalNumberIntervals;

		public RandomMoveTargetConfig(
			List<RotatingPoint> rotatingPoints,
			NormalPlayerScore normalPlayerScore,
			float flightTime,
			float totalTimeNextPoint,
			float realMoveSpeed,
			float lerpSpeed,
			float minPointSelectionDistance,
			float fadeOutTime,
			float scoreInterval,
			float totalNumberIntervals
		)
		{
			RotatingPoints = rotatingPoints;
			NormalPlayerScore = normalPlayerScore;
			FlightTime = flightTime;
			TotalTimeNextPoint = totalTimeNextPoint;
			RealMoveSpeed = realMoveSpeed;
			LerpSpeed = lerpSpeed;
			MinPointSelectionDistance = minPointSelectionDistance;
			FadeOutTime = fadeOutTime;
			ScoreInterval = scoreInterval;
			TotalNumberIntervals = totalNumberIntervals;
		}
	}
}
