/*
 * Draws a full-screen texture above other GUI, with alpha moved by fadeSpeed per second in
 * fadeDir; it starts opaque, fades in, and fades in again after each level load.
 */
using UnityEngine;

public class Fading : MonoBehaviour {

public Texture2D fadeOutTexture; 
public float fadeSpeed = 2;

	int drawDepth = -1000;
	float alpha = 1;
	int fadeDir = -1;

	void OnGUI(){
		if(Event.current.type == EventType.Repaint){
			alpha += fadeDir * fadeSpeed * Time.deltaTime;
		}
		alpha = Mathf.Clamp01(alpha);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth  = drawDepth;
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), fadeOutTexture);

	}

	public float BeginFade(int direction){
	fadeDir = direction;
	
	return(fadeSpeed);
	}
void OnLevelWasLoaded(){
	BeginFade (-1);
}
}
