/*
 * Owns the eight pipe obstacles, both as children and in pipesArray, which stays in left-to-right
 * order. initPipes places them in a row, shiftPipe moves the front one to the back, and
 * setPipeScroll starts or stops every child together with the horseshoe.
 */
using UnityEngine;
using System.Collections;

public class PipeHolder : MonoBehaviour {

	public ArrayList pipesArray = new ArrayList();
	public GameObject pipePrefab;
	
	float pipeOffSet = 3.13f;
	float pipeWidth = 0.86f;
	
	float minHeight = -1.5f;
	float maxHeight = 2f;
	
	HorseShoe horseShoeRef;
	// Use this for initialization
	void Start () {
		horseShoeRef = GameObject.Find("HorseShoe").GetComponent<HorseShoe>();
	}
	
	public void initPipes(){
		
		pipesArray = new ArrayList();
		GameObject pipeObj;
		for (int i = 0; i<8; i++) {
		pipeObj = Instantiate(pipePrefab) as GameObject;
		pipeObj.transform.parent = transform;
		setPipe(pipeObj);
		pipesArray.Add(pipeObj);
		}
		
	}
	
	public void shiftPipe(){
		// This runs while the pipe is still at index 0 and the count is 8. Its new x is its own x
		// plus 8 × 3.99, one gap past the last pipe, and it then moves to the end of the list.
		setPipe((GameObject)pipesArray[0]);
		
		GameObject firstPipe = (GameObject)pipesArray[0];
		pipesArray.Remove(firstPipe);
		pipesArray.Add(firstPipe);
		
	}
	
	public void setPipe(GameObject pipe){
		float pipeXPos;
		if(pipesArray.Count!=0){
			pipeXPos = ((GameObject)pipesArray[0]).transform.position.x;
		}else{
			pipeXPos = 4.5f;
		}
		
		// Each pipe goes 3.99 units (width plus gap) per listed pipe to the right of the first
		// one. In initPipes, pipe i lands at 4.5 + 3.99 × i, which runs from 4.5 up to 32.43.
		pipe.transform.position = new Vector2(pipeXPos + pipeWidth*pipesArray.Count+pipeOffSet*pipesArray.Count,Random.Range(minHeight,maxHeight));
		//set pipe color
		int pipeColor = Random.Range(1,5);
		Pipes myPipe = pipe.GetComponent<Pipes>();
		myPipe.passed = false;
		myPipe.initPipesColor(pipeColor);
	}
	
	public void setPipeScroll(bool canScroll){
		
		foreach (Transform child in transform ) {
			child.GetComponent<Pipes>().setScrollState(canScroll);
		}
		if(canScroll){
			if(!horseShoeRef.canMove){
				initHorseShoe();
			}else{
				horseShoeRef.canMove = true;
			}
			
		}else{
			horseShoeRef.canMove = false;	
		}
	}
	
	public void resetPipes(){
		foreach (Transform child in transform ) {
			Destroy(child.gameObject);
		}
		pipesArray.Clear();
		initPipes();
	}
	
	public void initHorseShoe(){
		Vector2 pipePos = getPipePos();
		
		
		float horseOffSetX = Random.Range(-0.4f,0.8f);
		float horseOffSetY = Random.Range(-0.4f,0.8f);
		
		horseShoeRef.transform.position = new Vector2(pipePos.x+horseOffSetX,pipePos.y+horseOffSetY);
		horseShoeRef.init();
	}
	
	Vector2 getPipePos(){
		// Keeps drawing random pipes until it finds one at x 4.2 or more to carry the shoe.
		int randomNum = Random.Range(0,pipesArray.Count);
		if(((GameObject)pipesArray[randomNum]).transform.position.x>=4.2f){
			return ((GameObject)pipesArray[randomNum]).transform.position;
		}else{
			return getPipePos();	
		}
	}
	
		
	// Update is called once per frame
	void Update () {
		
	}
}
