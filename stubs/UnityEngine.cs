// Stand-in for the Unity engine: the members that src/ calls, and PlayFrame for whoever plays the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log (object message){
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the run, while Unity's PlayerPrefs also keeps
		/// them between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue){
			return ints.TryGetValue (key, out var value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value){
			ints[key] = value;
		}
	}

	public static class Time
	{
		static readonly DateTime start = System.Diagnostics.Process.GetCurrentProcess ().StartTime;

		public static float realtimeSinceStartup {
			get { return (float)(DateTime.Now - start).TotalSeconds; }
		}
	}

	public class GameObject
	{
		static readonly List<GameObject> all = new List<GameObject> ();
		readonly List<MonoBehaviour> components = new List<MonoBehaviour> ();
		public string name;

		public GameObject (){
			all.Add (this);
		}

		public T AddComponent<T> () where T : MonoBehaviour, new (){
			var component = new T { gameObject = this };
			components.Add (component);
			// Only Awake is called here; Unity also calls OnEnable and later Start.
			Call (component, "Awake");
			return component;
		}

		// A message sent to the objects of that name reaches the named method of their components.
		internal static void SendMessage (string objectName, string methodName, string message){
			foreach (var gameObject in all.FindAll (o => o.name == objectName))
				foreach (var component in gameObject.components)
					Call (component, methodName, message);
		}

		internal static object Call (object target, string methodName, params object[] args){
			var method = target.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return method == null ? null : method.Invoke (target, args);
		}
	}

	public class MonoBehaviour
	{
		static readonly List<(MonoBehaviour owner, string name, IEnumerator steps)> routines = new List<(MonoBehaviour, string, IEnumerator)> ();

		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// Empty here; in Unity it keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (GameObject target){
		}

		public void StartCoroutine (string methodName, object value){
			var routine = (this, methodName, (IEnumerator)GameObject.Call (this, methodName, value));
			routines.Add (routine);
			Step (routine);
		}

		public void StopCoroutine (string methodName){
			routines.RemoveAll (r => r.owner == this && r.name == methodName);
		}

		// Plays one engine frame: each running coroutine takes one step. Tells whether any is left.
		public static bool PlayFrame (){
			foreach (var routine in routines.ToArray ())
				if (routines.Contains (routine))
					Step (routine);
			return routines.Count > 0;
		}

		static void Step ((MonoBehaviour owner, string name, IEnumerator steps) routine){
			// What the coroutine yields is ignored, so each yield waits one frame, unlike Unity,
			// which honours a yielded WaitForSeconds.
			if (!routine.steps.MoveNext ())
				routines.Remove (routine);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject (string className){
			this.className = className;
		}

		public override string ToString (){
			return className;
		}

		public void Dispose (){
		}
	}

	// Reaches the C# stand-in of the Java class of that name in Android.cs.
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className){
		}

		public void CallStatic (string methodName, params object[] args){
			Type.GetType (className).GetMethod (methodName).Invoke (null, args);
		}

		public T GetStatic<T> (string fieldName){
			return (T)Type.GetType (className).GetField (fieldName).GetValue (null);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text
	{
		public string text;
	}
}
