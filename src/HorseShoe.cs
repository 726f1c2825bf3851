/*
 * Moves a collectable horseshoe left while both canMove and canScroll hold. PipeHolder places it
 * and calls init, and the shoe schedules its own respawn after it leaves the screen or is picked
 * up.
 */
using UnityEngine;

public class HorseShoe : MonoBehaviour {

	public bool canMove;
	public bool canScroll;
	float scrollSpeed = 0.0525f;
	
	void Start () {
		
	}
	
	public void init(){
		canScroll = true;
		canMove = true;
	}
	
	// Update is called once per frame
	void Update (){
		if(canMove && canScroll){
			transform.Translate(Vector3.left*scrollSpeed);
		
			if(transform.position.x <= -4.4f){
				canScroll = false;
				float randomNum = Random.Range(5f,7f);
				Invoke("resetShoe",randomNum);
			}
		}
	}
	 
	void resetShoe(){
		// canMove is cleared when scrolling stops, so a respawn timer that runs out after a crash
		// or exit places nothing.
		if(canMove){
			GameObject.Find("PipeHolder").GetComponent<PipeHolder>().initHorseShoe();
		}
	}
	
	public void resetPos(){
		transform.position = new Vector2(-10,-10);
	}
	
	void OnTriggerEnter(Collider pony ){
		canScroll = false;
		resetPos();
	 
		float randomNum = Random.Range(3f,5f);
		Invoke("resetShoe",randomNum);
		
		gameObject.GetComponent<AudioSource>().Play();
		//trigger game effect
		GameObject.Find("GameClass").GetComponent<GameClass>().shoeCollected();
	}
}
