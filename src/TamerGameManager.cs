/*
 * Links the left and right tamers' monsters as each other's opponents in Start, reads the A and P
 * keys each frame and forwards them as attack commands, and mirrors both monster states into UI
 * text. Once DisableTamers reports a defeat, it logs the winner and reloads scene 0 three seconds
 * later. The battle flags are static so that Monster can call DisableTamers without an instance;
 * Start resets them because static values survive the scene reload.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TamerGameManager : MonoBehaviour
{
	public GameObject objectTamerLeft;
	public GameObject objectTamerRight;
	public Text monsterNameLeft, monsterNameRight;
	public Text StateLeftText, StateRightText;
	static Tamer tamerLeft;
	static Tamer tamerRight;
	bool changeInputPrecedence = false;
	float restartTimeElapsed = 0;
	static bool isBattleEnded = false;
	static bool isRewardsToWinner = false;

		#region Unity Events

	void Start ()
	{
		isBattleEnded = false;
		isRewardsToWinner = false;

		tamerLeft = objectTamerLeft.GetComponent<Tamer>();
		tamerRight = objectTamerRight.GetComponent<Tamer>();
		
		tamerLeft.MyPet.Opponent = tamerRight.MyPet;
		tamerRight.MyPet.Opponent = tamerLeft.MyPet;

		monsterNameLeft.text = tamerLeft.MyPet.MonsterName;
		monsterNameRight.text =  tamerRight.MyPet.MonsterName;
	}

	// Update is called once per frame
	void Update ()
	{
		//Inputs
		if(changeInputPrecedence) {
			//Move One
			if(Input.GetKeyDown(KeyCode.A)) {
				tamerLeft.MyPet.ListenTamer(CommandType.Attack, TamerSide.Left);
			} 
			if(Input.GetKeyDown(KeyCode.P)) {
				tamerRight.MyPet.ListenTamer(CommandType.Attack, TamerSide.Right);
			}
		} else {
			if (Input.GetKeyDown(KeyCode.P))
			{
				tamerRight.MyPet.ListenTamer(CommandType.Attack, TamerSide.Right);

			}
			if(Input.GetKeyDown(KeyCode.A)) {
				tamerLeft.MyPet.ListenTamer(CommandType.Attack, TamerSide.Left);

			}
		}
		// Alternates each frame which key is checked first, so when A and P are pressed in the
		// same frame, neither side always acts first.
		changeInputPrecedence = !changeInputPrecedence;

		// Runs once, because isRewardsToWinner is set right after logging, so the winner message
		// appears a single time.
		if(isBattleEnded && !isRewardsToWinner) {
			if(tamerLeft.MyPet.IsDefeat) {
				Debug.Log("Tamer Right Wins!");
			} else if (tamerRight.MyPet.IsDefeat) {
				Debug.Log("Tamer Left Wins!");
			}
			isRewardsToWinner = true;
		}

		if(isRewardsToWinner) {
			restartTimeElapsed += Time.deltaTime;
			if(restartTimeElapsed >=  3) SceneManager.LoadScene(0);
		}
		StateLeftText.text =  tamerLeft.MyPet.GetState();
		StateRightText.text =  tamerRight.MyPet.GetState();
	}

	private static Tamer GetTamer(TamerSide tamerSide) {
		Tamer player = null;
		if(tamerSide == TamerSide.Left) player = tamerRight;
		else if(tamerSide == TamerSide.Right) player = tamerLeft;
		return player;
	}
	#endregion 


	public static void DisableTamers() {
		tamerLeft.ExitBattle();
		tamerRight.ExitBattle();
		isBattleEnded = true;
	}
}
