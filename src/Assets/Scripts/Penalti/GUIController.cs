/*
 * Runs the game's menu and scoring: IMGUI draws the score, title, start button and high score,
 * GUITextures show the remaining lives, and the best score is kept in PlayerPrefs. The static
 * isInGame flag is the switch that other scripts read; the start button sets it and losing the
 * last life clears it. Goals and misses arrive through UpdateScore and UpdateLives.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {

	public AudioClip goalSound,
	failSound,
	initSound;

	public GUISkin mygS;

	public string nameGame = "PiojoGoool";
	public int sizeFont = 1080;
	public int sizeFontMain = 600;
	public static bool isInGame = false;

	private Animator animPiojo;
	private int score;
	/// <summary>
	/// Index of the highest visible life texture; 2 allows three misses (indices 2, 1, 0).
	/// </summary>
	private int lives = 2;
	private int highScore;
	private float pixelBall;
	private string[] animations = {"stateFalla1","stateFalla3"};
	private string[] animGoal = {"stateGol","stateGol2"};

	private GUITexture[] livesBall;

	private void Awake()
	{
		animPiojo = GetComponentInChildren<Animator>();
		SetLivesPos();
		highScore = PlayerPrefs.GetInt("HighScore");
		AdjustFontSize ();
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){

			CheckHigh();
		}

		if(isInGame)
		{
			if(Input.GetKeyDown(KeyCode.A)){

				UpdateLives();
			}
			
			if(Input.GetKeyDown(KeyCode.S)){
				
				UpdateScore();
			}
		}
		
	}
	
	private void SetLivesPos()
	{

		// All textures but the last form a row from the left, one ball-width apart, where a width
		// is Screen.width/17 in integer division (1920 wide gives 112, so x = 112, 224, ...); the
		// last texture sits five widths from the right edge. Re-enabling them and resetting lives
		// and score here is what starts a fresh game from the button.
		livesBall = FindObjectsOfType(typeof(GUITexture)) as GUITexture[];
		pixelBall = (Screen.width/17);

		for(int i = livesBall.Length-2; i > -1; i--)
		{
			livesBall[i].pixelInset = new Rect(0 + pixelBall ,Screen.height - (Screen.width/17),(Screen.width/17),(Screen.width/17));
			pixelBall += Screen.width/17;
		}

		livesBall[livesBall.Length-1].pixelInset = new Rect(Screen.width - ((Screen.width/17)*5),Screen.height - (Screen.width/17),(Screen.width/17),(Screen.width/17));

		for(int i = 0; i < livesBall.Length; i++)
		{
			livesBall[i].guiTexture.enabled = true;
			lives = 2;
			score = 0;
		}

	}

	public void UpdateLives()
	{
		if(isInGame)
		{
			// Hides the texture at the current index, then decrements; the third miss takes lives
			// from 0 to -1, which saves the high score and ends the game.
			if(lives > -1)
			{
				animPiojo.SetTrigger(animations[Random.Range(0, animations.Length)]);
				AudioSource.PlayClipAtPoint(failSound, Vector2.zero, 1f);
				livesBall[lives].guiTexture.enabled = false;
				lives--;
			}

			if(lives == -1)
			{
				CheckHigh();
				isInGame = false; 
			}
		}
	}

	public void UpdateScore()
	{
		if(isInGame)
		{
			animPiojo.SetTrigger(animGoal[Random.Range(0, animGoal.Length)]);
			AudioSource.PlayClipAtPoint(goalSound, Vector2.zero, .5f);
			score++;
		}
	}

	private void CheckHigh()
	{
		if(highScore < score)
		{
			highScore = score;
			PlayerPrefs.SetInt("HighScore", highScore);
			PlayerPrefs.Save();
		}
	}

	private void OnGUI()
	{
		GUI.skin = mygS;
		GUI.Label(new Rect(Screen.width - (Screen.width/2.5f), Screen.height - ((Screen.height/8)*8.5f), Screen.width/2, Screen.height/4),
		          "x " + score.ToString());

		if(!isInGame)
		{
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 - Screen.height/4, Screen.width/2, Screen.height/4),
			          nameGame,mygS.customStyles[2]);

			if(GUI.Button(new Rect(Screen.width/2 -  Screen.width/8, Screen.height/2.2f, Screen.width/4, Screen.height/4),
			              string.Empty))
			{
				isInGame = true;
				AudioSource.PlayClipAtPoint(initSound, Vector2.zero, 1f);
				SetLivesPos ();
			}

			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 + Screen.height/6f, Screen.width/2, Screen.height/4),
			          "High Score",mygS.customStyles[0]);
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 + Screen.height/4.5f, Screen.width/2, Screen.height/4),
			          highScore.ToString(),mygS.customStyles[1]);
		}
	}

	private void AdjustFontSize()
	{
		// Integer size from a half-width by quarter-height area: at 1920x1080, 960*270/1080 = 240;
		// the title divides by sizeFontMain instead.
		mygS.label.fontSize = (Screen.width/2 * (Screen.height/4)) / sizeFont;
		mygS.customStyles[0].fontSize = (Screen.width/2 * (Screen.height/4)) / sizeFont;
		mygS.customStyles[1].fontSize = (Screen.width/2 * (Screen.height/4)) / sizeFont;
		mygS.customStyles[2].fontSize = (Screen.width/2 * (Screen.height/4)) / sizeFontMain;
	}
}
