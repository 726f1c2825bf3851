// Stand-in for the Unity engine: objects, components and the transform tree of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Clones a GameObject with its children and components, field values included; the clone
		/// is in the scene.
		/// </summary>
		public static Object Instantiate(Object original){
			return ((GameObject)original).Clone(null);
		}

		/// <summary>
		/// The object leaves its parent and the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj){
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// A new object is in the scene.
		/// </summary>
		public GameObject(string name){
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.name == name);
		}

		public Component AddComponent(Type componentType){
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the named method, private or public, on each script of this object that has it.
		/// </summary>
		internal void Send(string message, params object[] args){
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()){
				script.Send(message, args);
			}
		}

		internal GameObject Clone(Transform parent){
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			foreach(Component component in components.Where(c => !(c is Transform))){
				Component clone = component.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach(Transform child in transform){
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy(){
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// Calls the named method once that much game time has passed.
		/// </summary>
		public void Invoke(string methodName, float time){
			Engine.invokes.Add((Engine.time + time, this, methodName));
		}

		internal void Send(string message, params object[] args){
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, args);
		}

		internal override Component Copy(){
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}
	}

	/// <summary>
	/// Positions are in world units through the parents; rotation and scale of a parent are
	/// not applied to its children.
	/// </summary>
	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// The object keeps its place in the world when it changes parent.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
				position = worldPosition;
			}
		}

		/// <summary>
		/// Each angle is kept in [0, 360).
		/// </summary>
		public Vector3 eulerAngles {
			get { return new Vector3(Wrap(rotation.euler.x), Wrap(rotation.euler.y), Wrap(rotation.euler.z)); }
		}

		public Transform GetChild(int index){
			return children[index];
		}

		public IEnumerator GetEnumerator(){
			return children.ToArray().GetEnumerator();
		}

		public void Translate(Vector3 translation){
			localPosition = localPosition + translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle){
			Vector3 angles = eulerAngles;
			rotation = Quaternion.Euler(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);
		}

		static float Wrap(float angle){
			return (angle % 360 + 360) % 360;
		}
	}
}
