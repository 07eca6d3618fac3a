/*
 * Drives the tuner screen: it shows the selected instrument's name, draws each detected note as a
 * note-name image and a staff image, and passes the cents value to Tuner. It also records in saved
 * settings which intro screens have been dismissed. Awake configures pitch detection and skips the
 * splash for returning users, Start hooks the instrument selector's close event, and
 * OnEnable/OnDisable add and remove the pitch callback. Listening is turned on only once the tuner
 * first-time screen has been seen, through its close button, the selector closing, or the screen
 * being enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BandmateTunerManager : MonoBehaviour
{
    [Header("Screen Objects")]
    public GameObject RootScreenGameObject;
    public Text InstrumentNameText;
    public GameObject FirstTimeScreenGameObject;
    public RawImage NoteNameImage;
    public RawImage StaffImage;
    public GameObject SplashScreenGameObject;
    public GameObject InstrumentSelectionScreenGameObject;
    public EnharmonicSwitchBehaviour EnharmonicSwitch;
    public TunerBehaviour Tuner;
    public GameObject ProScreenGameObject;
    public GameObject ProButtonGameObject;
    public GameObject ProButtonImageGameObject;
    public GameObject HelpScreenGameObject;

    private InstrumentSelectionManager _instrumentSelectionManager;
    /// <summary>
    /// Earliest Time.time at which a new detection may update the display; OnPitchFound moves it
    /// forward by CentsRefreshDelay on each accepted update.
    /// </summary>
    private float _nextRepeatTime;
    /// <summary>
    /// Counts calls to OnNukeSettings; on the third call all PlayerPrefs are deleted and the app
    /// quits.
    /// </summary>
    private int nukeCount = 0;
    [Header("Settings")]
    public float CentsRefreshDelay = 0.2f;

    public void OnProScreenShow()
    {
        ProScreenGameObject.SetActive(true);
    }

    public void OnSplashScreenClose()
    {
        Bandmate.Core.Client.SavedSettings.SeenAppFirstTimeScreen = true;
        CloseSplashScreen();
    }

    public void OnFirstTimeScreenClose()
    {
        Bandmate.Core.Client.SavedSettings.SeenBandmateTunerFirstTimeScreen = true;
        // For a first-time user, dismissing this screen is what starts pitch listening.
        Bandmate.Core.Client.PitchDetection.ListeningEnabled = true;
        CloseFirstTimeScreen();
    }

    public void OnInstrumentSelectorClick()
    {
        InstrumentSelectionScreenGameObject.SetActive(true);
    }

    public void OnHelpButtonClick()
    {
        HelpScreenGameObject.SetActive(true);
    }

    private void OnEnharmonicChanged(Bandmate.Core.Enum.EnharmonicTypes newEnharmonic)
    {
        Bandmate.Core.Client.SavedSettings.SelectedEnharmonic = newEnharmonic;
        ResetBandmateBodyUI();
    }

    private void OnPitchFound(Bandmate.Core.Enum.PitchValues transposedPitchValue, Bandmate.Core.Enum.PitchValues detectedConcertPitchValue, int midiCents)
    {
        // Detections that arrive before the next allowed time are dropped. With the default 0.2 s,
        // a pitch at 1.00 s updates the display and sets the next time to 1.20 s, so pitches at
        // 1.05 s and 1.15 s are ignored and one at 1.25 s is shown.
        if (Time.time > _nextRepeatTime)
        {
            _nextRepeatTime = Time.time + CentsRefreshDelay;
            // The images use transposedPitchValue rather than detectedConcertPitchValue, spelled
            // with the saved enharmonic choice.
            NoteNameImage.texture = Bandmate.Core.Client.Graphics.GetNoteNameTexture(transposedPitchValue, Bandmate.Core.Client.SavedSettings.SelectedEnharmonic);
            StaffImage.texture = Bandmate.Core.Client.Graphics.GetNotationTexture(transposedPitchValue, Bandmate.Core.Client.Instruments.SelectedInstrument.Clef, Bandmate.Core.Client.SavedSettings.SelectedEnharmonic);
            Tuner.Cents = midiCents;
        }
    }

    public void OnNukeSettings()
    {
        nukeCount++;
        // The equality test fires only on exactly the third call.
        if(nukeCount == 3)
        {
            PlayerPrefs.DeleteAll();
            Application.Quit();
        }
    }

    void Awake()
    {
        Bandmate.Core.Client.PitchDetection.IgnoreInstrumentCaps = false;
        Bandmate.Core.Client.PitchDetection.SetCalibrationFrequency(Bandmate.Core.Client.SavedSettings.CalibrationFrequency);

        // Returning users skip the splash and instrument selection. Calling
        // OnInstrumentSelectionClosed directly applies the same detection settings and UI refresh
        // that closing the selector would.
        if (Bandmate.Core.Client.SavedSettings.SeenAppFirstTimeScreen)
        {
            CloseSplashScreen();
            OnInstrumentSelectionClosed();
            InstrumentSelectionScreenGameObject.SetActive(false);
        }

        // Enharmonic changes from the switch are saved and cause the note display to be cleared.
        EnharmonicSwitch.OnEnharmonicChanged += OnEnharmonicChanged;
        ResetBandmateTunerEntireUI();
    }

    void Start()
    {
        // The selection manager is found on the selection screen object; from then on, each close
        // of the selector re-enables listening when allowed and refreshes the tuner UI.
        _instrumentSelectionManager = InstrumentSelectionScreenGameObject.GetComponent<InstrumentSelectionManager>();
        _instrumentSelectionManager.OnInstrumentSelectionClosed += OnInstrumentSelectionClosed;
    }

    void OnInstrumentSelectionClosed()
    {
        Bandmate.Core.Client.PitchDetection.IgnoreInstrumentCaps = false;

        if(Bandmate.Core.Client.SavedSettings.SeenBandmateTunerFirstTimeScreen)
            Bandmate.Core.Client.PitchDetection.ListeningEnabled = true;
        
        ResetBandmateTunerEntireUI();
    }

    public void ResetBandmateBodyUI()
    {
        // Clears the display to an empty staff in the selected instrument's clef and a blank note
        // name, then resets the tuner.
        StaffImage.texture = Bandmate.Core.Client.Graphics.GetEmptyNotationTexture(Bandmate.Core.Client.Instruments.SelectedInstrument.Clef);
        NoteNameImage.texture = Bandmate.Core.Client.Graphics.GetEmptyNoteNameTexture();
        Tuner.Reset();
    }

    private void CloseSplashScreen()
    {
        SplashScreenGameObject.SetActive(false);
    }

    private void CloseFirstTimeScreen()
    {
        FirstTimeScreenGameObject.SetActive(false);
    }

    private void ResetBandmateTunerEntireUI()
    {
        InstrumentNameText.text = Bandmate.Core.Client.Instruments.SelectedInstrument.Name;
        // The button and its image both follow the saved HideProButton flag.
        ProButtonGameObject.SetActive(!Bandmate.Core.Client.SavedSettings.HideProButton);
        ProButtonImageGameObject.SetActive(!Bandmate.Core.Client.SavedSettings.HideProButton);
        ResetBandmateBodyUI();
    }

    void OnEnable()
    {
        #region get saved settings
  
        if (Bandmate.Core.Client.SavedSettings.SeenBandmateTunerFirstTimeScreen)
            Bandmate.Core.Client.PitchDetection.ListeningEnabled = true;

        #endregion


        Bandmate.Core.Client.PitchDetection.IgnoreInstrumentCaps = false;
        Bandmate.Core.Client.PitchDetection.CumulativeDetections = 5;
        // Detection limits come from the selected instrument's minimum and maximum frequency each
        // time the screen is enabled.
        Bandmate.Core.Client.PitchDetection.SetFrequencyCaps(Bandmate.Core.Client.Instruments.SelectedInstrument.MinFrequency, Bandmate.Core.Client.Instruments.SelectedInstrument.MaxFrequency);
        // Paired with the removal in OnDisable, so a disabled tuner screen receives no pitch
        // updates.
        Bandmate.Core.Client.PitchDetection.OnPitchFound += OnPitchFound;
        // The switch is set to the saved value before the body is redrawn.
        EnharmonicSwitch.Enharmonic = Bandmate.Core.Client.SavedSettings.SelectedEnharmonic;
        ResetBandmateBodyUI();
    }

    void OnDisable()
    {
        Bandmate.Core.Client.PitchDetection.OnPitchFound -= OnPitchFound;
    }
}
