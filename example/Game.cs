// The host's part that Unity plays for the scripts: scene 0 and scene 1 built in code, as Unity would
// load them, and frames run in real time from the keyboard.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// The manager of the battle scene built last; the tests reach the scene through it.
	/// </summary>
	public static TamerGameManager Manager;

	public static void Main()
	{
		Open();
		Stopwatch clock = Stopwatch.StartNew();
		while(true) {
			Thread.Sleep(33);
			List<KeyCode> keys = new List<KeyCode>();
			while(Console.KeyAvailable) {
				char key = char.ToUpperInvariant(Console.ReadKey(true).KeyChar);
				if(key == ' ') keys.Add(KeyCode.Space);
				else if(key == 'A') keys.Add(KeyCode.A);
				else if(key == 'P') keys.Add(KeyCode.P);
				// The Move One buttons, as a click on the scene's button would call them.
				else if(Manager != null && (key == '1' || key == '2')) (key == '1' ? Manager.objectTamerLeft : Manager.objectTamerRight).GetComponent<Tamer>().CallMoveOne();
			}
			float deltaTime = (float)clock.Elapsed.TotalSeconds;
			clock.Restart();
			Engine.Frame(deltaTime, keys.ToArray());
		}
	}

	/// <summary>
	/// Registers both scenes by build index and opens the title.
	/// </summary>
	public static void Open()
	{
		Engine.Scenes[0] = Title;
		Engine.Scenes[1] = () => Battle("Draco", "Golem");
		Engine.Open(0);
	}

	public static void Title()
	{
		new GameObject("Title").AddComponent<LoadToGameplay>();
	}

	/// <summary>
	/// A null name leaves that monster's serialized name unset.
	/// </summary>
	public static void Battle(string leftName, string rightName)
	{
		// Unity starts a scene's objects in no set order; here the manager's Start runs first.
		Manager = new GameObject("Game Manager").AddComponent<TamerGameManager>();
		Manager.objectTamerLeft = NewTamer(TamerSide.Left, NewMonster(leftName));
		Manager.objectTamerRight = NewTamer(TamerSide.Right, NewMonster(rightName));
		Manager.monsterNameLeft = NewLabel("Left name");
		Manager.monsterNameRight = NewLabel("Right name");
		Manager.StateLeftText = NewLabel("Left state");
		Manager.StateRightText = NewLabel("Right state");
	}

	static GameObject NewMonster(string monsterName)
	{
		GameObject monster = new GameObject(monsterName ?? "Monster");
		monster.AddComponent<Animator>();
		Monster component = monster.AddComponent<Monster>();
		if(monsterName != null) Serialize(component, "monsterName", monsterName);
		return monster;
	}

	static GameObject NewTamer(TamerSide side, GameObject monster)
	{
		GameObject tamer = new GameObject(side + " Tamer");
		Tamer component = tamer.AddComponent<Tamer>();
		component.tamerSide = side;
		Serialize(component, "myPet", monster);
		return tamer;
	}

	static Text NewLabel(string name)
	{
		return new GameObject(name).AddComponent<Text>();
	}

	/// <summary>
	/// Sets a private serialized field, as a scene file does.
	/// </summary>
	static void Serialize(object component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}
}
