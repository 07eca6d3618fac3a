/*
 * Sets up the app's screens when enabled, shows every Unity log message in an on-screen text,
 * keeps the display awake in landscape-only auto-rotation, and quits on the Android back key. On
 * enable, the splash, instrument selection and tuner screens are all activated. The tuner
 * first-time screen is activated only if it has not been seen, and pitch listening starts only
 * when both first-time flags are saved as seen.
 */
using UnityEngine;
using UnityEngine.UI;
using Bandmate.Core.Enum;

public class AppManager : MonoBehaviour
{
    [SerializeField]
    public GameObject BandmateTunerScreen;

    [SerializeField]
    public GameObject InstrumentSelectionScreen;

    [SerializeField]
    public GameObject SplashScreen;

    [SerializeField]
    public GameObject BandmateTunerFirstTimeScreen;

    [SerializeField]
    public GameObject ProScreen;

    [SerializeField]
    public GameObject HelpScreen;

    public Text DebugText;

    void OnEnable()
    {
        #region get saved settings

        // Listening is switched off first so that it stays off unless the check below finds both
        // first-time screens already seen.
        Bandmate.Core.Client.PitchDetection.ListeningEnabled = false;
        SplashScreen.SetActive(true);
        InstrumentSelectionScreen.SetActive(true);
        BandmateTunerScreen.SetActive(true);
        BandmateTunerFirstTimeScreen.SetActive(!Bandmate.Core.Client.SavedSettings.SeenBandmateTunerFirstTimeScreen);
        ProScreen.SetActive(false);
        HelpScreen.SetActive(false);

        if (Bandmate.Core.Client.SavedSettings.SeenAppFirstTimeScreen && Bandmate.Core.Client.SavedSettings.SeenBandmateTunerFirstTimeScreen)
            Bandmate.Core.Client.PitchDetection.ListeningEnabled = true;

        #endregion


        // The handler is subscribed here and removed in OnDisable, so it is attached once per
        // enable cycle.
        Application.logMessageReceived += OnLogMessageReceived;
        
    }

    void OnDisable()
    {
        Application.logMessageReceived -= OnLogMessageReceived;
    }

    void OnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        // Each message is appended on its own line; the stack trace and log type are dropped.
        DebugText.text += string.Format("{0}\r\n", condition);
    }


    void Start()
    {
        Init();
    }

    void Update()
    {
        //Back-Button on Android is either 278 = KeyCode.Home or 27 = KeyCode.Escape
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey is true on every frame the key is held, so quitting happens on the first such
            // frame.
            if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape))
            {
                OnQuit();
            }
        }
    }

    void Init()
    {
        // The screen never dims, and rotation is allowed only between the two landscape
        // orientations.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    public void OnQuit()
    {
        Application.Quit();
    }
}
