/*
 * Sets a random swipe challenge and judges touches against it, one record per finger id. Start
 * picks a direction and a finger count and writes the prompt to a Text on the same object. Each
 * frame, Update passes every touch to EvaluateSwipeDirection and then judges all the records. The
 * challenge ends with a swipeFail or swipeSuccess message, and after that isDone stops all
 * processing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwipeDetector : MonoBehaviour {

	public enum ESwipeDirection
	{
		NO_SWIPE,
		LEFT,
		RIGHT,
		UP,
		DOWN
	};
	
	public class SwipeTrackingInfo
	{
		public bool isSwipe;
		public float fingerStartTime;
		public ESwipeDirection lastSwipeDirection;
		public Vector2 fingerStartPos = Vector2.zero;
		public Vector2 swipeType = Vector2.zero;
	}
	
	private bool isDone = false;
	
	private Dictionary<int, SwipeTrackingInfo> trackingInfos = new Dictionary<int, SwipeTrackingInfo>();
	
	
	private float maxSwipeTime = 1.0f;
	private float minSwipeDist = 0.3f;
	private int fingerQuantity = 2;
	private ESwipeDirection desiredSwipeDirection = ESwipeDirection.LEFT;
	
	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the maximum, so the count is 1 to 3 fingers and the
		// direction is enum values 1 to 4 (LEFT to DOWN), never NO_SWIPE.
		fingerQuantity = Random.Range(1, 4);
		desiredSwipeDirection = (ESwipeDirection)Random.Range(1, 5);
		UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
		text.text = "Please swipe " + desiredSwipeDirection + " with " + fingerQuantity + " finger(s)";
	}
	
	// Update is called once per frame
	void Update () {
		if (isDone)
		{
			return;
		}
		
		foreach (Touch tap in Input.touches)
		{
			if (!trackingInfos.ContainsKey(tap.fingerId))
			{
				trackingInfos.Add(tap.fingerId, new SwipeTrackingInfo());
			}
			EvaluateSwipeDirection(tap,  trackingInfos[tap.fingerId]);
		}
		
		int correctSwipes = 0;
		bool hasFailedSwipe = false;
		foreach (SwipeTrackingInfo trackinginfo in trackingInfos.Values)
		{
			// A finger that has begun but not moved far enough is still NO_SWIPE, so it counts
			// neither way. A record fails once its start is 1 second old, even if it finished
			// correctly and is still held here.
			if (trackinginfo.isSwipe && Time.time - trackinginfo.fingerStartTime < maxSwipeTime)
			{
				//Swipe ok
				if (trackinginfo.lastSwipeDirection == desiredSwipeDirection)
				{
					correctSwipes++;
				}
				else if (trackinginfo.lastSwipeDirection != ESwipeDirection.NO_SWIPE)
				{
					hasFailedSwipe = true;
				}
				
			}
			else
			{
				// Time over or no swipe
				hasFailedSwipe = true;
			}
		}
		
		// Failure is checked first, so one wrong or extra finger outweighs enough correct ones.
		if (hasFailedSwipe || trackingInfos.Count > fingerQuantity)
		{
			trackingInfos.Clear();
			isDone = true;
			Debug.Log("Swipe failed!");
			gameObject.SendMessage("swipeFail");
		}
		else if(correctSwipes == fingerQuantity)
		{
			trackingInfos.Clear();
			isDone = true;

			Debug.Log("Swipe successful!");

			gameObject.SendMessage("swipeSuccess");
		}
	}
	
	void EvaluateSwipeDirection(Touch aTouch, SwipeTrackingInfo aTrackingInfo)
	{
		ESwipeDirection swipeDirection = ESwipeDirection.NO_SWIPE;
		switch (aTouch.phase)
		{
		case TouchPhase.Began:
			aTrackingInfo.isSwipe = true;
			aTrackingInfo.fingerStartTime = Time.time;
			
			aTrackingInfo.fingerStartPos = aTouch.position;
			
			break;
		case TouchPhase.Canceled:
			aTrackingInfo.isSwipe = false;
			aTrackingInfo.fingerStartPos = Vector2.zero;
			break;
		case TouchPhase.Moved: case TouchPhase.Ended:
			float gestureTime = Time.time - aTrackingInfo.fingerStartTime;
			// Distance is measured as a fraction of screen height. On a 1920-pixel-tall screen, a
			// swipe must exceed 0.3 × 1920 = 576 pixels.
			float gestureDist = (aTouch.position - aTrackingInfo.fingerStartPos).magnitude/Screen.height;
			
			if (aTrackingInfo.isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
			{
				Vector2 direction = aTouch.position - aTrackingInfo.fingerStartPos;
				aTrackingInfo.swipeType = Vector2.zero;
				// The dominant axis decides, and a tie goes vertical. For example, (-400, 100)
				// gives swipeType (-1, 0), which maps to LEFT.
				if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
				{
					aTrackingInfo.swipeType = Vector2.right * Mathf.Sign(direction.x);
				}
				else
				{
					aTrackingInfo.swipeType = Vector2.up * Mathf.Sign(direction.y);
				}
				
				
				swipeDirection = GetSwipeDirectionFromNormalizedV2(aTrackingInfo.swipeType);
			}
			
			
			break;
		}
		
		// Phases not handled above, such as Stationary, also reset the direction to NO_SWIPE here.
		aTrackingInfo.lastSwipeDirection = swipeDirection;
	}
	
	ESwipeDirection GetSwipeDirectionFromNormalizedV2(Vector2 aVector)
	{
		ESwipeDirection swipeDirection = ESwipeDirection.NO_SWIPE;
		if (aVector.x != 0)
		{
			swipeDirection = (aVector.x > 0) ? ESwipeDirection.RIGHT : ESwipeDirection.LEFT; 
		}
		
		if (aVector.y != 0)
		{
			swipeDirection = (aVector.y > 0) ? ESwipeDirection.UP : ESwipeDirection.DOWN; 
		}
		return swipeDirection;
	}
}
