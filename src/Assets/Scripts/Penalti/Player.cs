/*
 * Spins the ball by the active SwipeDetector flag and handles its trigger hits: the goal counts a
 * score, the keeper costs a life. Both drop the ball under gravity, clear the shared swipe flags
 * so a new shot is accepted, and destroy it after 0.5 seconds.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	GUIController controller;

	// Use this for initialization
	void Start () {
		controller = FindObjectOfType<GUIController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(SwipeDetector.actRight)
		{
			// Degrees per frame scale with Time.time, so the spin grows the longer the scene runs.
			transform.Rotate(-Vector3.up * Time.time * 7);
		}
		else if(SwipeDetector.actLeft)
		{
			transform.Rotate(Vector3.up * Time.time * 7);
		}
		else if(SwipeDetector.actCenter)
		{
			transform.Rotate(Vector3.right * Time.time * 7);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Porteria")
		{
			Debug.Log("porteriaaaaaaa");
			rigidbody.useGravity = true;
			SwipeDetector.actCenter = false;
			SwipeDetector.actLeft = false;
			SwipeDetector.actRight = false;
			SwipeDetector.canPlay = true;
			controller.UpdateScore();
			Destroy(gameObject,0.5f);
		}

		if(col.tag == "Portero")
		{			
			Debug.Log("porterooo");
			rigidbody.useGravity = true;
			SwipeDetector.actCenter = false;
			SwipeDetector.actLeft = false;
			SwipeDetector.actRight = false;
			SwipeDetector.canPlay = true;
			controller.UpdateLives();
			Destroy(gameObject,0.5f);
		}
	}
}
