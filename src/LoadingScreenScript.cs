using UnityEngine;

/// <summary>
/// Scene 3: loads the scene that GameInfos.RedirectTo names.
/// </summary>
public class LoadingScreenScript : MonoBehaviour {
	void Awake(){
		Application.LoadLevel(GameInfos.RedirectTo);
	}
}
