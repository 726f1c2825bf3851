/*
 * Title-screen play button: it swaps sprites on hover and, when clicked, hides itself and the logo
 * and asks GameClass to prepare a run.
 */
using UnityEngine;

public class PlayBtn : MonoBehaviour {

	public Sprite btnOn , btnOff ;
	SpriteRenderer mySpRend;
	
	void Start () {
		mySpRend = this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	void OnMouseOver(){
		mySpRend.sprite =  btnOn;
	}
	
	void OnMouseExit(){
		mySpRend.sprite =  btnOff;
	}
	
	void OnMouseUpAsButton(){
		mySpRend.sortingOrder = -10;
		// The button stays unclickable until Escape turns the collider back on.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		GameObject.Find("logo").GetComponent<SpriteRenderer>().sortingOrder = -10;
		GameObject.Find("GameClass").GetComponent<GameClass>().initGame();
		gameObject.GetComponent<AudioSource>().Play();
	}
}
