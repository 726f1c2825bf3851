/*
 * Scrolls two pairs of foreground sprites left by a fixed step each frame while enabled. Each
 * sprite that leaves on the left is moved behind its partner, so the strip never ends. GameClass
 * switches this on and off through resumeScrolling and pauseScrolling.
 */
using UnityEngine;

public class FrontScroll : MonoBehaviour {

	Transform bush1;
	Transform bush2;
	Transform green1;
	Transform green2;
	
	float scrollSpeed = 0.0525f;
	
	float bushOffSet = 22.2f;
	float greenOffSet = 12.63f; 
	
	bool canScroll;
	
	
	void Start () {
		bush1 = GameObject.Find("bush1").transform;
		bush2 = GameObject.Find("bush2").transform;
		
		green1 = GameObject.Find("greenStuff1").transform;
		green2 = GameObject.Find("greenStuff2").transform;
	}
	
	public void resumeScrolling(){
		canScroll = true;
	}
	
	public void pauseScrolling(){
		canScroll = false;
	}
	
	void Update () {
		if(canScroll){
		
			bush1.Translate(Vector3.left*scrollSpeed);
			bush2.Translate(Vector3.left*scrollSpeed);
		
			green1.Translate(Vector3.left*scrollSpeed);
			green2.Translate(Vector3.left*scrollSpeed);
		
			// A bush at or past -15.4 jumps to 22.2 units right of the other bush, so the two keep
			// alternating. The green pair works the same way with -10.52 and 12.63.
			if(bush1.position.x <= -15.4f){
				bush1.position = new Vector2(bush2.position.x+bushOffSet,bush1.position.y);
			}
		
			if(bush2.position.x <= -15.4f){
				bush2.position = new Vector2(bush1.position.x+bushOffSet,bush2.position.y);
			}
		
			if(green1.position.x <= -10.52f){
				green1.position = new Vector2(green2.position.x+greenOffSet,green1.position.y);	
			}
		
			if(green2.position.x <= -10.52f){
				green2.position = new Vector2(green1.position.x+greenOffSet,green2.position.y);	
			}
		}
	}
}
