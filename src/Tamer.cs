/*
 * Holds one player's side and monster, and rate-limits CallMoveOne: each call sends an attack
 * command to the monster, then Update blocks further calls for timeToCallAgain seconds, which
 * starts at 1. ExitBattle stops all later calls.
 */
using System.Collections.Generic;
using UnityEngine;

	public enum TamerSide {
		Left,
		Right,
		None,
	}
public class Tamer : MonoBehaviour
{
	public List<Command> commands;
	[SerializeField]
	private GameObject myPet;
	private Monster myPetComponent;
	private bool canCall = true;
	private bool isFinishBattle = false;
	public float timeToCallAgain = 1f;
	public float timeToCallAgainElapsed = 0;
	public TamerSide tamerSide = TamerSide.None;

	#region Unity Events

	public Monster MyPet {
		get { return myPetComponent; }
	}

    void Awake()
    {
		// Assumes myPet carries a Monster component; MyPet returns this cached reference.
		myPetComponent = myPet.GetComponent<Monster>();
		commands = new List<Command>();
    }

	// Update is called once per frame
	void Update ()
	{
		if (!canCall) {
			timeToCallAgainElapsed += Time.deltaTime;
			if(timeToCallAgainElapsed >= timeToCallAgain) {
				timeToCallAgainElapsed = 0;
				canCall = true;
				Debug.Log("Can Call Again.");
			}
		}
	}
	#endregion

	public void CallMoveOne() {
		if(canCall && !isFinishBattle) {
			canCall = false;
			myPetComponent.ListenTamer(CommandType.Attack, tamerSide);
		}
	}

	public void ExitBattle() {
		isFinishBattle = true;
		canCall = true;
	}
}
