using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadToGameplay : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Space loads scene 1 to start a match.
		if(Input.GetKeyDown(KeyCode.Space)) SceneManager.LoadScene(1);
	}
}
