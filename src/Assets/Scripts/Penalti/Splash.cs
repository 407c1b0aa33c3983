using UnityEngine;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// This loads the Penalty scene after 2 seconds. Invoke finds Go by its name.
		Invoke("Go",2);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Go()
	{
		Application.LoadLevel("Penalty");
	}
}
