using UnityEngine;

public class SwipeDetector : MonoBehaviour {

	/// <summary>
	/// These flags are static. Player clears them and sets canPlay back to true when the ball hits
	/// the goal or keeper.
	/// </summary>
	public static bool canPlay = true,
	actCenter,
	actLeft,
	actRight;

	public float minSwipeDistY,
	minSwipeDistX;

	public Transform[] posiciones;
	public GameObject balon;
	private GameObject bal;

	private Vector2 startPos;
	private Touch touch;

	public GameObject fondo;

	GoalkeeperController controller;

	void Awake ()
	{
	}

	// Use this for initialization
	void Start () {

		actCenter = false;
		actLeft = false;
		actRight = false;
		canPlay = true;

		bal = Instantiate(balon,new Vector3(-1.381166f, -0.2861111f,  -6.469553f), transform.rotation) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {

		if(bal == null){
			// Player destroys the ball after each hit, so a new one is spawned here.
			bal = Instantiate(balon,new Vector3(-1.381166f, -0.2861111f,  -6.469553f), transform.rotation) as GameObject;
		}

		if(actCenter){
			// With t = deltaTime*10 the ball covers about 17% of the remaining distance per frame
			// at 60 fps.
			bal.transform.position =  Vector3.Lerp(bal.transform.position, posiciones[0].position, Time.deltaTime*10);

		}
		if(actLeft){
			bal.transform.position =  Vector3.Lerp(bal.transform.position, posiciones[1].position, Time.deltaTime*10);

		}
		if(actRight){
			bal.transform.position =  Vector3.Lerp(bal.transform.position, posiciones[2].position, Time.deltaTime*10);

		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			// Leaving the round before reloading scene 0 stops input from being accepted.
			GUIController.isInGame = false;
			Application.LoadLevel(0);
		}
		//If there's a touch:
		if (Input.touchCount > 0 && GUIController.isInGame) {
			
			//Take the first one
			Touch touch = Input.touches[0];
			
			switch (touch.phase) {
				//If it's Began, we save the position
			case TouchPhase.Began:
				startPos = touch.position;
				break;
				
				//If TouchPhase ended, we detect a swipe
			case TouchPhase.Ended:				
				// Releases are ignored while a shot is in flight.
				if(!canPlay)
					break;

				//Check Y axis
				float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				
				//If the distance traveled is higher declared
				if(swipeDistVertical > minSwipeDistY)
				{
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					
					
					
					// Only upward swipes count on this axis. Downward ones are ignored.
					if (swipeValue > 0)//To the up
					{
						Up();
					}
				}
				
				//Same with X distance traveled
				float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				
				// This check runs after the vertical one. Left and Right clear actCenter, so on a
				// diagonal swipe the horizontal direction wins.
				if(swipeDistHorizontal > minSwipeDistX)
				{
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					
					if (swipeValue > 0)//To the right
					{
						Right();
					}
					
					if (swipeValue < 0) //To the left
					{
						Left();
					}
				}
				
				
				break;
			}
			
		}
	}

	void Up()
	{
		actCenter = true;
		canPlay = false;

	}

	void Left()
	{
		actLeft = true;
		actCenter = false;
		canPlay = false;
	}

	void Right()
	{
		actRight = true;
		actCenter = false;
		canPlay = false;
	}
}
