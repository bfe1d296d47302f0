// Starts the game as the player does, through its scene table and the engine stand-in's frame
// loop, and drives it with the player's typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {
	public static StringWriter Output = new StringWriter();
	static readonly Dictionary<FieldInfo, object> Initial = typeof(GameInfos).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(field => !field.IsLiteral).ToDictionary(field => field, field => field.GetValue(null));

	/// <summary>
	/// A new run, as a new start of the program: GameInfos as it starts, and the save emptied
	/// unless it is kept.
	/// </summary>
	public static void Start(string language = "en_US.UTF-8", bool keepSave = false){
		if(!keepSave){
			File.Delete("PlayerPrefs.txt");
		}
		foreach(KeyValuePair<FieldInfo, object> field in Initial){
			field.Key.SetValue(null, field.Value);
		}
		Environment.SetEnvironmentVariable("LANG", language);
		Output = new StringWriter();
		Console.SetOut(Output);
		Console.SetError(Output);
		Player.Start(720, 1280);
		Run("wait 1");
	}

	public static void Run(string command){
		Assert.True(Player.Run(command), command);
	}

	/// <summary>The last frame's items of a kind, as kind x y w h what.</summary>
	public static List<string[]> Items(string kind){
		return Engine.Drawn.Select(line => line.Split(' ', 6)).Where(parts => parts[0] == kind).ToList();
	}

	public static bool Shows(string kind, string what){
		return Items(kind).Any(parts => parts[5] == what);
	}

	public static void Click(string[] item){
		Run("click " + (int.Parse(item[1]) + int.Parse(item[3]) / 2) + " " + (int.Parse(item[2]) + int.Parse(item[4]) / 2));
	}

	/// <summary>Clicks the first button that shows this, and lets a second pass.</summary>
	public static void Click(string button){
		string[] item = Items("button").FirstOrDefault(parts => parts[5] == button);
		Assert.True(item != null, button + " is not on the screen:\n" + string.Join("\n", Engine.Drawn) + Output);
		Click(item);
		Run("wait 1");
	}

	/// <summary>Opens the level drawer, unless it is open, and starts a level from it.</summary>
	public static void StartLevel(int level){
		string[] play = Items("button").FirstOrDefault(parts => parts[5].EndsWith("/PlayHD"));
		if(play != null){
			Click(play[5]);
		}
		Click(Items("button").Where(parts => parts[5].StartsWith("Other/level")).ElementAt(level - 1));
		Run("wait 1");
	}

	public static GameScreenScript Screen {
		get { return Camera.main.GetComponent<GameScreenScript>(); }
	}

	public static GameScreenScript.AnimalButton Tile(int x, int y){
		return Screen.GetAnimalButtonFromXY(x, y);
	}

	/// <summary>A board where no two neighbours, diagonals included, are the same animal.</summary>
	public static void NoChains(){
		for(int x = 1; x <= 7; x++){
			for(int y = 1; y <= 8; y++){
				Tile(x, y).AnimalID = (x + 3 * y) % 7;
			}
		}
	}

	/// <summary>Sets these cells, given as x y pairs, to one animal.</summary>
	public static void Animal(int id, params int[] cells){
		for(int i = 0; i < cells.Length; i += 2){
			Tile(cells[i], cells[i + 1]).AnimalID = id;
		}
	}

	/// <summary>The drag through these cells, given as x y pairs, or the click on one.</summary>
	public static string Move(params int[] cells){
		string command = cells.Length == 2 ? "click" : "drag";
		for(int i = 0; i < cells.Length; i += 2){
			GameScreenScript.AnimalButton tile = Tile(cells[i], cells[i + 1]);
			command += " " + (int)(tile.RealX + 30) + " " + (int)(tile.RealY + 30);
		}
		return command;
	}

	/// <summary>Makes that move, then lets the board settle.</summary>
	public static void Drag(params int[] cells){
		Run(Move(cells));
		Run("wait 4");
	}

	/// <summary>The first count cells of a path that runs along row 1, back along row 2, and so on.</summary>
	public static int[] Snake(int count){
		List<int> cells = new List<int>();
		for(int i = 0; i < count; i++){
			int y = i / 7 + 1;
			cells.Add(y % 2 == 1 ? i % 7 + 1 : 7 - i % 7);
			cells.Add(y);
		}
		return cells.ToArray();
	}

	/// <summary>Clears the whole board in one chain until the game screen ends.</summary>
	public static void Finish(){
		while(Screen != null){
			for(int x = 1; x <= 7; x++){
				for(int y = 1; y <= 8; y++){
					Tile(x, y).AnimalID = 10;
				}
			}
			Drag(Snake(56));
		}
	}

	public static int Pref(string key){
		return PlayerPrefs.GetInt(key, -100);
	}
}
