/*
 * Keeps the player's score for one alignment run between zero and the configured maximum, and
 * keeps a best score stored through a player preference. Points come in through the two AddPoints
 * interface methods, which look up the amount for each action in the config. Each gain updates the
 * stored best when it is beaten. LandingType and LandingResultString read the current score back
 * to classify the landing and pick its localized text. NullAddPoints implements the same interface
 * and does nothing.
 */
using BelmeZa;
using System;
using UnityEngine;

namespace MinigameAlignment
{
	public class NormalPlayerScore : UnityBehaviour, AddPoints
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private AlignmentMinigameConfig config;

		[SerializeField]
		private LocalizableString goodLandingString;

		[SerializeField]
		private LocalizableString averageLandingString;

		[SerializeField]
		private LocalizableString badLandingString;


		private int currentScore = 0;

		private PlayerPrefInt highestScore = new PlayerPrefInt("AlignmentGameHighestScore");

		public int CurrentScore
		{
			get { return currentScore; }
		}

		public int HighestScore
		{
			get { return highestScore.ValueOrDefault(0); }
			set { highestScore.Save(value); }
		}

		public bool MaximumScoreReached
		{
			get { return currentScore >= config.PointConfig.MaximumPoints; }
		}

		public string LandingResultString
		{
			get
			{
				switch (LandingType)
				{
					case global::MinigameAlignment.LandingType.Good:
						return goodLandingString.LocalizedString;
					case global::MinigameAlignment.LandingType.Average:
						return averageLandingString.LocalizedString;
					case global::MinigameAlignment.LandingType.Bad:
						return badLandingString.LocalizedString;
					default:
						throw new Exception("Could not find landing result string");
				}
			}
		}

		public LandingType LandingType
		{
			get
			{
				// Bad is tested first, so Good needs exactly MaximumPoints, which can be reached
				// because AddPoints clamps gains to it. Example with threshold 50 and maximum 100:
				// 40 is Bad, 70 is Average and 100 is Good.
				if (CurrentScore < config.PointConfig.PointsTresholdForAverageLanding)
				{
					return global::MinigameAlignment.LandingType.Bad;
				}
				else if (CurrentScore == config.PointConfig.MaximumPoints)
				{
					return global::MinigameAlignment.LandingType.Good;
				}
				else
				{
					return global::MinigameAlignment.LandingType.Average;
				}
			}
		}


		public void ResetCurrentScore()
		{
			currentScore = 0;
		}

		public void AddPointsLookTarget()
		{
			AddPoints(config.PointConfig.PointsPerSuccessfulLookTarget);
		}

		public void AddPointsForLeverPressed()
		{
			AddPoints(config.PointConfig.PointsPerSuccessfulLeverPressed);
		}

		private void AddPoints(int points)
		{
			Debug.Log("Added points. Points added : " + points + ". Total points : " + currentScore);

			// Clamping keeps the score in 0..MaximumPoints even for negative amounts. With maximum
			// 100, 95 + 10 gives 100 and 5 - 10 gives 0.
			currentScore = Mathf.Clamp(currentScore + points, 0, config.PointConfig.MaximumPoints);

			// Only a strictly higher score writes the stored best, so equalling it causes no save.
			if (currentScore > HighestScore)
			{
				HighestScore = currentScore;
			}
		}
	}

	public class NullAddPoints : AddPoints
	{
		public void AddPointsLookTarget()
		{
			// Do nothing
		}

		public void AddPointsForLeverPressed()
		{
			// Do nothing
		}
	}
}
