/*
 * Exposes user settings as static properties whose getters and setters pass straight through to
 * PlayerPrefs.UserSettings, with no checks, defaults or conversion. Nothing is cached here, so
 * every read reflects the current settings object and every write goes straight to it. Each
 * property wraps the member of the same name except SelectedEnharmonic, which wraps Enharmonic.
 * Because there is no validation, any value a caller assigns, including out-of-range numbers or
 * enum values, is stored as given.
 */
using Bandmate.Core.Entities;

namespace Bandmate.Core.Client
{
    public static class SavedSettings
    {
        public static bool SeenBandmateTunerFirstTimeScreen
        {
            get
            {
                return PlayerPrefs.UserSettings.SeenBandmateTunerFirstTimeScreen;
            }
            set
            {
                PlayerPrefs.UserSettings.SeenBandmateTunerFirstTimeScreen = value;
            }
        }
        
        public static bool SeenAppFirstTimeScreen
        {
            get
            {
                return PlayerPrefs.UserSettings.SeenAppFirstTimeScreen;
            }
            set
            {
                PlayerPrefs.UserSettings.SeenAppFirstTimeScreen = value;
            }
        }

        public static bool SeenPitchGeneratorFirstTimeScreen
        {
            get
            {
                return PlayerPrefs.UserSettings.SeenPitchGeneratorFirstTimeScreen;
            }
            set
            {
                PlayerPrefs.UserSettings.SeenPitchGeneratorFirstTimeScreen = value;
            }
        }
        
        /// <summary>
        /// Stored as a float and separate from the int PitchDetection.CalibrationFrequency. Setting
        /// this changes neither that property nor the detector, whose calibration changes only
        /// through PitchDetection.SetCalibrationFrequency. PitchGeneration.GetFrequencyForNote
        /// returns the frequency it is given unchanged for A_4 and scales it by powers of its step
        /// multiplier for other notes.
        /// </summary>
        public static float CalibrationFrequency
        {
            get
            {
                return PlayerPrefs.UserSettings.CalibrationFrequency;
            }
            set
            {
                PlayerPrefs.UserSettings.CalibrationFrequency = value;
            }
        }

        public static int InTuneCents
        {
            get
            {
                return PlayerPrefs.UserSettings.InTuneCents;
            }
            set
            {
                PlayerPrefs.UserSettings.InTuneCents = value;
            }
        }

        public static bool ShowSmiley
        {
            get
            {
                return PlayerPrefs.UserSettings.ShowSmiley;
            }
            set
            {
                PlayerPrefs.UserSettings.ShowSmiley = value;
            }
        }

        public static Enum.FlatTextOptions FlatText
        {
            get
            {
                return PlayerPrefs.UserSettings.FlatText;
            }
            set
            {
                PlayerPrefs.UserSettings.FlatText = value;
            }
        }

        public static Enum.SharpTextOptions SharpText
        {
            get
            {
                return PlayerPrefs.UserSettings.SharpText;
            }
            set
            {
                PlayerPrefs.UserSettings.SharpText = value;
            }
        }

        public static Enum.PitchGeneratorModes PitchGeneratorMode
        {
            get
            {
                return PlayerPrefs.UserSettings.PitchGeneratorMode;
            }
            set
            {
                PlayerPrefs.UserSettings.PitchGeneratorMode = value;
            }
        }

        /// <summary>
        /// The name differs from the wrapped member: this reads and writes UserSettings.Enharmonic.
        /// </summary>
        public static Enum.EnharmonicTypes SelectedEnharmonic
        {
            get
            {
                return PlayerPrefs.UserSettings.Enharmonic;
            }
            set
            {
                PlayerPrefs.UserSettings.Enharmonic = value;
            }
        }

        public static bool SeenTraditionalTunerFirstTimeScreen
        {
            get
            {
                return PlayerPrefs.UserSettings.SeenTraditionalTunerFirstTimeScreen;
            }
            set
            {
                PlayerPrefs.UserSettings.SeenTraditionalTunerFirstTimeScreen = value;
            }
        }

        /// <summary>
        /// The setter accepts any PitchValues member. No comparison with the range that
        /// PitchGeneration returns for PitchGeneratorClef happens here, so changing the clef leaves
        /// this note as it was.
        /// </summary>
        public static Enum.PitchValues PitchGeneratorNote
        {
            get
            {
                return PlayerPrefs.UserSettings.PitchGeneratorNote;
            }
            set
            {
                PlayerPrefs.UserSettings.PitchGeneratorNote = value;
            }
        }
        
        /// <summary>
        /// Changing the clef does not adjust PitchGeneratorNote; the two settings are written
        /// independently.
        /// </summary>
        public static Enum.Clefs PitchGeneratorClef
        {
            get
            {
                return PlayerPrefs.UserSettings.PitchGeneratorClef;
            }
            set
            {
                PlayerPrefs.UserSettings.PitchGeneratorClef = value;
            }
        }

        public static int SmileyIndex
        {
            get
            {
                return PlayerPrefs.UserSettings.SmileyIndex;
            }
            set
            {
                PlayerPrefs.UserSettings.SmileyIndex = value;
            }
        }

        public static Enum.RefreshRates RefreshRate
        {
            get
            {
                return PlayerPrefs.UserSettings.RefreshRate;
            }
            set
            {
                PlayerPrefs.UserSettings.RefreshRate = value;
            }
        }

        public static bool HideProButton
        {
            get
            {
                return PlayerPrefs.UserSettings.HideProButton;
            }
            set
            {
                PlayerPrefs.UserSettings.HideProButton = value;
            }
        }


        /// <summary>
        /// MicAttenuation and BookmarkedMicAttenuation are separate values; writing one never
        /// changes the other.
        /// </summary>
        public static float MicAttenuation
        {
            get
            {
                return PlayerPrefs.UserSettings.MicAttenuation;
            }
            set
            {
                PlayerPrefs.UserSettings.MicAttenuation = value;
            }
        }

        public static float BookmarkedMicAttenuation
        {
            get
            {
                return PlayerPrefs.UserSettings.BookmarkedMicAttenuation;
            }
            set
            {
                PlayerPrefs.UserSettings.BookmarkedMicAttenuation = value;
            }
        }
    }
}
