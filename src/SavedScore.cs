/*
 * Keeps the best score in a static field, backed by PlayerPrefs.
 */
using UnityEngine;

public class SavedScore : MonoBehaviour {

	static bool gameLoaded;
	public static int bestScore;
	
	public static void loadGame(){
		if(!gameLoaded){
			// A first run finds firstTimeLoad at 0 and writes the score instead of reading it.
			if(PlayerPrefs.GetInt("firstTimeLoad")==0){
			//load first time.
				PlayerPrefs.SetInt("bestScore",bestScore);
				PlayerPrefs.SetInt("firstTimeLoad",1);
			}else{
				bestScore = PlayerPrefs.GetInt("bestScore");
			}
			gameLoaded = true;
		}
	}
	
	public static void saveGame(int newScore){
		bestScore = newScore;
		PlayerPrefs.SetInt("bestScore",bestScore);
	}
	
	
	
}
