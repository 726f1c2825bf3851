/*
 * Drives the player's physics body. The first tap in a prepared run starts it through
 * GameClass.startGame, and each press gives one jump. The body tilts with its vertical speed, and
 * reaching the floor stops it and opens the score pop-up. GameClass calls hide, resetPony,
 * initPony and ponyCrashed to move it between states.
 */
using UnityEngine;

public class Pony : MonoBehaviour {

	bool gameStarted;
	
	public bool crashed;
	
	float jumpForce = 16f;
	
	bool canJump;
	bool reachedBottom;
	Vector2 startPosition;
	Animator myAnim;
	
	bool allowedTapping;
	
	bool buttonPressed;
	
	GameClass gameRef;
	
	void Start () {
		//starta alltid paused
		rigidbody.Sleep();
		startPosition = transform.position;
		gameRef = GameObject.Find("GameClass").GetComponent<GameClass>();
		hide();
		
		myAnim = this.transform.GetChild(0).GetComponent<Animator>();
	}
	
	public void hide(){
		this.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -10 ;
		rigidbody.Sleep();
		rigidbody.isKinematic = true;
		allowedTapping = false;
		canJump = false;
	}
	
	public void initPony(){
		canJump = true;
		rigidbody.WakeUp();
	}
	
	public void resetPony(){
		this.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder =  -4;
		rigidbody.Sleep();
		transform.position = startPosition;
		transform.rotation = Quaternion.Euler(0, 0, 0);
		rigidbody.isKinematic = false;
		gameStarted = false;
		reachedBottom = false;
		crashed = false;
		myAnim.enabled = true;
		allowedTapping = true;
	}
	
	void Update(){
		// R restarts the run straight away, and does nothing on the title screen.
		if(Input.GetKeyUp(KeyCode.R) && gameRef.inGame){
			gameRef.initGame();
		}
		if(allowedTapping){
			if(Input.GetMouseButtonDown(0)){
				if(!gameStarted){
					gameStarted = true;
					gameRef.startGame();
				}
				// buttonPressed is cleared only when the button is released, so holding it down
				// gives one jump.
				if(canJump && !buttonPressed){
					buttonPressed = true;
					ponyJump();
				}
			}
		}
		
		
		if(Input.GetMouseButtonUp(0)){
			buttonPressed = false;	
		}
		
		if(canJump || crashed){
			// Rising faster than 5 tilts the body up 5 degrees per frame, to at most 25. Otherwise
			// it turns down 1.5 degrees per frame. Since eulerAngles wraps below 0 to 360, once
			// the angle falls into 290 to 312 it is held at 310, which is -50 degrees.
			if(rigidbody.velocity.y>5){
				if(transform.eulerAngles.z<25){
					transform.Rotate(0,0,5);
				}
				if(transform.eulerAngles.z>=25){
					transform.rotation = Quaternion.Euler(0, 0, 25);	
				}
			}else{
				if(transform.eulerAngles.z>=290 && transform.eulerAngles.z <= 312){
					transform.rotation = Quaternion.Euler(0, 0, 310);
				}else{
					transform.Rotate(0,0,-1.5f);	
				}
			}
		}
		
		if(transform.position.y<=-5.1f && !reachedBottom){
			reachedBottom = true;
			ponySleep();
			rigidbody.isKinematic = true;
			if(!crashed){
				gameRef.crashed();
			}
		}
	}
	
	void ponySleep(){
		rigidbody.Sleep();
		gameRef.initPopUp();
		
	}
	
	public void ponyCrashed(){
		allowedTapping = false;
		crashed = true;
		canJump = false;
		myAnim.enabled = false;
	}
	
	void ponyJump(){
		if(transform.position.y<5.6f){
			gameObject.GetComponent<AudioSource>().Play();
			// Zeroing the velocity first gives every jump the same height, whatever the fall
			// speed.
			rigidbody.velocity = new Vector3(0,0,0);
			rigidbody.AddForce(Vector3.up*jumpForce,ForceMode.Impulse);
		}
	}
}
