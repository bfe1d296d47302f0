// The start: stands in for Unity's player and its scene files. It holds the scene table (what the
// scene files would hold), starts the engine stand-in at scene 0 and plays the game from typed
// commands, one a line: wait S, click X Y, drag X1 Y1 X2 Y2 ..., key NAME, screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Player {
	static readonly string[] SceneScripts = { "MainScreenScript", "EndSceneScript", "GameScreenScript", "LoadingScreenScript" };

	/// <summary>
	/// The scene table: the components on each scene's camera, in order.
	/// </summary>
	public static void BuildScene(int level, GameObject camera){
		Console.WriteLine("scene " + level + " " + SceneScripts[level]);
		if(level == 0){
			camera.AddComponent<AudioSource>();
			camera.AddComponent<Fading>().fadeOutTexture = (Texture2D)Resources.Load("Other/black");
			camera.AddComponent<MainScreenScript>();
		}
		else if(level == 1){
			camera.AddComponent<AudioSource>();
			camera.AddComponent<Fading>().fadeOutTexture = (Texture2D)Resources.Load("Other/black");
			camera.AddComponent<EndSceneScript>();
		}
		else if(level == 2){
			camera.AddComponent<AudioSource>();
			camera.AddComponent<FadingNoStart>().fadeOutTexture = (Texture2D)Resources.Load("Other/black");
			camera.AddComponent<GameScreenScript>();
		}
		else{
			camera.AddComponent<LoadingScreenScript>();
		}
	}

	public static void Start(int width, int height){
		Engine.Start(width, height, BuildScene);
	}

	static void Frames(int count){
		for(int i = 0; i < count; i++){
			Engine.Frame();
		}
	}

	static float Number(string word){
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Plays one typed command; false for one that is not known.
	/// </summary>
	public static bool Run(string command){
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0){
			return true;
		}
		if(words[0] == "wait" && words.Length == 2){
			Frames((int)Math.Round(Number(words[1]) / Time.deltaTime));
		}
		else if(words[0] == "click" && words.Length == 3){
			Engine.Mouse(Number(words[1]), Number(words[2]), true);
			Frames(1);
			Engine.Mouse(Number(words[1]), Number(words[2]), false);
			Frames(1);
		}
		else if(words[0] == "drag" && words.Length >= 5 && words.Length % 2 == 1){
			for(int i = 1; i < words.Length; i += 2){
				Engine.Mouse(Number(words[i]), Number(words[i + 1]), true);
				Frames(2);
			}
			Engine.Mouse(Number(words[words.Length - 2]), Number(words[words.Length - 1]), false);
			Frames(1);
		}
		else if(words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key)){
			Engine.Key(key, true);
			Frames(1);
			Engine.Key(key, false);
			Frames(1);
		}
		else if(words[0] == "screen" && words.Length == 1){
			foreach(string line in Engine.Drawn){
				Console.WriteLine(line);
			}
		}
		else{
			return false;
		}
		return true;
	}

	static void Main(string[] args){
		int width = args.Length >= 2 ? int.Parse(args[0]) : 720;
		int height = args.Length >= 2 ? int.Parse(args[1]) : 1280;
		Start(width, height);
		string line;
		while(!Engine.Quitting && (line = Console.ReadLine()) != null){
			if(!Run(line)){
				Console.WriteLine("unknown command: " + line);
			}
		}
	}
}
