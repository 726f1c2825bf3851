/*
 * Shows the end-of-run score panel. initEndAnim fills in the score and the best score, saving a
 * new best. Update then grows the panel past 1.3 and eases it back to 1, and reset moves it off
 * screen.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {

	TextMesh  scoreLabel;
	TextMesh bestScoreLabel;
	
	string scoreTxt, bestScoreTxt;
	bool scaleIn;
	bool canScale;
	
	float scaleStep = 0.05f;
	
	void Start () {
		scoreLabel = GameObject.Find("scoreTxt").GetComponent<TextMesh>();
		bestScoreLabel = GameObject.Find("bestScoreTxt").GetComponent<TextMesh>();
		
	}
	
	public void initEndAnim(int passed){
		scoreTxt = passed.ToString();
		
		int bestScore = SavedScore.bestScore;
		
		// A score equal to the best is also saved, which writes the same value again.
		if(passed>=bestScore){
			bestScore = passed;
			SavedScore .saveGame(bestScore);
		}
		
		bestScoreTxt = bestScore.ToString();
		bestScoreLabel.text = bestScoreTxt;
		
		scoreLabel.text = scoreTxt;
		
		transform.position = new Vector2(0,0);
		
		GameObject.Find("blackScreen").GetComponent<SpriteRenderer>().sortingOrder = -2;
		
		transform.localScale = new Vector2(0.1f,0.1f);
		transform.position = new Vector2(0,0);
		scaleStep = 0.05f;
		scaleIn = true;
		canScale = true;
		gameObject.GetComponent<AudioSource>().Play();
		
	}
	
	public void reset(){
		transform.position = new Vector2(-10,-10);
	}

	
	// Update is called once per frame
	void Update () {
		if(canScale){
			float newScale = transform.localScale.x+scaleStep;
			transform.localScale = new Vector2(newScale,newScale);
		
			if(scaleIn){
				if(transform.localScale.x>1.3f){
					// Starting at 0.1 with a step of 0.05, the scale passes 1.3 after about 25
					// frames. The step then becomes about -0.033, and the panel shrinks below 1 in
					// about 11 frames before it is snapped to 1.
					scaleStep = -scaleStep/1.5f;
					scaleIn = false;
				}
			}
		
			if(!scaleIn){
				if(transform.localScale.x<1f){
					transform.localScale = new Vector2(1f,1f);
					canScale = false;
				}
			}
		}
		
	}
}
