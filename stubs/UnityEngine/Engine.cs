// Stand-in for the Unity engine: the scene and the frame loop that runs the game's scripts. The
// start loads the scene and calls Frame once a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		internal const float frameTime = 1/60f;
		public static List<GameObject> objects = new List<GameObject>();
		public static int frame;
		internal static float time;
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static List<(float due, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Component mouseOver, mousePressed;

		/// <summary>
		/// Empties the scene, so that a new one can be loaded.
		/// </summary>
		public static void Clear(){
			objects.Clear();
			destroyed.Clear();
			invokes.Clear();
			touching.Clear();
			mouseOver = mousePressed = null;
			frame = 0;
			time = 0;
			Input.keysHeld.Clear();
			Input.mouseHeld = false;
			Input.EndFrame();
			Application.hasQuit = false;
		}

		/// <summary>
		/// One frame: Start for new scripts, physics, mouse messages, Update, the Invokes that
		/// have come due, OnGUI, then the frame's Destroys.
		/// </summary>
		public static void Frame(){
			List<MonoBehaviour> scripts = All<MonoBehaviour>();
			foreach(MonoBehaviour script in scripts.Where(s => !s.started)){
				script.started = true;
				script.Send("Start");
			}
			Physics();
			Mouse();
			foreach(MonoBehaviour script in scripts){
				script.Send("Update");
			}
			time += frameTime;
			foreach(var due in invokes.Where(i => i.due <= time).ToList()){
				invokes.Remove(due);
				due.script.Send(due.method);
			}
			GUI.drawn.Clear();
			foreach(MonoBehaviour script in scripts){
				script.Send("OnGUI");
			}
			foreach(GameObject gameObject in destroyed){
				gameObject.transform.parent = null;
				Remove(gameObject);
			}
			destroyed.Clear();
			Input.EndFrame();
			frame++;
		}

		static List<T> All<T>() where T : Component {
			return objects.SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static void Remove(GameObject gameObject){
			objects.Remove(gameObject);
			foreach(Transform child in gameObject.transform){
				Remove(child.gameObject);
			}
		}

		/// <summary>
		/// Gravity, then OnTriggerEnter to both objects when two boxes begin to overlap, one of
		/// them a trigger and one with a Rigidbody on its object or a parent.
		/// </summary>
		static void Physics(){
			foreach(Rigidbody body in All<Rigidbody>().Where(b => !b.asleep && !b.isKinematic)){
				body.speed = body.speed + new Vector3(0, -9.81f, 0)*frameTime;
				body.transform.position = body.transform.position + body.speed*frameTime;
			}
			List<Collider> colliders = All<Collider>();
			HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)>();
			for(int i = 0; i<colliders.Count; i++){
				for(int j = i+1; j<colliders.Count; j++){
					Collider a = colliders[i], b = colliders[j];
					if((a.isTrigger || b.isTrigger) && (HasBody(a) || HasBody(b))
						&& Overlap(a.transform.position, a.size, b.transform.position, b.size)){
						nowTouching.Add((a, b));
						if(!touching.Contains((a, b))){
							a.gameObject.Send("OnTriggerEnter", b);
							b.gameObject.Send("OnTriggerEnter", a);
						}
					}
				}
			}
			touching = nowTouching;
		}

		static bool HasBody(Collider collider){
			for(Transform t = collider.transform; t != null; t = t.parent){
				if(t.GetComponent<Rigidbody>() != null){
					return true;
				}
			}
			return false;
		}

		static bool Overlap(Vector3 a, Vector3 aSize, Vector3 b, Vector3 bSize){
			return Math.Abs(a.x-b.x)*2 < aSize.x+bSize.x && Math.Abs(a.y-b.y)*2 < aSize.y+bSize.y;
		}

		/// <summary>
		/// The pointer is over the first enabled 2D box under it, else the first 3D one.
		/// </summary>
		static void Mouse(){
			Component over = All<BoxCollider2D>().FirstOrDefault(c => c.enabled && Overlap(c.transform.position, c.size, Input.pointer, Vector3.zero));
			over = over ?? All<Collider>().FirstOrDefault(c => Overlap(c.transform.position, c.size, Input.pointer, Vector3.zero));
			if(mouseOver != null && mouseOver != over){
				mouseOver.gameObject.Send("OnMouseExit");
			}
			mouseOver = over;
			over?.gameObject.Send("OnMouseOver");
			if(Input.GetMouseButtonDown(0)){
				mousePressed = over;
			}
			if(Input.GetMouseButtonUp(0)){
				if(over != null && over == mousePressed){
					over.gameObject.Send("OnMouseUpAsButton");
				}
				mousePressed = null;
			}
		}
	}
}
