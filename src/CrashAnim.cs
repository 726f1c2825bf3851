/*
 * Plays a short crash effect: init replays the animation and sound at the Pony's position, and
 * Update hides it off screen again after 13 frames.
 */
using UnityEngine;

public class CrashAnim : MonoBehaviour {

	private Animator crashAnim;
	private bool animStarted;
	private int myFrames;
	
	void Start () {
		crashAnim = this.gameObject.GetComponent<Animator>();
		crashAnim.enabled=false;
	}
	
	
	public void init(){
		myFrames = 0;
		// Restarts the current state at time 0, so each crash replays the clip from its start.
		crashAnim.Play(crashAnim.GetCurrentAnimatorStateInfo(0).nameHash,-1,0f);
		crashAnim.enabled = true;
		this.gameObject.GetComponent<AudioSource>().Play();
		animStarted = true;
		this.transform.position = (Vector2)GameObject.Find("Pony").transform.position;
	}
	
	void Update () {
		if(animStarted){
			myFrames++;
			if(myFrames>=13){
				reset();
			}
		}
	}
	
	public void reset(){
		animStarted = false;
		crashAnim.enabled = false;
		this.transform.position = new Vector2(-10f,-10f);
	}
	
	
	
}
