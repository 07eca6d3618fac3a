/*
 * Pauses pitch listening when the help screen wakes; closing help quits the application.
 */
using UnityEngine;
using Bandmate.Core.Client;

public class HelpManager : MonoBehaviour {

	void Awake () {
        PitchDetection.ListeningEnabled = false;
	}

    public void CloseHelpScreen()
    {
        Application.Quit();
    }
}
