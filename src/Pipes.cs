/*
 * Scrolls one pipe left while its holder allows it. The pipe scores once when it passes -1.85 and
 * is handed back to PipeHolder for recycling at -4.4.
 */
using UnityEngine;

public class Pipes : MonoBehaviour {

	PipeHolder holderRef;
	float scrollSpeed = 0.0525f;
	
	public bool passed;
	bool canScroll;
	GameClass gameRef;
	
	void Start () {
		holderRef = transform.parent.GetComponent<PipeHolder>();
		gameRef = GameObject.Find("GameClass").GetComponent<GameClass>();
	}
	
	/// <summary>
	/// colorNum runs from 1 to 4 as PipeHolder passes it. Child 1 gets the upPipe sprite and child
	/// 0 the downPipe sprite.
	/// </summary>
	public void initPipesColor(int colorNum){
		Sprite upPipe = Resources.Load("u"+colorNum,typeof(Sprite))as Sprite;
		Sprite downPipe = Resources.Load("d"+colorNum,typeof(Sprite))as Sprite;
	
		transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = upPipe;
		transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = downPipe;
	}

	
	
	// Update is called once per frame
	void Update () {
		if(canScroll){
			transform.Translate(Vector3.left*scrollSpeed);
	
			// PipeHolder.setPipe clears passed every time it places the pipe, so each placement
			// scores once.
			if(!passed){
				if(this.transform.position.x <= -1.85f){
					passed = true;
					gameObject.GetComponent<AudioSource>().Play();	
					gameRef.pipePassed();
				}
			}
		
			if(transform.position.x <= -4.4f){
				holderRef.shiftPipe();
			}
		}
	}
	
	public void setScrollState(bool scrollState){
		canScroll = scrollState;
	}
}
