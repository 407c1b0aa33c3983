using UnityEngine;

public class PorteriaController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Making the body kinematic without gravity leaves it fixed where it struck.
	/// </summary>
	void OnCollisionEnter (Collision col)
	{
		col.rigidbody.isKinematic = true;
		col.rigidbody.useGravity = false;


	}
}
