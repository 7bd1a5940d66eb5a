/*
 * Hides an update prompt when no update URL has been saved, and handles taps on its buttons by
 * object name. "yes" opens the saved URL through Mobilecore, and "no" hides the prompt.
 */
using UnityAndroid;
using UnityEngine;
using UnityEngine.UI;
using System;

public class updateversion : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
        // A missing key gives the empty default, which hides this object.
        string update_game = PlayerPrefs.GetString("update_game", "");
        if(update_game.Equals(""))
        {
            this.gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnMouseDown()
	{
        if (this.name.Equals("yes"))
        {
            string appId = "MOBILECORE_APP_ID";
            MobilecoreUserProperties userProperties = new MobilecoreUserProperties();
            userProperties.setAgeRange(10, 40);
            userProperties.setGender(3);
            // The Mobilecore instance is built on each tap before the URL is opened.
            MobilecoreAndroid m = new MobilecoreAndroid(appId, 1, this.gameObject, userProperties,
                new string[] { "INTERSTITIAL", "DIRECT_TO_MARKET", "STICKEEZ" });

            string url = PlayerPrefs.GetString("update_game", "");
            m.OpenUrl(url, false);
        }
        else if (this.name.Equals("no"))
        {
            // Hides the parent, which closes the whole prompt.
            this.transform.parent.gameObject.SetActive(false);
        }
    }
}
