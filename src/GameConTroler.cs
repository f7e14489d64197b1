/*
 * Runs the gameplay scene. Start sets up the pause and volume UI and launches two self-restarting
 * coroutines: one spawns a random enemy every 0.5 to 3 seconds, the other a random item every 15
 * to 29 seconds. The public methods are UI handlers for pause, resume, scene changes, rating,
 * volume and sharing. Pausing sets Time.timeScale to 0, which also halts both spawners because
 * WaitForSeconds runs on scaled time.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System;
using UnityEngine.UI;

public class GameConTroler : MonoBehaviour {
	public Transform IbotLeft1,IbotRight1,IbotLeft2,IbotRight2,IbotLeft3,IbotRight3;
	public GameObject[] EnemiesLeft,item,posItem;
	public GameObject panelPause,buttonHit,buttonShit;
	public AudioSource ad;
	public Button buttonVolume,buttonUnVolume;

	void Start () {
		ad = GetComponent<AudioSource>();
		buttonHit.SetActive (true);
		buttonShit.SetActive (true);
		panelPause.SetActive (false);
		StartCoroutine (InstanceEnemies ());
		StartCoroutine (InstanceItem ());
		// A stored volume of 1 means muted; a missing key reads as 0, so sound plays until the
		// player mutes it.
		if (PlayerPrefs.GetInt ("volume")==1) {
			ad.Stop();
			buttonVolume.gameObject.SetActive(false);
			buttonUnVolume.gameObject.SetActive(true);
		} else {
			ad.Play();
			buttonVolume.gameObject.SetActive(true);
			buttonUnVolume.gameObject.SetActive(false);
		}
	}
	private Enemies SpawnedEnemy(GameObject spawned){
		Enemies e = spawned != null ? spawned.GetComponent<Enemies>() : null;
		return e != null ? e : FindObjectOfType<Enemies>();
	}
	private void RandomEnemies(){
		// The integer overload excludes the maximum, so p picks one of three lanes (0 to 2) and a
		// picks a side (0 left, 1 right); for example p = 1, a = 1 spawns at IbotRight2 facing y
		// 180.
		int p = UnityEngine.Random.RandomRange (0, 3);
		int a = UnityEngine.Random.RandomRange (0, 2);
			if (p == 0) {
			if(a==0){
				// Both sides draw from EnemiesLeft; left spawns face y 0 and right spawns y 180,
				// the two values Enemies checks when knocking a scored enemy away.
				int rn = UnityEngine.Random.Range(0,EnemiesLeft.Length);
				GameObject g = Instantiate (EnemiesLeft [rn], IbotLeft1.transform.position, transform.rotation) as GameObject;
				Enemies e = SpawnedEnemy(g);
				e.Angle = new Vector2(0,0);
			}else{
					int rn = UnityEngine.Random.Range(0,EnemiesLeft.Length);
					GameObject g = Instantiate (EnemiesLeft [rn], IbotRight1.transform.position, transform.rotation) as GameObject;
				Enemies e = SpawnedEnemy(g);
				e.Angle = new Vector2(0,180);
				}
			}else if (p == 1) {
			if(a==0){
				int rn = UnityEngine.Random.Range(0,EnemiesLeft.Length);
				GameObject g = Instantiate (EnemiesLeft [rn], IbotLeft2.transform.position, transform.rotation) as GameObject;
				Enemies e = SpawnedEnemy(g);
				e.Angle = new Vector2(0,0);
			}else{
					int rn = UnityEngine.Random.Range(0,EnemiesLeft.Length);
					GameObject g = Instantiate (EnemiesLeft [rn], IbotRight2.transform.position, transform.rotation) as GameObject;
				Enemies e = SpawnedEnemy(g);
				e.Angle = new Vector2(0,180);
				}
			}else if(p == 2) {
			if(a==0){
				int rn = UnityEngine.Random.Range(0,EnemiesLeft.Length);
				GameObject g = Instantiate (EnemiesLeft [rn], IbotLeft3.transform.position, transform.rotation) as GameObject;
				Enemies e = SpawnedEnemy(g);
				e.Angle = new Vector2(0,0);
			}else{
					int rn = UnityEngine.Random.Range(0,EnemiesLeft.Length);
					GameObject g = Instantiate (EnemiesLeft [rn], IbotRight3.transform.position, transform.rotation) as GameObject;
				Enemies e = SpawnedEnemy(g);
				e.Angle = new Vector2(0,180);
				}
			}
	}
	IEnumerator InstanceEnemies(){
		RandomEnemies ();
		// Each run spawns one enemy, waits, then starts a fresh copy of itself, so spawning
		// continues until this object is disabled or destroyed.
		yield return new WaitForSeconds (UnityEngine.Random.Range(0.5f,3.0f));
		StartCoroutine (InstanceEnemies ());
	}
	private void RandomItem(){
		// p ranges over 0 to 6 and a roll of 6 matches no branch, so about one wait in seven adds
		// no item; items 4 and 5 reuse spawn points 0 and 1, so item needs six entries and posItem
		// four.
		int p = UnityEngine.Random.RandomRange (0, 7);
		if (p == 0) {
			Instantiate (item[0],posItem[0].transform.position,transform.rotation);
		} else if (p == 1) {
			Instantiate (item[1],posItem[1].transform.position,transform.rotation);
		}else if (p == 2) {
			Instantiate (item[2],posItem[2].transform.position,transform.rotation);
		}else if (p == 3) {
			Instantiate (item[3],posItem[3].transform.position,transform.rotation);
		}else if (p == 4) {
			Instantiate (item[4],posItem[0].transform.position,transform.rotation);
		}else if (p == 5) {
			Instantiate (item[5],posItem[1].transform.position,transform.rotation);
		}
	}
	IEnumerator InstanceItem(){
		RandomItem ();
		// With integer arguments the wait is a whole number from 15 to 29 seconds.
		yield return new WaitForSeconds (UnityEngine.Random.Range(15,30));
		StartCoroutine (InstanceItem ());
	}
	public void btnContinue (){
		buttonHit.SetActive (true);
		buttonShit.SetActive (true);
		panelPause.SetActive (false);
		Time.timeScale =1;
	}
	public void btnPause(){
		buttonHit.SetActive (false);
		buttonShit.SetActive (false);
		panelPause.SetActive (true);
		Time.timeScale =0;
	}
	public void btnRate(){
		Application.OpenURL("market://details?id=uk.co.bribefen.pandahero");
		Time.timeScale =1;
	}
	public void btnHome(){
		// Time is reset before loading because timeScale carries across scenes, and a scene loaded
		// from pause would otherwise start frozen.
		Time.timeScale =1;
		Application.LoadLevel("menu");
	}
	public void btnTry(){
		Time.timeScale =1;
		Application.LoadLevel("GamePlay");
	}
	public void btnVolume(){
		ad.Stop();
		buttonVolume.gameObject.SetActive(false);
		buttonUnVolume.gameObject.SetActive(true);
		// Saving the choice lets Start restore the muted state on the next load.
		PlayerPrefs.SetInt ("volume", 1);

	}
	public void btnUnVolume(){
		ad.Play();
		buttonVolume.gameObject.SetActive(true);
		buttonUnVolume.gameObject.SetActive(false);
		PlayerPrefs.SetInt ("volume", 0);
	}
	public void buttonShare(){
        FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero"), "Panda Hero", "Funny with Panda Hero Game", null, OnShare);
	}
    private void OnShare(IShareResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Share Error");
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            Debug.Log("Post id");
        }
        else
        {
            Debug.Log("Share Success");
        }
    }
	public void buttonShareG(){
		string text = " Funny With Panda Hero https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero";
		ShareController.ShareGooglePlus(text);
	}
	public void buttonShareT(){
		string text = " Funny With Panda Hero https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero";
		ShareController.ShareTwitter(text);
	}
}
