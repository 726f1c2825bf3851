/*
 * Runs the game's state. Start loads the best score and finds the pipes, pony, crash effect and
 * bushes. After that, initGame prepares a run, startGame begins it on the first tap, and crashed
 * ends it. Pipes, horseshoes and the pony report back through pipePassed, shoeCollected, crashed
 * and initPopUp. Escape goes from a run back to the title screen, or quits from there, and OnGUI
 * draws the counters.
 */
using UnityEngine;

public class GameClass : MonoBehaviour {

	float originalWidth = 800;
	float originalHeight = 1280;
	Vector3 myScale;
	public GUISkin myGuiSkin;
	Texture2D horseShoeTxtr;
	
	PipeHolder pipeHolderRef;
	Pony ponyRef;
	FrontScroll bushesRef;
	int passedNum;
	int hShoesNum;
	
	public bool inGame;
	CrashAnim crashAnimRef;
	
	bool gameStarted;
	
	void Start () {
		SavedScore.loadGame();
		horseShoeTxtr = Resources.Load("HorseShoe",typeof(Texture2D))as Texture2D;
		pipeHolderRef = GameObject.Find("PipeHolder").GetComponent<PipeHolder>();
		ponyRef = GameObject.Find("Pony").GetComponent<Pony>();
		crashAnimRef  = GameObject.Find("CrashAnim").GetComponent<CrashAnim>();
		bushesRef = GameObject.Find("Bushes").GetComponent<FrontScroll>();
	}

	
	void Update () {
		// During a run, Escape undoes the run's setup and restores the title screen. Sprites are
		// hidden by pushing their sorting order down to -10 and shown again by raising it.
		if(Input.GetKeyDown(KeyCode.Escape)){
			
			if(inGame){
				if(pipeHolderRef.pipesArray.Count!=0){
					pipeHolderRef.resetPipes();
				}
				pipeHolderRef.setPipeScroll(false);
				bushesRef.pauseScrolling();
				ponyRef.hide();
				inGame = false;
			 
				GameObject.Find("logo").GetComponent<SpriteRenderer>().sortingOrder = 2;
				GameObject.Find("playBtn").GetComponent<SpriteRenderer>().sortingOrder = 2;
				
				GameObject.Find("HorseShoe").GetComponent<HorseShoe>().resetPos();
			
				GameObject.Find("TapTap").GetComponent<SpriteRenderer>().sortingOrder = -10;
				GameObject.Find("playBtn").GetComponent<BoxCollider2D>().enabled = true;
			
				GameObject.Find("blackScreen").GetComponent<SpriteRenderer>().sortingOrder = -10;
				GameObject.Find("endPopUp").GetComponent<PopUp>().reset();
				crashAnimRef.reset();
				
			}else{
				Application.Quit();
			}
		}
	}
	
	public void initGame(){
		gameStarted = false;
		passedNum = 0;
		inGame = true;
		hShoesNum = 0;
		
		crashAnimRef.reset();
		GameObject.Find("endPopUp").GetComponent<PopUp>().reset();
		GameObject.Find("blackScreen").GetComponent<SpriteRenderer>().sortingOrder = -10;
		
		GameObject.Find("HorseShoe").GetComponent<HorseShoe>().resetPos();
		
		GameObject.Find("TapTap").GetComponent<SpriteRenderer>().sortingOrder =  -2;
		
		// The first run builds the pipes; each later run destroys them and builds them again.
		if(pipeHolderRef.pipesArray.Count!=0){
			pipeHolderRef.resetPipes();
		}else{
			pipeHolderRef.initPipes();
		}
		// A restart during a run also stops the shoe until the first tap.
		pipeHolderRef.setPipeScroll(false);
		
		ponyRef.resetPony();
		bushesRef.resumeScrolling();
	}
	
	public void startGame(){
		gameStarted = true;
		ponyRef.initPony();
		GameObject.Find("TapTap").GetComponent<SpriteRenderer>().sortingOrder = -10;
		pipeHolderRef.setPipeScroll(true);
	}
	
	
	public void crashed(){
		// Pony.ponyCrashed sets ponyRef.crashed, so a second pipe hit or the fall to the floor in
		// the same run does nothing here.
		if(!ponyRef.crashed){
			Debug.Log("crashedMain");
			pipeHolderRef.setPipeScroll(false);
			bushesRef.pauseScrolling();
			ponyRef.ponyCrashed();
			crashAnimRef.init();
		}
	}
	
	public void shoeCollected(){
		hShoesNum++;
	}
	
	public void initPopUp(){
		
		GameObject.Find("endPopUp").GetComponent<PopUp>().initEndAnim(passedNum);
	}
	
	public void pipePassed(){
		passedNum++;
	}
	
	void OnGUI() {
		GUI.skin = myGuiSkin;
		// Resize GUI based on screen size.
		myScale.x = (Screen.width/originalWidth);
		myScale.y =  (Screen.height/originalHeight);
		myScale.z = 1;
		// Store the matrix
		var svMat = GUI.matrix;
		// And resize the GUI 
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, myScale);
		if(gameStarted){
			GUI.Label(new Rect(25,5,180,80), "PASSED");
			GUI.Label(new Rect(60,70,100,80), passedNum.ToString()); 
			// The horseshoe icon sits 35 units in from the right edge: x = 800 - 74 - 35 = 691.
			GUI.DrawTexture(new Rect(originalWidth-74-35,-10,74,91),horseShoeTxtr);
			GUI.Label(new Rect(originalWidth-100-20,70,100,80), hShoesNum.ToString()); 
		}
		GUI.matrix = svMat; // Restore the GUI matrix so the rest of the GUI unscaled
		
	}
}
