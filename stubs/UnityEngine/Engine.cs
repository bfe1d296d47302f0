// Stand-in for the Unity engine (a host program, not rebuilt): the objects, components and
// behaviours that the game's scripts use, and the frame loop that drives them. No pixels are made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			foreach(Component component in components){
				if(component is T found){
					return found;
				}
			}
			return default(T);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class Camera : Component {
		public static Camera main {
			get { return Engine.camera; }
		}
	}

	/// <summary>
	/// Keeps its volume; PlayOneShot plays nothing, as there is no sound device.
	/// </summary>
	public class AudioSource : Component {
		public float volume = 1;

		public void PlayOneShot(AudioClip clip, float volumeScale){
		}
	}

	public class AudioClip : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Font : Object {
	}

	public static class AudioSettings {
		public static int outputSampleRate = 44100;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class Coroutine {
		IEnumerator routine;
		internal double resumeAt;
		internal bool done;

		internal Coroutine(IEnumerator routine){
			this.routine = routine;
		}

		/// <summary>
		/// Runs to the next yield: null waits for the next frame, WaitForSeconds for game time.
		/// </summary>
		internal void Step(){
			if(!routine.MoveNext()){
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = Engine.time + (wait != null ? wait.seconds - Engine.Epsilon : Engine.Epsilon);
		}
	}

	public class MonoBehaviour : Component {
		public Coroutine StartCoroutine(IEnumerator routine){
			Coroutine coroutine = new Coroutine(routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate){
			Engine.invokes.Add(new Engine.Repeating { behaviour = this, method = methodName, next = Engine.time + time, rate = repeatRate });
		}
	}

	/// <summary>
	/// The frame loop. A scene is built by the player's scene table on the main camera; each frame
	/// runs Update, due InvokeRepeating calls, due coroutines and OnGUI, then a requested load.
	/// </summary>
	public static class Engine {
		public const float DeltaTime = 0.02f;
		internal const double Epsilon = 0.0001;

		internal class Repeating {
			public MonoBehaviour behaviour;
			public string method;
			public double next;
			public float rate;
		}

		internal static double time;
		internal static Camera camera;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Repeating> invokes = new List<Repeating>();
		internal static int levelToLoad = -1;
		internal static List<string> drawing = new List<string>();

		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static Action<int, GameObject> buildScene;
		static bool loadedOnce;

		/// <summary>What the last frame drew, a line an item.</summary>
		public static List<string> Drawn = new List<string>();
		public static bool Quitting;

		/// <summary>
		/// A new run: the screen size, the save read from PlayerPrefs.txt, and scene 0 loaded.
		/// </summary>
		public static void Start(int width, int height, Action<int, GameObject> sceneTable){
			Screen.width = width;
			Screen.height = height;
			time = 0;
			Quitting = false;
			loadedOnce = false;
			levelToLoad = -1;
			Drawn = new List<string>();
			buildScene = sceneTable;
			Input.Reset();
			PlayerPrefs.Load();
			Social.Reset();
			LoadScene(0);
		}

		public static void Mouse(float x, float y, bool held){
			Input.SetMouse(new Vector2(x, y), held);
		}

		public static void Key(KeyCode key, bool held){
			Input.SetKey(key, held);
		}

		public static void Frame(){
			if(Quitting){
				return;
			}
			time += DeltaTime;
			drawing = new List<string>();
			GUI.BeginFrame();
			foreach(MonoBehaviour behaviour in behaviours.ToArray()){
				if(started.Add(behaviour)){
					Call(behaviour, "Start");
				}
			}
			foreach(MonoBehaviour behaviour in behaviours.ToArray()){
				Call(behaviour, "Update");
			}
			foreach(Repeating repeating in invokes.ToArray()){
				while(time >= repeating.next - Epsilon){
					repeating.next += repeating.rate;
					Call(repeating.behaviour, repeating.method);
				}
			}
			foreach(Coroutine coroutine in coroutines.ToArray()){
				if(!coroutine.done && time >= coroutine.resumeAt){
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			foreach(MonoBehaviour behaviour in behaviours.ToArray()){
				Call(behaviour, "OnGUI");
			}
			Drawn = drawing;
			Input.EndFrame();
			if(levelToLoad >= 0){
				int level = levelToLoad;
				levelToLoad = -1;
				LoadScene(level);
			}
		}

		static void LoadScene(int level){
			behaviours.Clear();
			started.Clear();
			coroutines.Clear();
			invokes.Clear();
			GameObject cameraObject = new GameObject("Main Camera");
			camera = cameraObject.AddComponent<Camera>();
			buildScene(level, cameraObject);
			foreach(Component component in cameraObject.components){
				if(component is MonoBehaviour behaviour){
					behaviours.Add(behaviour);
				}
			}
			foreach(MonoBehaviour behaviour in behaviours){
				Call(behaviour, "Awake");
			}
			if(loadedOnce){
				foreach(MonoBehaviour behaviour in behaviours){
					Call(behaviour, "OnLevelWasLoaded", level);
				}
			}
			loadedOnce = true;
		}

		/// <summary>
		/// Calls a magic method by name, private or public. An exception is logged and the loop
		/// goes on, as in Unity.
		/// </summary>
		static void Call(MonoBehaviour behaviour, string name, params object[] arguments){
			MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null){
				return;
			}
			try{
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
			}
			catch(TargetInvocationException exception){
				Debug.Log(exception.InnerException);
			}
		}
	}
}
