// Stand-in for the Unity engine: the components that the game's scripts reach for. It draws
// nothing; a sound is one printed line.
using System;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class Texture2D : Object {
	}

	public class GUISkin : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public int sortingOrder;
	}

	public class TextMesh : Component {
		public string text;
	}

	public struct AnimatorStateInfo {
		public int nameHash;
	}

	public class Animator : Behaviour {
		int stateNameHash;

		public void Play(int stateNameHash, int layer, float normalizedTime){
			this.stateNameHash = stateNameHash;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex){
			return new AnimatorStateInfo { nameHash = stateNameHash };
		}
	}

	public class AudioSource : Component {
		public void Play(){
			Console.WriteLine("sound: " + gameObject.name);
		}
	}

	/// <summary>
	/// Gravity moves it while it is awake and not kinematic.
	/// </summary>
	public class Rigidbody : Component {
		internal Vector3 speed;
		internal bool asleep;
		public bool isKinematic;
		public float mass = 1;

		/// <summary>
		/// Setting the velocity wakes the body.
		/// </summary>
		public Vector3 velocity {
			get { return speed; }
			set { speed = value; asleep = false; }
		}

		public void Sleep(){
			speed = Vector3.zero;
			asleep = true;
		}

		public void WakeUp(){
			asleep = false;
		}

		public void AddForce(Vector3 force, ForceMode mode){
			velocity = speed + force*(1/mass);
		}
	}

	/// <summary>
	/// An axis-aligned box of the given size around the object's position.
	/// </summary>
	public class Collider : Component {
		public Vector3 size;
		public bool isTrigger;
	}

	public class BoxCollider2D : Behaviour {
		public Vector2 size;
	}
}
