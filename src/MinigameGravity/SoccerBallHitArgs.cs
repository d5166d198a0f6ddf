using UnityEngine;

namespace MinigameGravity
{
    /// <summary>
    /// What a soccer ball hit: the ball, the kind of thing hit (from its tag), whether it was the
    /// ball's first hit, and the object hit.
    /// </summary>
    public class SoccerBallHitArgs
    {
        public SoccerBall SoccerBall;
        public SoccerBallTargetType TargetType;
        public bool IsFirstHit;
        public GameObject OtherObject;
    }
}
