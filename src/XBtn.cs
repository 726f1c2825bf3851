/*
 * Button that swaps sprites on hover and, when clicked, starts a fresh run through
 * GameClass.initGame and plays its sound.
 */
using UnityEngine;

public class XBtn : MonoBehaviour {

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
	
		GameObject.Find("GameClass").GetComponent<GameClass>().initGame();
		gameObject.GetComponent<AudioSource>().Play();
	}
}
