/*
 * Drives a clickable menu object whose ButtonType picks what a mouse release on its collider does.
 * The actions are showing or hiding the tutorial panel, loading the gameplay scene, opening store
 * pages, quitting, or sharing through the Facebook SDK or ShareController. Facebook share results
 * arrive later in OnShare, which only logs them.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using UnityEngine.UI;

public class ButtonClose : MonoBehaviour {
	public enum ButtonType{
		btnClose,btnPlay,btnHelp,btnRate,btnMore,btnQuit,
		btnShare,btnShareG,btnShareT
	}
	/// <summary>
	/// The panel.
	/// </summary>
	public GameObject panelTutorial;
	/// <summary>
	///The button Type
	/// </summary>
	public ButtonType bt;

	void Start () {
		// Every instance hides the panel at start, so several buttons sharing one panel leave it
		// hidden until Help is clicked.
		panelTutorial.SetActive (false);
	}

	private void OnMouseUp(){
		if (bt == ButtonType.btnClose) {
			panelTutorial.SetActive (false);
			// Restores normal time in case play was frozen while the panel was open.
			Time.timeScale = 1;
		} else if (bt == ButtonType.btnPlay) {
	
			Application.LoadLevel("GamePlay");
		}
		else if (bt == ButtonType.btnHelp) {
			panelTutorial.SetActive(true);
		}else if(bt ==ButtonType.btnMore){
			Application.OpenURL("market://search?q=pub: Bribefen Co.,Ltd");
		}else if(bt == ButtonType.btnRate){
			Application.OpenURL("market://details?id=uk.co.bribefen.pandahero");
		}else if(bt == ButtonType.btnQuit){
			Application.Quit();
		}else if(bt == ButtonType.btnShare){
            FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero"), "Panda Hero", "Funny with Panda Hero Game", null, OnShare);
		
		}else if(bt == ButtonType.btnShareG){
			string text = " Funny With Panda Hero https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero";
			ShareController.ShareGooglePlus(text);
		
		}else if(bt == ButtonType.btnShareT){
			string text = " Funny With Panda Hero https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero";
			ShareController.ShareTwitter(text);
		}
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
        else {
            Debug.Log("Share Success");
        }
    }
}
