/*
 * Drives the player character: it moves between six fixed slots by swipe or the A and D keys,
 * moves up and down within vertical limits, and reacts to trigger contacts with enemies, pickups
 * and bombs. Update ticks a minutes-and-seconds clock, keeps the best score stored in PlayerPrefs,
 * and sets an Enemies object's speedE from the elapsed minute. A clock pickup overrides that speed
 * for three seconds. Contact with an enemy or bot starts a delayed game over that pauses time, and
 * the UI buttons resume it. Ads are requested in Start and shown on repeated bot contacts, on
 * Escape and from the panel buttons.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Player : MonoBehaviour {
	public GoogleAnalyticsV3 google;
	private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;



    public Transform posLeft1;
	public Transform posRight1;
	public Transform posLeft2;
	public Transform posRight2;
	public Transform posLeft3;
	public Transform posRight3;
    public Text lbScore;
	public Text lbHightScore;
	public Text lbShowScore;
	private bool checkProtect;
	public float  maTime;

	/// <summary>
	/// Minimum distance, in screen pixels, between touch press and release for MovePlayer to treat
	/// the touch as a swipe.
	/// </summary>
	public float minSwipeDist;
	private float startTime,endTime;
	private Vector3 startPos,endPos;
	private float swipeDistance;
	private float swipeTime;

	public Text lbTimerMinute;
	public Text lbSecond;
	public int Score;
	/// <summary>
	/// Seconds within the current minute, summed from deltaTime and reset at 60; minute counts
	/// these rollovers and picks the enemy speed tier.
	/// </summary>
	private float second;
	private float minute;
	/// <summary>
	/// Set by a clock pickup; while it is true, Update holds enemy speed at 0.2 and counts
	/// timeSpeed down from 3.
	/// </summary>
	private bool checkSpeed;
	private bool checkEne;
	private float timeSpeed = 3f;
	//Item
	public GameObject bombeffect;
	private int countItem;
	public GameObject add50;
	public GameObject add100;
	public Animator anim;

	//pannel game over
	public GameObject pannelGameOver;
	//audio
	public AudioSource ad;
	public AudioClip clipOver;
	public AudioClip clipBom;
	public AudioClip clipHit;
	public AudioClip clipTing;

	public GameObject posShit;
	public GameObject shit;
	/// <summary>
	/// Starts at 0, so holding the spawn button spawns on the first frame and then every 0.5
	/// seconds; it is not reset on release.
	/// </summary>
	private float rateShit;
	public GameObject panelShit;
	/// <summary>
	/// Indices 0 and 1 are always toggled together, so at least two entries are needed.
	/// </summary>
	public  GameObject[]  btHit;
    public GameObject panelNote;
    public bool checkDiePlayer;
    private int countDie;

	string idBigads = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	string idVideoAds = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	/// <summary>
	/// Lane changes compare x exactly against the slot positions, so the player must start on a
	/// slot.
	/// </summary>
	void Awake(){
		this.transform.position = posLeft2.position;
	}
	void Start(){
		google.StartSession ();
		google.LogScreen ("Game Play");
		// GetInt returns 0 for a missing key, so the first run shows a best score of 0.
		lbHightScore.text = PlayerPrefs.GetInt ("hc").ToString ();
		ad = GetComponent<AudioSource>();
		btHit [0].SetActive (true);
		btHit [1].SetActive (true);
		pannelGameOver.SetActive (false);
        panelNote.SetActive(false);
		anim = GetComponent<Animator> ();
		lbTimerMinute.text = minute.ToString ("00") + " :";
		lbScore.text = Score.ToString ();
		this.transform.position = posLeft2.position;
		panelShit.SetActive (false);
		RequestInterstitial();
		RequestRewardBasedVideo();
	}
	void Update(){
		// Writes the best score whenever the score equals or passes it, so hc is current whenever
		// play stops.
		if (PlayerPrefs.GetInt ("hc") <= Score) {
			PlayerPrefs.SetInt ("hc", Score);
			lbHightScore.text = PlayerPrefs.GetInt ("hc").ToString ();
		}
		lbShowScore.text = Score.ToString ();
		lbScore.text = Score.ToString ();
		// At 60 frames a second, second reaches 60 after about 3600 frames; minute then rises by
		// one and second restarts at 0.
		second += Time.deltaTime;
		lbSecond.text = second.ToString ("00");
		lbTimerMinute.text = minute.ToString ("00") + " :";
		if (second >= 60) {
			minute++;
			lbTimerMinute.text = minute.ToString ("00") + " :";
			second = 0;
			lbSecond.text = "" + second;
		}
		//level dat
		if (minute >= 1 && minute < 2) {
			Enemies e = FindObjectOfType<Enemies> ();
			if (e != null) {
				e.speedE = 1f;
				
				
			}
		} else if (minute > 2 && minute < 4) {
			Enemies e = FindObjectOfType<Enemies> ();
			if (e != null) {
				e.speedE = 1.5f;
				
				
			}

			
		} else if (minute > 4 && minute < 8) {
			Enemies e = FindObjectOfType<Enemies> ();
			if (e != null) {
				e.speedE = 2f;
				
				
			}
		} else if (minute > 8) {
			Enemies e = FindObjectOfType<Enemies> ();
			if (e != null) {
				e.speedE = 3f;
				
				
			}
		}
		// During the clock effect, speed is forced to 0.2 every frame. When the countdown reaches
		// 0, the flag clears, timeSpeed goes back to 3 for the next pickup, and the tier speed for
		// the current minute is restored, which is 0.5 before the first minute.
		if (checkSpeed) {
			timeSpeed -= Time.deltaTime;
			Enemies e = FindObjectOfType<Enemies> ();
			if (e != null) {
				e.speedE = 0.2f;
							
			}

			if (timeSpeed <= 0) {
				checkSpeed = false;
				timeSpeed = 3 ;
				if (second >= 60) {
					minute++;
					lbTimerMinute.text = minute.ToString ("00") + " :";
					second = 0;
					lbSecond.text = "" + second;
				}
				//level dat
				if (minute < 1) {
					if (e != null) {
						e.speedE = 0.5f;
					}
				} else if (minute >= 1 && minute < 2) {
					if (e != null) {
						e.speedE = 1f;
						
						
					}
				} else if (minute > 2 && minute < 4) {
					if (e != null) {
						e.speedE = 1.5f;
						
						
					}
					
				} else if (minute > 4 && minute <= 8) {
					if (e != null) {
						e.speedE = 2f;
						
					}
				} else if (minute > 8) {
					if (e != null) {
						e.speedE = 3f;
						
						
					}
				}
				
			}
		} else if (minute >= 1 && minute < 3) {
			Enemies e = FindObjectOfType<Enemies> ();
			if (e != null) {
				e.speedE = 1f;
				
				
			}
		} else if (minute > 3 && minute < 5) {
			Enemies e = FindObjectOfType<Enemies> ();
			if (e != null) {
				e.speedE = 1.5f;
				
				
			}
		}
		
		// Time is restored first because the game-over and note panels leave timeScale at 0.
		if(Input.GetKey(KeyCode.Escape)){
			Time.timeScale = 1f;
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			}
			Application.LoadLevel("menu");
		}
		//Touch
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			// Only logs; the same touch still reaches MovePlayer below.
			if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
			{
				Debug.Log("Touched the UI");
			}         
		}
		MovePlayer ();
		Move ();
		// While HIT is held, the player descends at 7 units a second down to y -3.6, and collision
		// moves from the body's collider to the first child's. Releasing the button swaps the
		// colliders back. Play restarts the sound on every held frame.
		if (ETCInput.GetButton("HIT")) {
			ad.Play();
			if(transform.position.y > -3.6f){
				GameObject child = transform.GetChild (0).gameObject;
				GetComponent<Collider2D>().enabled = false;
				child.GetComponent<Collider2D> ().enabled = true;
				transform.Translate(Vector3.down * 7 * Time.deltaTime);
			}
		} else {
			GameObject child = transform.GetChild (0).gameObject;
			GetComponent<Collider2D>().enabled = true;
			child.GetComponent<Collider2D> ().enabled = false;
		}
		if (ETCInput.GetButton("shit")) {
			rateShit-=Time.deltaTime;
			if (rateShit<= 0) {
				Instantiate(shit,posShit.transform.position,transform.rotation);
				rateShit=0.5f;
			}
		}
	}
	private void RequestRewardBasedVideo()
	{
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideo.LoadAd(request, idVideoAds);
	}
	private void RequestInterstitial()
	{
		this.interstitial = new InterstitialAd(idBigads);
		AdRequest request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);
	}
	public void ShowAdsBigFull(){
		if(interstitial.IsLoaded()){
			interstitial.Show();
			Debug.Log ("show ads");
		}else{
			RequestInterstitial();
		}
	}
	/// <summary>
	/// Example: with minSwipeDist at 50, a touch from (100,200) to (180,210) travels about 80.6
	/// pixels and calls Swipe.
	/// </summary>
	void MovePlayer(){
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				anim.SetBool("run",true);
				startTime = Time.time;
				startPos = touch.position;	} else if (touch.phase == TouchPhase.Ended) {
				anim.SetBool("run",false);
				endTime = Time.time;
				endPos = touch.position;
				
				swipeDistance = (endPos - startPos).magnitude;
				swipeTime = endTime - startTime;
				
				if (swipeDistance > minSwipeDist) {
					Swipe ();
				}
			}		
		}
	}
	/// <summary>
	/// The larger swipe component picks the axis, and equal components do nothing. The slots form a
	/// chain: Left1, Right1, Left2, Right2, Left3, Right3. A right swipe steps one slot forward and
	/// a left swipe one slot back, with no move past either end. MoveTowards moves at most 2 units,
	/// and facing becomes y -180 on Right slots and 0 on Left slots.
	/// </summary>
	void Swipe()
	{
		Vector2 direction =  endPos-startPos;
		
		if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
			if(direction.x > 0f)
			{
				if(transform.position.x == posLeft2.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posRight2.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, -180f);
				}else if(transform.position.x == posRight2.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posLeft3.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, 0f);
				}else if(transform.position.x == posLeft3.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posRight3.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, -180f);
				}else if(transform.position.x == posLeft1.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posRight1.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, -180f);
				}else if(transform.position.x == posRight1.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posLeft2.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, 0f);
				}
			}
			else if (direction.x < 0f)
			{
				if(transform.position.x == posLeft2.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posRight1.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, -180f);
				}else if(transform.position.x == posRight1.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posLeft1.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, 0f);
				}else if(transform.position.x == posRight3.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posLeft3.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, 0f);
				}else if(transform.position.x == posLeft3.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posRight2.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, -180f);
				}else if(transform.position.x == posRight2.position.x){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(posLeft2.transform.position.x,transform.position.y,0),2);
					transform.eulerAngles = new Vector2(0, 0f);
				}
			}
		}
		else if(Mathf.Abs(direction.x) < Mathf.Abs(direction.y)){
			// Each vertical swipe moves 70 times deltaTime once, about 1.17 units at 60 frames a
			// second, within the limits 3.5 and -3.8.
			if(direction.y > 0f){
				if(transform.position.y < 3.5f){
					transform.Translate(Vector3.up * 70 * Time.deltaTime);
				}
			}else if(direction.y < 0f){
				if(transform.position.y > -3.8f ){
					transform.Translate (- Vector3.up * 70 * Time.deltaTime);
				}
			}
		}
	}
	/// <summary>
	/// A and D step back or forward along the same chain as Swipe, once per press. W and S move 5
	/// units a second in world space while held, within 3.6 and -3.7. The else-if order lets only
	/// one key act per frame.
	/// </summary>
	void Move(){
		
		
		if (Input.GetKeyDown(KeyCode.A)) {
			anim.SetBool("run",true);
			if (transform.position.x == posLeft2.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posRight1.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2 (0f, -180);
			} else if (transform.position.x == posRight1.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posLeft1.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2(0, 0f);
			} else if (transform.position.x == posRight3.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posLeft3.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2(0, 0f);
			} else if (transform.position.x == posLeft3.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posRight2.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2 (0f, -180);
			} else if (transform.position.x == posRight2.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posLeft2.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2(0, 0f);
			}
			
		} else if (Input.GetKeyDown(KeyCode.D)) {
			anim.SetBool("run",true);
			if (transform.position.x == posLeft2.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posRight2.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2 (0f, -180);
			} else if (transform.position.x == posRight2.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posLeft3.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2(0, 0f);
			} else if (transform.position.x == posLeft3.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posRight3.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2 (0f, -180);
			} else if (transform.position.x == posLeft1.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posRight1.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2 (0f, -180);
			} else if (transform.position.x == posRight1.position.x) {
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (posLeft2.transform.position.x, transform.position.y, 0), 2);
				transform.eulerAngles = new Vector2(0, 0f);
			}
			
		} else if (Input.GetKey(KeyCode.W)) {
			anim.SetBool("run",true);
			if (transform.position.y < 3.6f) {
				transform.Translate (Vector3.up * 5 * Time.deltaTime, Space.World);
			}
			
		} else if (Input.GetKey(KeyCode.S)) {
			anim.SetBool("run",true);
			if (transform.position.y > -3.7f) {
				transform.Translate (- Vector3.up * 5 * Time.deltaTime, Space.World);
				
			}
			
		}
		
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so the panel appears 1.5 game seconds after the hit;
	/// timeScale 0 then pauses play until a button or Escape restores it.
	/// </summary>
	IEnumerator waitDie(){
		
		yield return new WaitForSeconds (1.5f);
		pannelGameOver.SetActive (true);
		btHit [0].SetActive (false);
		btHit [1].SetActive (false);
		ad.PlayOneShot(clipOver);
		Time.timeScale = 0;
		
		
	}
	/// <summary>
	/// A coroutine is started on every physics step of the overlap, and gravityScale 1 lets the
	/// body fall while waitDie runs.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.gameObject.tag =="enemies" || col.gameObject.tag =="bot") {
			anim.SetBool ("die",true);
			GetComponent<Rigidbody2D>().gravityScale = 1f;
			StartCoroutine(waitDie());
		}
		if(col.gameObject.tag == "clock"){
			ad.PlayOneShot(clipTing);
			checkSpeed = true;
			Destroy(col.gameObject);
		}
		// Clears every object tagged enemies or bot and leaves a bombeffect at each one for 0.5
		// seconds. OnTriggerEnter2D does the same on first contact.
		if(col.gameObject.tag == "bomb"){
			ad.PlayOneShot(clipBom);
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemies");
			GameObject[] bots = GameObject.FindGameObjectsWithTag("bot");
			if(enemies != null  || bots != null){
				countItem = enemies.Length;
				foreach(GameObject enemy in enemies){
					GameObject bombA = Instantiate(bombeffect,enemy.transform.position,transform.rotation) as GameObject;
					Destroy(bombA,0.5f);
					Destroy(enemy.gameObject);
				}
				foreach(GameObject bot in bots){
					GameObject bombA = Instantiate(bombeffect,bot.transform.position,transform.rotation) as GameObject;
					Destroy(bombA,0.5f);
					Destroy(bot.gameObject);
				}
				Debug.Log("count item = " + countItem);
			}
			Destroy(col.gameObject);
			
		}


        

	}
	void OnTriggerEnter2D(Collider2D other){
		// Example: the first bot contact raises countDie to 1 and the second to 2, which shows a
		// loaded interstitial or requests one, then resets the count to 0.
		if (other.gameObject.tag == "bot") {
			google.LogScreen("Die Player");
            countDie++;
            if(countDie >= 2)
            {
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
                else
                {
                    RequestInterstitial();
                }
                countDie = 0;
            }
		}

        
        
        if (other.gameObject.tag == "bomb") {
			ad.PlayOneShot(clipBom);
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemies");
            GameObject[] bots = GameObject.FindGameObjectsWithTag("bot");
            if(enemies !=null || bots != null){
				countItem = enemies.Length;
				foreach(GameObject enemy in enemies){
					GameObject bombA = Instantiate(bombeffect,enemy.transform.position,transform.rotation) as GameObject;
					Destroy(bombA,0.5f);
					Destroy(enemy.gameObject);
				}
                foreach (GameObject bot in bots)
                {
                    GameObject bombA = Instantiate(bombeffect, bot.transform.position, transform.rotation) as GameObject;
                    Destroy(bombA, 0.5f);
                    Destroy(bot.gameObject);
                }
                Debug.Log("count item = " + countItem);
			}
			Destroy(other.gameObject);
		}
		if (other.gameObject.tag == "add50") {
			ad.PlayOneShot(clipTing);
			Score += 50;
			// The sc key is separate from hc, which Update maintains.
			PlayerPrefs.SetInt("sc",Score);
			lbScore.text = Score.ToString ();
			Destroy (other.gameObject);
		}
		if (other.gameObject.tag == "add100") {
			ad.PlayOneShot(clipTing);
			Score += 100;
			PlayerPrefs.SetInt("sc",Score);
			lbScore.text = Score.ToString ();
			Destroy (other.gameObject);
		}
	}
	/// <summary>
	/// The rewarded video is tried before the interstitial, and either one resumes play. With
	/// neither loaded, both are requested again and the note panel stays up with time paused until
	/// btnClose.
	/// </summary>
	public void btnOk(){
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
			Time.timeScale = 1;
			panelShit.SetActive(false);
			btHit[0].SetActive(true);
			btHit[1].SetActive(true);
		}else if(interstitial.IsLoaded()){
			interstitial.Show ();
			Time.timeScale = 1;
			panelShit.SetActive (false);
			btHit[0].SetActive(true);
			btHit[1].SetActive(true);
			RequestInterstitial();
		}else{
			RequestInterstitial();
			RequestRewardBasedVideo();
			panelShit.SetActive(false);
			btHit[0].SetActive(false);
			btHit[1].SetActive(false);
            panelNote.SetActive(true);
            Time.timeScale = 0;
		}

	}
	public void btnNo(){
		Time.timeScale = 1;
		panelShit.SetActive(false);
		btHit[0].SetActive(true);
		btHit[1].SetActive(true);
	}
    public void btnClose()
    {
        panelNote.SetActive(false);
        btHit[0].SetActive(true);
        btHit[1].SetActive(true);
        Time.timeScale = 1;
    }

}
