/*
 * Drives a touch-controlled rider in Unity. Each Update hit-tests every active touch against
 * on-screen GUITexture pads for forward, left, right, stunt and booster, then adds relative force,
 * rotates, or plays animations. Touching the object named "m2" counts as ground, and leaving it
 * switches to airborne, which allows stunts and counts frames toward a scene reload. Score rises
 * by 20 per frame while scoreboard is set, is saved to PlayerPrefs as the high score, and can be
 * spent on a booster. OnGUI draws a pause menu whose band flag FixedUpdate turns into frozen time
 * and hidden pads.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Androidtouch2 : MonoBehaviour  {
	/// <summary>
	/// True only between leaving and touching "m2"; stunts can start only while it is set.
	/// </summary>
	public bool plays;
	public float speed;
	public bool speedBoostReady;
	/// <summary>
	/// Stunt choice from 1 to 5, set back to 0 when the forward pad is released.
	/// </summary>
	public int random;
	public bool turn;
	public GUITexture forwardgui;
	public GUITexture leftgui;
	public GUITexture rightgui;
	public GUITexture stuntgui;
	public float Score;
	public GUIText ScoreGUI;
	public string highscorekey = "HighScore";
	public int highscore;
	public GameObject camera1;
	public GameObject camera2;
	/// <summary>
	/// While true, Update adds 20 to Score every frame; landing on "m2" clears it.
	/// </summary>
	public bool scoreboard;
	/// <summary>
	/// Reference layout size; OnGUI scales by Screen size over these, so a 1280x800 screen gives a
	/// scale of 2,2 and button rects stay in 640x400 units.
	/// </summary>
	public float originalWidth=640;
	public float originalHeight=400;
	private Vector3 scale;
	public Texture2D resume;
	public Texture2D mainmenu;
	public Texture2D pause;
	public Texture2D options;
	public Texture2D volumes;
	public Texture2D back;
	public float volume=0.8f;
	public bool showmenu;
	public bool optionmenu;
	public bool band=false;
	public GUISkin mySkin;
	public GUITexture boostergui;
	public bool booster;
	public bool stuntrun;
	public bool isStartingRun=false;
	public bool canAccelerate=true;
	/// <summary>
	/// Frames spent airborne; Update reloads the scene once it passes 2000, roughly 40 seconds if
	/// 50 fps is reached.
	/// </summary>
	public int offground;
	public bool offg;
	/// <summary>
	/// Once band sets timeScale to 0, Unity stops calling FixedUpdate, so the resume button must
	/// restore timeScale itself.
	/// </summary>
	void FixedUpdate () {
		if(band==true)
		{
			Time.timeScale=0;
			forwardgui.enabled=false;
			rightgui.enabled=false;
			leftgui.enabled=false;
			stuntgui.enabled=false;
		}
		if(band==false)
		{
			Time.timeScale=1;
			forwardgui.enabled=true;
			rightgui.enabled=true;
			leftgui.enabled=true;
			stuntgui.enabled=true;
		}
	}
	void OnGUI()
	{
		GUI.skin=mySkin;
		scale.x = Screen.width /  originalWidth;
        scale.y = Screen.height /  originalHeight;
        scale.z = 1;
        // Saved so the scaled matrix is undone after drawing.
        var svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		GUI.Box (new Rect(10,20,150,25),"High Score "+": "+highscore);

		// The chosen volume stays in the volume field so resume can restore it after the mute.
		if(GUI.Button(new Rect (590,20,30,30),pause)){
			AudioListener.volume=0;
			band=true;
			showmenu=true;
		}
		if(showmenu==true){
			if(GUI.Button(new Rect(220,200,200,50),resume)){
				Time.timeScale=1;
				AudioListener.volume=volume;
				showmenu=false;
				band=false;
			}
			if(GUI.Button(new Rect(220,260,200,50),options))
				optionmenu=true;
			if(GUI.Button(new Rect(220,320,200,50),mainmenu)){
				// The time scale and the paused volume carry over into the next scene, so they are
				// reset before loading to keep the menu scene from starting frozen and silent.
				Time.timeScale=1;
				AudioListener.volume=volume;
				Application.LoadLevel("menuscene1");
			}
		}
		if(optionmenu==true){
			// Hides the main pause buttons while options are open; Back brings them back.
			showmenu=false;
			GUI.Label(new Rect(275,240,200,50),volumes);
			// The slider value is applied to the listener every frame, so changes are heard at
			// once.
			volume=GUI.HorizontalSlider(new Rect(220,280,200,30),volume,0,1);
			AudioListener.volume=volume;
			if(GUI.Button(new Rect(220,320,200,50),back)){
				optionmenu=false;
				showmenu=true;
			}
		}
		GUI.matrix = svMat;
	}
	/// <summary>
	/// Runs as a coroutine. isStartingRun stays true for 4 seconds, and during that time Update
	/// pushes the rider forward every frame.
	/// </summary>
	IEnumerator Start () {
		GetComponent<Animation>().Play("idle");
		highscore=PlayerPrefs.GetInt(highscorekey,0);
		camera2.SetActive(false);
		camera1.SetActive(true);
		boostergui.enabled=false;
		booster=false;
		isStartingRun=true;
		yield return new WaitForSeconds(4);
		isStartingRun=false;
	}
	/// <summary>
	/// Started from Update on every frame that a flag is true, so many copies overlap. The earliest
	/// copy clears booster 2 seconds after it starts. If both flags were set, stuntrun waits a
	/// further 2 seconds in that copy.
	/// </summary>
	IEnumerator EndBoostsAfterDelay()
	{	
		if(booster==true)
		{
			yield return new WaitForSeconds(2);
			booster=false;
		}
		if(stuntrun==true)
		{
			yield return new WaitForSeconds(2);
			stuntrun=false;
		}
	}
	/// <summary>
	/// Runs as a coroutine on every frame of contact with "m2". It resets the airborne counters and
	/// updates canAccelerate from whether fall or idle is playing, after a 2-second wait if
	/// acceleration is currently blocked. Touching ground while any of the five stunt animations is
	/// enabled plays fall at speed 4.
	/// </summary>
	IEnumerator OnCollisionStay(Collision other)
	{
		if(other.gameObject.name=="m2"){
			offg=false;
			offground=0;
			plays=false;
			scoreboard=false;
			Debug.Log("GROUND");
			if(canAccelerate==false)
				yield return new WaitForSeconds(2);
			if(GetComponent<Animation>()["fall"].enabled==true)
				canAccelerate=false;
			if(GetComponent<Animation>()["idle"].enabled==true)
				canAccelerate=true;
			if(GetComponent<Animation>()["cyclone"].enabled==true)
			{
				GetComponent<Animation>().Play("fall");
				GetComponent<Animation>()["fall"].speed=4;
				Debug.Log("GAMEOVER1");
			}
			if(GetComponent<Animation>()["backanim"].enabled==true){
				GetComponent<Animation>().Play("fall");
				GetComponent<Animation>()["fall"].speed=4;
				Debug.Log("GAMEOVER2");
			}
			if(GetComponent<Animation>()["newhand"].enabled==true){
				GetComponent<Animation>().Play("fall");
				GetComponent<Animation>()["fall"].speed=4;
				Debug.Log("GAMEOVER3");
			}
			if(GetComponent<Animation>()["wheely"].enabled==true){
				GetComponent<Animation>().Play("fall");
				GetComponent<Animation>()["fall"].speed=4;
				Debug.Log("GAMEOVER4");
			}
			if(GetComponent<Animation>()["setstand"].enabled==true){
				GetComponent<Animation>().Play("fall");
				GetComponent<Animation>()["fall"].speed=4;
				Debug.Log("GAMEOVER5");
			}
		}
	}
	void OnCollisionExit (Collision other)
	{ 
		// Leaving "m2" starts the airborne frame count and enables stunts.
		if(other.gameObject.name=="m2")
		{
			plays=true;
			offg=true;
		}
	}
	void Update () {
		if(isStartingRun==true)
			GetComponent<Rigidbody>().AddRelativeForce(0,0, 200);
		Application.targetFrameRate=50;
		// Compares against the stored value rather than the highscore field, which is only loaded
		// in Start.
		if(Score>PlayerPrefs.GetInt(highscorekey,0)){
			PlayerPrefs.SetInt(highscorekey,(int)Score);
			PlayerPrefs.Save();
		}
		if(offg==true)
		{
			offground++;
			Debug.Log("AIR");
			if(offground>2000)
				Application.LoadLevel(Application.loadedLevel);
		}
		if(booster==true)
		{
			// Applied every frame until EndBoostsAfterDelay clears booster, so the push lasts
			// about 2 seconds.
			GetComponent<Rigidbody>().AddRelativeForce(0,0, 320);
			StartCoroutine(EndBoostsAfterDelay());
		}
		if(stuntrun==true)
		{
			GetComponent<Rigidbody>().AddRelativeForce(0,0, 120);
			StartCoroutine(EndBoostsAfterDelay());
		}	
		if(scoreboard==true)
		{
			Score+=20;
			ScoreGUI.text="Score: "+Score.ToString();
		}
		// The booster pad appears at 1000 points; pressing it hides the pad again and spends those
		// 1000 points.
		if(Score>=1000)
		boostergui.enabled=true;
		// Every touch is tested against every pad, so one finger can steer while another
		// accelerates.
		for (var i= 0; i <Input.touchCount; i++) {
			var touch = Input.GetTouch(i);
			if(touch.phase==TouchPhase.Began&&boostergui.HitTest(touch.position)&&boostergui.enabled==true)
			{
				booster=true;
				boostergui.enabled=false;
				Score=Score-1000;
			}
			// Only the Moved phase accelerates, so a finger resting still on the pad adds no
			// force. Each frame adds 270 force and 1 to speed; at 100, pendle plays at double
			// speed.
			if(canAccelerate==true)
			if(touch.phase==TouchPhase.Moved&&forwardgui.HitTest(touch.position)&&forwardgui.enabled==true) 
			{
				scoreboard=false;
				camera1.SetActive(true);
				camera2.SetActive(false);
				GetComponent<Rigidbody>().AddRelativeForce(0,0, 270);
				if(turn==false)
				GetComponent<Animation>().Play("pendle");
				speed+=1;
				if(speed>=100)
				{
					speedBoostReady=true;
					if(turn==false)
					{
						GetComponent<Animation>().Play("pendle");
						GetComponent<Animation>()["pendle"].speed=2;
					}
				}
			}
			if(touch.phase==TouchPhase.Moved&&leftgui.HitTest(touch.position)&&leftgui.enabled==true) 
			{
					turn=true;
		 			GetComponent<Animation>().Play("left");
		 			transform.Rotate(0,-2,0);
		 			Debug.Log("leftturn");
		 	}
		 	// Releasing a turn pad clears turn, so forward input can restart pendle.
		 	if(touch.phase==TouchPhase.Ended&&leftgui.HitTest(touch.position)) 
			 {
			 turn=false;
		 	}
			if(touch.phase==TouchPhase.Moved&&rightgui.HitTest(touch.position)&&rightgui.enabled==true) 
			{
				turn=true;
		 		GetComponent<Animation>().Play("right");
		 		transform.Rotate(0,2,0);
		 	}
		 	if(touch.phase==TouchPhase.Ended&&rightgui.HitTest(touch.position)) 
		 	{
		 	turn=false;
		 	}
		 	// Releasing or cancelling on the forward pad resets speed to 0 and returns to idle.
		 	if(touch.phase==TouchPhase.Ended&&forwardgui.HitTest(touch.position)) 
		 	{
		 		random=0;
		 		speed-=1;
		 		speedBoostReady=false;
		 		speed=0;
		 		GetComponent<Animation>().Play("idle");
		 	}
			if(touch.phase==TouchPhase.Canceled&&forwardgui.HitTest(touch.position)) 
		 	{
		 	random=0;
		 		speed-=1;
		 		speedBoostReady=false;
		 		speed=0;
		 		GetComponent<Animation>().Play("idle");
		 	}
			if(plays){
				if(touch.phase==TouchPhase.Began&&stuntgui.HitTest(touch.position)&&stuntgui.enabled==true)
				{
					stuntrun=true;
					// The integer Range excludes its upper bound, so the result is 1 to 5, one per
					// stunt animation below.
					random=Random.Range(1,6);
					if(random==1)
					{
						GetComponent<Animation>().Stop("pendle");
						GetComponent<Animation>().Play("cyclone");
						GetComponent<Animation>()["cyclone"].speed=0.5f;
						camera1.SetActive(false);
						camera2.SetActive(true);
						if(GetComponent<Animation>()["cyclone"].enabled==true)
						 scoreboard=true;
					}
					if(random==2)
					{
						GetComponent<Animation>().Stop("pendle");
						GetComponent<Animation>().Play("newhand");
						GetComponent<Animation>()["newhand"].speed=3;
						camera1.SetActive(false);
						camera2.SetActive(true);
						if(GetComponent<Animation>()["newhand"].enabled==true)
						 scoreboard=true;
					}
					if(random==3)
					{
						GetComponent<Animation>().Stop("pendle");
						GetComponent<Animation>().Play("backanim");
						GetComponent<Animation>()["backanim"].speed=5;
						camera1.SetActive(false);
						camera2.SetActive(true);
						if(GetComponent<Animation>()["backanim"].enabled==true)
						 scoreboard=true;
					}
					if(random==4)
					{
						GetComponent<Animation>().Stop("pendle");
						GetComponent<Animation>().Play("setstand");
						GetComponent<Animation>()["setstand"].speed=2;
						camera1.SetActive(false);
						camera2.SetActive(true);
						if(GetComponent<Animation>()["setstand"].enabled==true)
						 scoreboard=true;
					}
					if(random==5)
					{
						GetComponent<Animation>().Stop("pendle");
						GetComponent<Animation>().Play("wheely");
						GetComponent<Animation>()["wheely"].speed=1;
						camera1.SetActive(false);
						camera2.SetActive(true);
						if(GetComponent<Animation>()["wheely"].enabled==true)
						 scoreboard=true;
					}
				}
		 	// Sits inside the plays check and the touch loop, so pendle drops back to normal speed
		 	// only while airborne with a touch present.
		 	if(speed<100)
		 	GetComponent<Animation>()["pendle"].speed=1;
			}
		}
	}
}
