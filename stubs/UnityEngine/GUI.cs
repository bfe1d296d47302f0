// Stand-in for the Unity engine (a host program, not rebuilt): immediate-mode GUI and input. What
// is drawn is recorded in the frame's list in screen coordinates; no pixels are made.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();

		/// <summary>A plain metric: 0.6 x fontSize a character wide, 1.2 x fontSize high.</summary>
		public Vector2 CalcSize(GUIContent content){
			return new Vector2(0.6f * fontSize * content.text.Length, 1.2f * fontSize);
		}
	}

	public class GUIContent {
		public string text;
		public string tooltip;

		public GUIContent(string text){
			this.text = text;
		}

		public GUIContent(string text, string tooltip){
			this.text = text;
			this.tooltip = tooltip;
		}
	}

	public enum EventType {
		Repaint
	}

	public class Event {
		public Vector2 mousePosition;
		public EventType type;

		/// <summary>
		/// The mouse, top-left origin, y down. OnGUI runs once a frame here, so every call is the
		/// frame's repaint.
		/// </summary>
		public static Event current {
			get { return new Event { mousePosition = Input.position, type = EventType.Repaint }; }
		}
	}

	public static class GUI {
		public static Color color = Color.white;
		public static int depth;

		static Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static bool clickUsed;

		internal static void BeginFrame(){
			groups.Clear();
			offset = new Vector2(0, 0);
			clickUsed = false;
		}

		public static void DrawTexture(Rect position, Texture image){
			Record("texture", Shift(position), image != null ? image.name : "none");
		}

		public static void Label(Rect position, string text, GUIStyle style){
			Record("label", Shift(position), text);
		}

		public static bool Button(Rect position, string text, GUIStyle style){
			return Button(position, new GUIContent(text), style);
		}

		/// <summary>
		/// True in the frame the mouse is released, when press and release were both inside; the
		/// first button to take a click in a frame uses it up.
		/// </summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style){
			position = Shift(position);
			string shown = "none";
			if(style.normal.background != null){
				shown = style.normal.background.name;
			}
			else if(!string.IsNullOrEmpty(content.text)){
				shown = content.text;
			}
			Record("button", position, shown);
			if(clickUsed || !Input.Released || !position.Contains(Input.pressPosition) || !position.Contains(Input.position)){
				return false;
			}
			clickUsed = true;
			return true;
		}

		public static void BeginGroup(Rect position){
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup(){
			offset = groups.Pop();
		}

		static Rect Shift(Rect position){
			return new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
		}

		static void Record(string kind, Rect position, string what){
			Engine.drawing.Add(kind + " " + (int)Math.Round(position.x) + " " + (int)Math.Round(position.y) + " " + (int)Math.Round(position.width) + " " + (int)Math.Round(position.height) + " " + what);
		}
	}

	public static class GUIUtility {
		/// <summary>Draws nothing: no pixels are made.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint){
		}
	}

	public static class Input {
		internal static Vector2 position;
		internal static Vector2 pressPosition;
		static bool held;
		static bool heldBefore;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

		internal static bool Released {
			get { return heldBefore && !held; }
		}

		/// <summary>Bottom-left origin, y up, as in Unity.</summary>
		public static Vector3 mousePosition {
			get { return new Vector3(position.x, Screen.height - position.y, 0); }
		}

		public static bool GetMouseButton(int button){
			return button == 0 && held;
		}

		public static bool GetKeyDown(KeyCode key){
			return keys.Contains(key) && !keysBefore.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key){
			return !keys.Contains(key) && keysBefore.Contains(key);
		}

		internal static void Reset(){
			held = false;
			heldBefore = false;
			keys.Clear();
			keysBefore.Clear();
		}

		internal static void SetMouse(Vector2 newPosition, bool newHeld){
			position = newPosition;
			if(newHeld && !held){
				pressPosition = newPosition;
			}
			held = newHeld;
		}

		internal static void SetKey(KeyCode key, bool down){
			if(down){
				keys.Add(key);
			}
			else{
				keys.Remove(key);
			}
		}

		internal static void EndFrame(){
			heldBefore = held;
			keysBefore = new HashSet<KeyCode>(keys);
		}
	}
}
