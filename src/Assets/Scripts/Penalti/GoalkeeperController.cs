/*
 * Makes the goalkeeper dive whenever the first touch ends during play, whatever direction the ball
 * was swiped. A coroutine picks a random side, fires an animation trigger, mirrors and shifts the
 * keeper sideways, then after timeToReturn seconds a second coroutine puts him back at the start
 * position.
 */
using UnityEngine;
using System.Collections;

public class GoalkeeperController : MonoBehaviour {

	private Animator anim;

	private int savingSide;

	private float offset;
	private int scaleFactor;

	private float timeToReturn;

	Vector3 firstPos;

	void Start () {
		anim = GetComponent<Animator>();
		// The start position is the anchor for both the sideways dives and the return.
		firstPos = transform.position;

		offset = 2f;
		scaleFactor = 1;

		timeToReturn = 0.7f;
	}

	// Update is called once per frame
	void Update () {

		// If there's a touch...
		if(Input.touchCount > 0 && GUIController.isInGame)
		{
			// If it ends (the player stops touching carefully the screen, not touching at all. It's diferent.)
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				StartCoroutine(Saving());
			}

		}

	}

	IEnumerator Saving()
	{
		// Random a number for the side of the save
		savingSide = Random.Range(0,8);

		// Random.Range with ints excludes 8, so values run 0..7: 0-2 dive left (3 in 8), 3-5 dive
		// right with a negative x scale to mirror the keeper (3 in 8), and 6-7 fall to default, a
		// center save that does not move (2 in 8).
		switch(savingSide)
		{
		case 0:
			anim.SetTrigger("save");
			transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			transform.position = new Vector3(firstPos.x - offset, transform.position.y, transform.position.z);

			break;
		case 1:
			anim.SetTrigger("save");
			transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			transform.position = new Vector3(firstPos.x - offset, transform.position.y, transform.position.z);

			break;
		case 2:
			anim.SetTrigger("save");
			transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			transform.position = new Vector3(firstPos.x - offset, transform.position.y, transform.position.z);

			break;
		case 3:
			anim.SetTrigger("save");
			transform.localScale = new Vector3(-scaleFactor, scaleFactor, scaleFactor);
			transform.position = new Vector3(firstPos.x + offset, transform.position.y, transform.position.z);

			break;
		case 4:
			anim.SetTrigger("save");
			transform.localScale = new Vector3(-scaleFactor, scaleFactor, scaleFactor);
			transform.position = new Vector3(firstPos.x + offset, transform.position.y, transform.position.z);

			break;
		case 5:
			anim.SetTrigger("save");
			transform.localScale = new Vector3(-scaleFactor, scaleFactor, scaleFactor);
			transform.position = new Vector3(firstPos.x + offset, transform.position.y, transform.position.z);

			break;
			// Center
		default:
			anim.SetTrigger("saveCenter");
			transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);

			break;
		}
			
		// The keeper stays shifted for 0.7 seconds before Back restores firstPos.
		yield return new WaitForSeconds(timeToReturn);

		StartCoroutine(Back());

	}

	IEnumerator Back()
	{
		transform.position = firstPos;

		yield return new WaitForSeconds(.1f);
	}
}
