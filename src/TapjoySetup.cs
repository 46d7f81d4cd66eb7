using UnityEngine;
using System;

public class TapjoySetup : MonoBehaviour {
	void Start() {
		// Main entry point of the game.
		AdColony.Configure(
            "1.0", 
            "YOUR_ADCOLONY_APP_ID", 
            new string[] { "YOUR_ADCOLONY_ZONE_ID" } ); 
		
		if(!PlayerPrefs.HasKey("reviewPromptShown")) {
			//if we haven't prompted the user to review this app, count the days on which the app has been opened.
			string currentDate = System.DateTime.Now.ToString ("MM/dd/yyyy");
			
			// Counts at most once per calendar day: a date equal to the stored one leaves the
			// count unchanged.
			if( !(PlayerPrefs.GetString("lastOpen", "").Equals(currentDate)) )
			{
				int numOpens = PlayerPrefs.GetInt("appOpens", 0);
				++numOpens;
				PlayerPrefs.SetString("lastOpen", currentDate);
				PlayerPrefs.SetInt("appOpens", numOpens);
			}
			
		}
		
		// Loads the map after setup, whether or not the count changed.
		Application.LoadLevel("Map");
	 }

}
