// The start: does the host's part of the Unity engine for the game. It builds the scene that the
// scripts look up, on the engine's stand-in, feeds it typed input and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	static Sprite btnOn = new Sprite { name = "btnOn" };
	static Sprite btnOff = new Sprite { name = "btnOff" };

	/// <summary>
	/// Builds the game's scene; the tests load it through here too.
	/// </summary>
	public static void BuildScene(){
		Engine.Clear();
		Make("GameClass", 0, 0, null, typeof(GameClass));
		GameObject pipeHolder = Make("PipeHolder", 0, 0, null, typeof(PipeHolder));
		
		// The pipe prefab: child 0 hangs above a gap 4 high and child 1 stands below it.
		GameObject pipe = Make("pipe", 0, 0, null, typeof(Pipes), typeof(AudioSource));
		for(int i = 0; i<2; i++){
			Box(Make(i==0 ? "down" : "up", 0, i==0 ? 7 : -7, pipe.transform, typeof(SpriteRenderer), typeof(Pipe)), 0.86f, 10, true);
		}
		// A prefab is an asset, not a part of the scene.
		Engine.objects.RemoveRange(Engine.objects.Count-3, 3);
		pipeHolder.GetComponent<PipeHolder>().pipePrefab = pipe;
		
		Box(Make("HorseShoe", -10, -10, null, typeof(HorseShoe), typeof(AudioSource), typeof(SpriteRenderer)), 0.5f, 0.5f, true);
		GameObject pony = Make("Pony", -1.85f, 1, null, typeof(Pony), typeof(Rigidbody), typeof(AudioSource));
		// A tap's impulse of 16 lifts a mass of 2.5 about two units.
		pony.GetComponent<Rigidbody>().mass = 2.5f;
		Box(pony, 0.8f, 0.6f, false);
		Make("ponySprite", -1.85f, 1, pony.transform, typeof(SpriteRenderer), typeof(Animator));
		Make("CrashAnim", -10, -10, null, typeof(CrashAnim), typeof(Animator), typeof(AudioSource));
		
		Make("Bushes", 0, 0, null, typeof(FrontScroll));
		Make("bush1", 0, -5.5f, null);
		Make("bush2", 22.2f, -5.5f, null);
		Make("greenStuff1", 0, -6, null);
		Make("greenStuff2", 12.63f, -6, null);
		
		Make("logo", 0, 3, null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 2;
		PlayBtn playBtn = Button(Make("playBtn", 0, -2, null, typeof(PlayBtn)), 2, 1).GetComponent<PlayBtn>();
		playBtn.btnOn = btnOn;
		playBtn.btnOff = btnOff;
		playBtn.GetComponent<SpriteRenderer>().sortingOrder = 2;
		Make("TapTap", 0, 0, null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = -10;
		Make("blackScreen", 0, 0, null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = -10;
		
		GameObject popUp = Make("endPopUp", -10, -10, null, typeof(PopUp), typeof(AudioSource));
		Make("scoreTxt", -9.2f, -9.5f, popUp.transform, typeof(TextMesh));
		Make("bestScoreTxt", -9.2f, -10.3f, popUp.transform, typeof(TextMesh));
		XBtn closeBtn = Button(Make("closeBtn", -8.5f, -8.5f, popUp.transform, typeof(XBtn)), 0.8f, 0.8f).GetComponent<XBtn>();
		closeBtn.btnOn = btnOn;
		closeBtn.btnOff = btnOff;
	}

	static GameObject Make(string name, float x, float y, Transform parent, params Type[] components){
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		gameObject.transform.position = new Vector2(x, y);
		foreach(Type component in components){
			gameObject.AddComponent(component);
		}
		return gameObject;
	}

	static void Box(GameObject gameObject, float width, float height, bool isTrigger){
		Collider box = (Collider)gameObject.AddComponent(typeof(Collider));
		box.size = new Vector2(width, height);
		box.isTrigger = isTrigger;
	}

	static GameObject Button(GameObject button, float width, float height){
		((BoxCollider2D)button.AddComponent(typeof(BoxCollider2D))).size = new Vector2(width, height);
		((SpriteRenderer)button.AddComponent(typeof(SpriteRenderer))).sprite = btnOff;
		button.AddComponent(typeof(AudioSource));
		return button;
	}

	/// <summary>
	/// Plays one typed command; a line it can't read gets the usage and plays nothing.
	/// </summary>
	public static bool Do(string command){
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		int frames = 0;
		KeyCode key;
		if(word.Length==3 && (word[0]=="click" || word[0]=="move") && float.TryParse(word[1], out x) && float.TryParse(word[2], out y)){
			Input.pointer = new Vector2(x, y);
			Input.mouseHeld = word[0]=="click";
			Engine.Frame();
			if(Input.mouseHeld){
				Input.mouseHeld = false;
				Engine.Frame();
			}
		}else if(word.Length==2 && word[0]=="key" && Enum.TryParse(word[1], true, out key) && Enum.IsDefined(key)){
			Input.keysHeld.Add(key);
			Engine.Frame();
			Input.keysHeld.Remove(key);
			Engine.Frame();
		}else if(word.Length==2 && word[0]=="wait" && int.TryParse(word[1], out frames)){
			for(int i = 0; i<frames && !Application.hasQuit; i++){
				Engine.Frame();
			}
		}else{
			Console.WriteLine("usage: click X Y | move X Y | key Escape | key R | wait N");
			return false;
		}
		return true;
	}

	/// <summary>
	/// One line of what the screen shows.
	/// </summary>
	static string Show(){
		Transform pony = GameObject.Find("Pony").transform;
		Transform popUp = GameObject.Find("endPopUp").transform;
		return "frame " + Engine.frame + ": logo " + Order("logo") + ", playBtn " + Order("playBtn") + " " + Sprite("playBtn")
			+ ", TapTap " + Order("TapTap") + ", blackScreen " + Order("blackScreen") + ", pony " + Order("ponySprite")
			+ " | pony " + Place(pony) + " tilt " + pony.eulerAngles.z.ToString("0") + ", shoe " + Place(GameObject.Find("HorseShoe").transform)
			+ ", pipes" + string.Concat(GameObject.Find("PipeHolder").transform.Cast<Transform>().Where(p => p.position.x < 4.5f).Select(p => " " + Place(p)))
			+ ", popup " + Place(popUp) + " x" + popUp.localScale.x.ToString("0.00") + " score \"" + Text("scoreTxt")
			+ "\" best \"" + Text("bestScoreTxt") + "\" X " + Sprite("closeBtn") + " | HUD: " + string.Join(" ", GUI.drawn);
	}

	static int Order(string name){
		return GameObject.Find(name).GetComponent<SpriteRenderer>().sortingOrder;
	}

	static string Sprite(string name){
		return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	static string Text(string name){
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	static string Place(Transform transform){
		return "(" + transform.position.x.ToString("0.00") + ", " + transform.position.y.ToString("0.00") + ")";
	}

	/// <summary>
	/// Shows the title, then plays one command a line from standard input until the input ends or
	/// the game quits.
	/// </summary>
	public static void Main(){
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		BuildScene();
		Engine.Frame();
		Console.WriteLine(Show());
		string line;
		while(!Application.hasQuit && (line = Console.ReadLine()) != null){
			if(Do(line)){
				Console.WriteLine(Show());
			}
		}
		if(Application.hasQuit){
			Console.WriteLine("the game quit");
		}
	}
}
