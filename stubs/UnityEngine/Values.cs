// Stand-in for the Unity engine: the plain values that the game's scripts use.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v){
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v){
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator *(Vector3 v, float d){
			return new Vector3(v.x*d, v.y*d, v.z*d);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z);
		}
	}

	/// <summary>
	/// Keeps the Euler angles it was made from; only turns about z are used by the game.
	/// </summary>
	public struct Quaternion {
		internal Vector3 euler;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z){
			return new Quaternion { euler = new Vector3(x, y, z) };
		}
	}

	/// <summary>
	/// Nothing is drawn, so the GUI matrix carries nothing.
	/// </summary>
	public struct Matrix4x4 {
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s){
			return new Matrix4x4();
		}
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height){
		}
	}

	public enum KeyCode { Escape, R }

	public enum ForceMode { Impulse }

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// Both ends can come out.
		/// </summary>
		public static float Range(float min, float max){
			return (float)(min + (max - min) * (random.Next(int.MaxValue) / (double)(int.MaxValue - 1)));
		}

		/// <summary>
		/// The upper end is left out.
		/// </summary>
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}
}
