/*
 * Drives the game one Engine.Frame at a time with a chosen deltaTime and chosen keys, then checks
 * the console output and the scene's labels. Debug.Log and each Text label write to Console, so
 * redirecting it into a StringWriter captures everything the scripts print. Game.Manager is
 * replaced whenever a battle is built, so Left and Right always read the current scene. Hit
 * retries frames because the attack depends on a random roll.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-in's scene is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		// xUnit builds a new instance per test, so each test gets an empty log. Open also restores
		// the Draco and Golem builder, so a test that replaces Scenes[1] affects only itself.
		Console.SetOut(log);
		Game.Open();
	}

	static Tamer Left {
		get { return Game.Manager.objectTamerLeft.GetComponent<Tamer>(); }
	}

	static Tamer Right {
		get { return Game.Manager.objectTamerRight.GetComponent<Tamer>(); }
	}

	/// <summary>
	/// Regex.Escape makes the text match literally, so '.' and '!' count only as themselves. The
	/// count covers the whole log since the constructor ran.
	/// </summary>
	int Count(string line)
	{
		return Regex.Matches(log.ToString(), Regex.Escape(line)).Count;
	}

	static void StartMatch()
	{
		// The Space frame opens the battle at its end, which runs only Awake. Start runs on the
		// next frame, the empty one.
		Engine.Frame(0, KeyCode.Space);
		Engine.Frame(0);
	}

	/// <summary>
	/// Presses the key in frames of no time until the roll lands and the attacker reads Attacking.
	/// </summary>
	static void Hit(KeyCode key, Monster attacker)
	{
		// The 500-frame cap stops a roll that never lands from looping forever. Zero-length frames
		// let no timer advance while retrying.
		for(int i = 0; i < 500 && attacker.GetState() != "Attacking"; i++) Engine.Frame(0, key);
		Assert.Equal("Attacking", attacker.GetState());
	}

	[Fact]
	public void TitleWaitsForSpaceThenOpensTheBattle()
	{
		Engine.Frame(1);
		Engine.Frame(1, KeyCode.A, KeyCode.P);
		Assert.Equal(0, Engine.Scene);
		Assert.Equal("", log.ToString());
		StartMatch();
		Assert.Equal(1, Engine.Scene);
		Assert.Equal("Draco", Game.Manager.monsterNameLeft.text);
		Assert.Equal("Golem", Game.Manager.monsterNameRight.text);
	}

	[Fact]
	public void MatchStartNamesTheUnnamedMonsterAndPairsOpponents()
	{
		Engine.Scenes[1] = () => Game.Battle("Draco", null);
		StartMatch();
		Assert.Equal("Generic Monster", Game.Manager.monsterNameRight.text);
		Assert.Same(Right.MyPet, Left.MyPet.Opponent);
		Assert.Same(Left.MyPet, Right.MyPet.Opponent);
	}

	[Fact]
	public void AttackByKeyDamagesThenRestsThreeSeconds()
	{
		StartMatch();
		Hit(KeyCode.A, Left.MyPet);
		Assert.Equal(1, Count("Golem: recebendo 2 de dano."));
		Assert.Equal("Suffering", Right.MyPet.GetState());
		// Two seconds into the rest, a new A press is refused with a message and deals no damage.
		// The Frame(1) below completes the three seconds.
		Engine.Frame(2, KeyCode.A);
		Assert.Equal(1, Count("Waiting recover breath to execute any other move."));
		Assert.Equal(1, Count("recebendo"));
		Engine.Frame(1);
		Assert.Equal("Waiting", Left.MyPet.GetState());
		Hit(KeyCode.A, Left.MyPet);
		Assert.Equal(2, Count("Golem: recebendo 2 de dano."));

		Hit(KeyCode.P, Right.MyPet);
		Assert.Equal(1, Count("Draco: recebendo 2 de dano."));
		Assert.Equal("Suffering", Left.MyPet.GetState());
	}

	[Fact]
	public void StateLabelsFollowTheMonsters()
	{
		StartMatch();
		Assert.Equal("Waiting", Game.Manager.StateLeftText.text);
		Hit(KeyCode.P, Right.MyPet);
		Assert.Equal("Suffering", Game.Manager.StateLeftText.text);
		Assert.Equal("Attacking", Game.Manager.StateRightText.text);
		// The manager updates first, so its labels show a change on the next frame.
		Engine.Frame(3);
		Engine.Frame(0);
		Assert.Equal("Waiting", Game.Manager.StateRightText.text);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FiveHitsEndTheBattleAndTheTitleReturns(bool leftWins)
	{
		StartMatch();
		Tamer winner = leftWins ? Left : Right, loser = leftWins ? Right : Left;
		for(int hit = 0; hit < 5; hit++) {
			Assert.False(loser.MyPet.IsDefeat);
			// Three seconds clear the rest left by the previous hit.
			Engine.Frame(3);
			Hit(leftWins ? KeyCode.A : KeyCode.P, winner.MyPet);
		}
		Assert.Equal("Defeated", (leftWins ? Game.Manager.StateRightText : Game.Manager.StateLeftText).text);
		string wins = leftWins ? "Tamer Left Wins!" : "Tamer Right Wins!";
		Assert.Equal(1, Count(wins));
		// Once the battle is over, the Move One calls and fifty key frames add nothing to the log.
		int logged = log.ToString().Length;
		winner.CallMoveOne();
		loser.CallMoveOne();
		for(int i = 0; i < 50; i++) Engine.Frame(0, leftWins ? KeyCode.P : KeyCode.A);
		Assert.Equal(logged, log.ToString().Length);
		// The battle scene lasts two more seconds, then the title reopens after another second.
		Engine.Frame(2);
		Assert.Equal(1, Engine.Scene);
		Engine.Frame(1);
		Assert.Equal(0, Engine.Scene);
		Assert.Equal(1, Count(wins));
		StartMatch();
		Assert.False(Left.MyPet.IsDefeat);
		Assert.False(Right.MyPet.IsDefeat);
	}

	[Fact]
	public void MoveOneButtonReachesTheMonsterOncePerSecond()
	{
		StartMatch();
		Hit(KeyCode.A, Left.MyPet);
		Left.CallMoveOne();
		Left.CallMoveOne();
		Assert.Equal(1, Count("Waiting recover breath"));
		// The two half-second frames add up to the one second before calling again is allowed.
		Engine.Frame(0.5f);
		Assert.Equal(0, Count("Can Call Again."));
		Engine.Frame(0.5f);
		Assert.Equal(1, Count("Can Call Again."));
		Left.CallMoveOne();
		Assert.Equal(2, Count("Waiting recover breath"));
	}
}
