using UnityEngine;

public class Disparo : MonoBehaviour {

	public GameObject balon;
	public Transform[] posDisparo;

	/// <summary>
	/// These flags are static and shared by every instance. At most one direction flag is set per
	/// release, because each accepted swipe clears canplay first.
	/// </summary>
	public static bool canplay = true,
	swipeLeft,
	swipeRight,
	straight;
	
	GameObject bal;
	Vector2 fingerDownPos = Vector2.zero;
	float fingerDownTime = -1;
	float desplazamiento = 35;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// A ball is spawned whenever none exists, so one reappears after the current one is
		// destroyed.
		if(bal == null){
			bal = Instantiate(balon,new Vector3(-1.381165f, 0 , -5.474929f), transform.rotation) as GameObject;
		}else{
			
			if(swipeLeft){
				// The Lerp moves a fixed fraction of the remaining distance each frame, so the
				// ball eases in. At 60 fps the fraction is about 5/60 ≈ 0.083.
				bal.transform.position =  Vector3.Lerp(bal.transform.position, posDisparo[0].position, Time.deltaTime * 5);

			}
			if(swipeRight){
				bal.transform.position =  Vector3.Lerp(bal.transform.position, posDisparo[1].position, Time.deltaTime * 5);

			}
			if(straight){
				bal.transform.position =  Vector3.Lerp(bal.transform.position, posDisparo[2].position, Time.deltaTime * 5);

			}
		}

		if (Input.touchCount > 0){
			
			// The touch we are observing
			Touch touch = Input.GetTouch(0);
			
			// If this is the beginning of touch
			if (touch.phase == TouchPhase.Began){
				
				fingerDownTime = Time.time;
				fingerDownPos = touch.position;
				
			}         
			
			// If we are watching the movement of touch and this is a beginning of swipe motion
			if (touch.phase == TouchPhase.Moved && fingerDownTime < 0){
				
				fingerDownTime = Time.time;
				fingerDownPos = touch.position;
				
			}    
			
			// If we watch end of the touch iteself
			else if (touch.phase == TouchPhase.Ended){
				
				// Is this move in X direciton and is move size is OK
				if (fingerDownPos.x - touch.position.x > desplazamiento && canplay && GUIController.isInGame){
					// This is left swipe
					
					canplay = false;
					
					Debug.Log("SWIPE L: " + (fingerDownPos.x - touch.position.x));
					swipeLeft =true;
				}
				
				// Is this move in X direciton and is move size is OK
				if (fingerDownPos.x - touch.position.x < -desplazamiento && canplay && GUIController.isInGame){
					// This is right swipe
					
					canplay = false;
					
					Debug.Log("SWIPE R: " +(fingerDownPos.x - touch.position.x));
					swipeRight = true;
					
				}
				
				else if (canplay  && GUIController.isInGame){
					// This is straight
					
					canplay = false;
					
					Debug.Log("Straight: " + (Time.time - fingerDownTime));
					straight = true;
					
				}
				
				// Reset fingerDownTime
				fingerDownTime = -1;
				
			}
		}
	
	}
}
