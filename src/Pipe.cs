using UnityEngine;

public class Pipe : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Any trigger contact counts as a crash; GameClass ignores repeats.
	/// </summary>
	void OnTriggerEnter(Collider pony ){
		GameObject.Find("GameClass").GetComponent<GameClass>().crashed();
	
	}
}
