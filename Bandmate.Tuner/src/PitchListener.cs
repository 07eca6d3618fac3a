using UnityEngine;
using Bandmate.Core.Client;

public class PitchListener : MonoBehaviour
{
    /// <summary>
    /// Holds microphone audio data
    /// </summary>
	AudioClip _microphoneInput;

    /// <summary>
    /// Sample count to process at a time
    /// </summary>
    int _bufferLen;

    public GameObject HelpScreen;

    /// <summary>
    /// Setup listener
    /// </summary>
	private void Awake()
	{
	    // Check for devices and setup
	    if (Microphone.devices.Length > 0)
	    {
	        // Get device caps and set pitch detection frequency
	        int minFreq, maxFreq;
	        Microphone.GetDeviceCaps(null, out minFreq, out maxFreq);
	        // Uses the device's highest supported rate when it reports one; zero means any rate,
	        // so the existing frequency is kept.
	        if (maxFreq > 0 && maxFreq != PitchDetection.ListeningFrequency)
	            PitchDetection.ListeningFrequency = maxFreq;

	        // Calculate number of samples to process at a time
	        _bufferLen = (int)Mathf.Round(PitchDetection.ListeningFrequency*PitchDetection.PitchTimeInterval/1000f);

	        // Start the microphone for input
	        _microphoneInput = Microphone.Start(null, true, 1, PitchDetection.ListeningFrequency);       
	    }
	}

    /// <summary>
    /// Process pitch
    /// </summary>
	void Update()
	{
        if (!PitchDetection.ListeningEnabled) return;

        // Get the current position of the microphone
	    var position = Microphone.GetPosition(null) - (_bufferLen + 1);
        // Near the start of recording, or just after the one-second loop wraps, there are not
        // enough samples behind the head, so this frame is skipped.
        if (position < 0)
        {
            return;
        }

        // Read the microphone input data
        var micData = new float[_bufferLen];
	    _microphoneInput.GetData(micData, position);

        // Run Pitch Detection on micdata for the selected instrument
        PitchDetection.RunPitchDetectionForInstrument(micData, Instruments.SelectedInstrument);
	}
}
