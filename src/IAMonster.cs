/*
 * Attaches as a MonoBehaviour; its Start and Update bodies are empty.
 */
using UnityEngine;

public class IAMonster : MonoBehaviour
{
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
