/*
 * Works like Fading, but draws nothing until BeginFade is first called; alpha keeps dropping
 * meanwhile, so the first call usually starts from clear.
 */
using UnityEngine;

public class FadingNoStart : MonoBehaviour {

public Texture2D fadeOutTexture; 
public float fadeSpeed = 2;
public bool fadeenabled;
	int drawDepth = -1000;
	float alpha = 1;
	int fadeDir = -1;

	void OnGUI(){
		if(Event.current.type == EventType.Repaint){
			alpha += fadeDir * fadeSpeed * Time.deltaTime;
		}
		alpha = Mathf.Clamp01(alpha);
		if(fadeenabled){
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth  = drawDepth;
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), fadeOutTexture);
		}
	}

	public float BeginFade(int direction){
fadeenabled = true;
	fadeDir = direction;
	return(fadeSpeed);
	}
}
