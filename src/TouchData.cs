/*
 * Holds the state of one touch or mouse swipe, with a running total of its duration.
 */
using UnityEngine;

public class TouchData{

	public Vector3 startVec;
	public Vector2 endPos = new Vector2(0,0);
	public bool mouseDown;
	public float swipeDuration;

	public void addSwipeduration(float addValue){
		
		swipeDuration = swipeDuration + addValue;
	}

}
