/*
 * Drives one battling creature: a move list shared by all instances is filled once, and Start then
 * replaces the serialized stats with fixed values. ListenTamer picks a move and rolls for it; an
 * attack lowers the opponent's hp through ReceiveMyDamage, and Update then counts down a rest
 * before the next move. State changes set animator parameters, and a defeat makes TamerGameManager
 * stop both tamers. Opponent has to be assigned before the first command arrives.
 */
using System.Collections.Generic;
using UnityEngine;


public enum MonsterState
{
	Waiting,
	Attacking,
	Resting,
	Suffering,
	Defeated,
}

public class Monster : MonoBehaviour
{
	/// <summary>
	/// Static, so one list serves every monster and survives scene reloads; Awake fills it only
	/// while it is still null.
	/// </summary>
	static List<Move> moves;
	
	[SerializeField]
	private string monsterName;
	[SerializeField]
	private int strength, agility, hp, naturalArmor, intelligence;
	private Monster opponent;
	private Animator animator;
	private bool isDefeat = false;
	
	[SerializeField]
	private float timeToNextPerforming = 0;
	private float timeToNextPerformingElapsed = 0;
	/// <summary>
	/// True while a move may start; PerformeMove clears it and RecoverBreath sets it again.
	/// </summary>
	private bool isRestToNextMove = true;
	MonsterState monsterState = MonsterState.Waiting;

	#region Unity Events

	public bool IsDefeat {
		get { return isDefeat; }
	}

	public string MonsterName {
		get { return monsterName; }
	}

	public Monster Opponent {
		get { return opponent; }
		set { opponent = value; }
	}

	void Awake ()
	{
		if(monsterName == "") {
			monsterName = "Generic Monster";
		}

		if (moves == null) {
			Debug.Log("Start Monster Move List");
			moves = new List<Move>();
			PopulateMoves();
		}
	}

	void Start ()
	{
		Move attackMove = GetMove("Attack");
		if(attackMove != null) Debug.Log("Adicionando " + attackMove.Name + " ao Monstro: " + MonsterName + ".");
		ShowMoves();
		// Overwrites the inspector values: every stat becomes 2 and hp becomes 9, so an attack of
		// strength 2 defeats a fresh opponent on the fifth hit (9, 7, 5, 3, 1, then -1 clamped to
		// 0).
		strength =  agility = hp = naturalArmor = intelligence = 2;
		hp +=  7;
		timeToNextPerforming =  3;
		animator = GetComponent<Animator>();

	}

	void Update ()
	{
		if(!IsDefeat) {
			if(!isRestToNextMove) {
				RecoverBreath();
			}
		}

		if(animator.GetAnimatorTransitionInfo(0).userNameHash == Animator.StringToHash("waiting")) ChangeState(MonsterState.Waiting);
	}
	
	#endregion

	private void RecoverBreath() {
		timeToNextPerformingElapsed += Time.deltaTime;
		if(timeToNextPerformingElapsed >= timeToNextPerforming) {
			isRestToNextMove = true;
			timeToNextPerformingElapsed = 0;
			ChangeState(MonsterState.Waiting);
		}
	}

	public void PopulateMoves() {
			moves.Add(new Move("Attack", 2f, 20, CommandType.Attack, 10));
	}

	public static Move GetMove(string name) {
		if(moves == null) return null;
		foreach(var m in moves) {
			if(m.Name == name) return m;
		}
		return null;
	}

	public void ListenTamer(CommandType type, TamerSide playerSide) {
		// Passes only while neither monster is defeated.
		if (!IsDefeat && !Opponent.IsDefeat)
		{
			if(isRestToNextMove) {
				// Takes the first move of the requested type whose roll succeeds; if every roll
				// fails, the monster stays ready and can be commanded again at once.
				for (int i = 0; i < moves.Count; i++)
				{
					if(moves[i].Command == type)  {
						if(TryExecuteMove(moves[i])) {
							PerformeMove(moves[i]);
							break;
						}
					}
				}
			} else {
				Debug.Log("Waiting recover breath to execute any other move.");
			}
		}
	}

	public  bool TryExecuteMove(Move move) {
		int rng = Random.Range(0,100);
		int stats = 0;
		switch(move.Command) {
			case CommandType.Attack:
				stats += agility;
			break;
			case CommandType.Defense:
				stats += agility;
			break;
		}
		
		// Random.Range with int bounds excludes 100, so rolls run from 0 to 99; a Chance plus
		// stats of 22 succeeds on 23 of the 100 values. Special moves add no stat.
		return rng <= (move.Chance + stats);
	}

	private void ChangeState(MonsterState monsterState) {
		this.monsterState = monsterState;
		switch(monsterState) {
			case MonsterState.Resting:
				animator.SetTrigger("recovering");
			break;
			case MonsterState.Suffering:
				animator.SetTrigger("damage");
				break;
			case MonsterState.Attacking:
				animator.SetTrigger("attacking");
				break;
			case MonsterState.Defeated:
				animator.SetBool("defeated", IsDefeat);
				break;
			case MonsterState.Waiting:
				animator.SetTrigger("waiting");
				break;
		}
	}
 

	private void PerformeMove(Move move)
	{
		if(isRestToNextMove) {
			switch(move.Command) {
				case CommandType.Attack:
					ChangeState(MonsterState.Attacking);
					Opponent.ReceiveMyDamage(strength);
					Debug.Log(Opponent.transform.name);
					break;
				default:
					break;
			}
			isRestToNextMove = false;
		}
	}

	public void ReceiveMyDamage(int damageValue ) {
		hp -= damageValue;
		Debug.Log(MonsterName + ": recebendo " + damageValue + " de dano.");
		// Suffering is set before the defeat check, so a killing blow fires the damage trigger and
		// then sets the defeated bool.
		ChangeState(MonsterState.Suffering);
		if(hp <= 0) {
			hp = 0;
			isDefeat = true;
			ChangeState(MonsterState.Defeated);
			TamerGameManager.DisableTamers();
		} 
	}

	public void ShowMoves() {
		string allMoves = "";

		for(int i = 0; i<moves.Count;i++) {
			allMoves += moves[i].Name;
		}
		Debug.Log(MonsterName + " moves: " + allMoves +".");
	}

	public string GetState() {
		return monsterState.ToString();
	}
}
