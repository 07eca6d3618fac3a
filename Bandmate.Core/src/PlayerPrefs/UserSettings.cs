/*
 * Persists user preferences through PlayerPrefsManager, with one static property per setting and
 * each property bound to a string key constant. Enum settings are stored as member names and
 * parsed back with Enum.Parse, falling back to a fixed default when parsing fails. Booleans, ints
 * and floats use typed getters that take defaults. The instrument is stored by name and resolved
 * through Client.Instruments. The class keeps no cached values: every getter reads from storage,
 * so a read reflects the last write. Getters need no prior setter call and return their defaults
 * before anything is stored.
 */
using Bandmate.Core.Entities;
using Bandmate.Core.Enum;
using System;
using System.Text;

namespace Bandmate.Core.PlayerPrefs
{
    /// <summary>
    /// Each setter saves immediately after writing, so a single change is persisted without waiting
    /// for a later Save call.
    /// </summary>
    static class UserSettings
    {
        /// <summary>
        /// The quoted string values, not the constant names, are the stored keys. Changing a value
        /// makes earlier saved data unreachable, and the getter then returns its default. Every key
        /// must stay distinct, because two properties sharing a string would overwrite each other.
        /// </summary>
        const string INSTRUMENT_CONFIG_KEY = "INSTRUMENT_CONFIG_KEY";
        const string ENHARMONIC_CONFIG_KEY = "ENHARMONIC_CONFIG_KEY";
        const string SEEN_APP_FIRST_TIME_SCREEN_KEY = "SEEN_APP_FIRST_TIME_SCREEN_KEY";
        const string SEEN_BANDMATE_TUNER_FIRST_TIME_SCREEN_KEY = "SEEN_BANDMATE_TUNER_FIRST_TIME_SCREEN_KEY";
        const string SEEN_TRADITIONAL_TUNER_FIRST_TIME_SCREEN_KEY = "SEEN_TRADITIONAL_TUNER_FIRST_TIME_SCREEN_KEY";
        const string SEEN_PITCH_GENERATOR_FIRST_TIME_SCREEN_KEY = "SEEN_PITCH_GENERATOR_FIRST_TIME_SCREEN_KEY";
        const string CALIBRATION_FREQUENCY_KEY = "CALIBRATION_FREQUENCY_KEY";
        const string IN_TUNE_CENTS_KEY = "IN_TUNE_CENTS_KEY";
        const string SHOW_SMILEY_KEY = "SHOW_SMILEY_KEY";
        const string FLAT_TEXT_KEY = "FLAT_TEXT_KEY";
        const string SHARP_TEXT_KEY = "SHARP_TEXT_KEY";
        const string PITCH_GENERATOR_MODE_KEY = "PITCH_GENERATOR_MODE_KEY";
        const string PITCH_GENERATOR_NOTE_KEY = "PITCH_GENERATOR_NOTE_KEY";
        const string PITCH_GENERATOR_CLEF_KEY = "PITCH_GENERATOR_CLEF_KEY";
        const string SMILEY_INDEX_KEY = "SMILEY_INDEX_KEY";
        const string REFRESH_RATE_KEY = "REFRESH_RATE_KEY";
        /// <summary>
        /// These three keys lack the _KEY suffix the others carry, but they work the same way: the
        /// quoted string is what is written to storage.
        /// </summary>
        const string HIDE_PRO_BUTTON = "HIDE_PRO_BUTTON";
        const string MIC_ATTENUATION = "MIC_ATTENUATION";
        const string BOOKMARKED_MIC_ATTENUATION = "BOOKMARKED_MIC_ATTENUATION";

        /// <summary>
        /// Returns null when no instrument has been chosen yet, since the default string is empty.
        /// </summary>
        internal static Instrument Instrument
        {
            get
            {
                // The name read here is the one the setter wrote from Instrument.Name, so the
                // lookup depends on instrument names staying unchanged between runs.
                var instrumentName = PlayerPrefsManager.GetString(INSTRUMENT_CONFIG_KEY);

                if (string.IsNullOrEmpty(instrumentName))
                {
                    return null;
                }
                else
                {
                    // Each get hands the stored name to Client.Instruments again rather than
                    // returning an object held by this class.
                    return Client.Instruments.GetInstrumentByName(instrumentName);
                }
            }
            // Setting null throws on value.Name before anything is stored.
            set
            {
                PlayerPrefsManager.SetString(INSTRUMENT_CONFIG_KEY, value.Name);
                PlayerPrefsManager.Save();
            }
        }

        internal static EnharmonicTypes Enharmonic
        {
            get
            {

                // Stored names that no longer match an enum member, for example after a member is
                // renamed, make Enum.Parse throw, and the getter falls back to Flat.
                try
                {
                    // The default passed here applies only when the key is absent. The
                    // two-argument Enum.Parse is case-sensitive, so a stored "flat" in lower case
                    // throws and the catch returns Flat.
                    var enharmonicStr = PlayerPrefsManager.GetString(ENHARMONIC_CONFIG_KEY, EnharmonicTypes.Flat.ToString());
                    return (EnharmonicTypes)System.Enum.Parse(typeof(EnharmonicTypes), enharmonicStr);
                }
                catch
                {
                    return EnharmonicTypes.Flat;
                }
            }
            set
            {
                // Enum values are stored by name via ToString, not by number. Reordering enum
                // members therefore keeps saved settings readable, while renaming a member does
                // not.
                PlayerPrefsManager.SetString(ENHARMONIC_CONFIG_KEY, value.ToString());
                PlayerPrefsManager.Save();
            }
        }

        internal static bool SeenBandmateTunerFirstTimeScreen
        {
            get
            {
                return PlayerPrefsManager.GetBool(SEEN_BANDMATE_TUNER_FIRST_TIME_SCREEN_KEY);
            }
            set
            {
                PlayerPrefsManager.SetBool(SEEN_BANDMATE_TUNER_FIRST_TIME_SCREEN_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static bool SeenPitchGeneratorFirstTimeScreen
        {
            get
            {
                return PlayerPrefsManager.GetBool(SEEN_PITCH_GENERATOR_FIRST_TIME_SCREEN_KEY);
            }
            set
            {
                PlayerPrefsManager.SetBool(SEEN_PITCH_GENERATOR_FIRST_TIME_SCREEN_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static bool SeenAppFirstTimeScreen
        {
            get
            {
                return PlayerPrefsManager.GetBool(SEEN_APP_FIRST_TIME_SCREEN_KEY);
            }
            set
            {
                PlayerPrefsManager.SetBool(SEEN_APP_FIRST_TIME_SCREEN_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static float CalibrationFrequency
        {
            get
            {
                // Defaults to a 440 Hz calibration reference the first time it is read.
                return PlayerPrefsManager.GetFloat(CALIBRATION_FREQUENCY_KEY, 440f);
            }
            set
            {
                // No range check happens here, so any float, including zero or a negative value,
                // is stored as given and returned on the next read.
                PlayerPrefsManager.SetFloat(CALIBRATION_FREQUENCY_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static int InTuneCents
        {
            get
            {
                // The in-tune tolerance defaults to 5 cents.
                return PlayerPrefsManager.GetInt(IN_TUNE_CENTS_KEY, 5);
            }

            set
            {
                // No clamping is applied, so a stored 0 or a negative tolerance reaches callers
                // unchanged instead of being replaced by the default of 5.
                PlayerPrefsManager.SetInt(IN_TUNE_CENTS_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static bool ShowSmiley
        {
            get
            {
                // The smiley is shown unless the user has turned it off.
                return PlayerPrefsManager.GetBool(SHOW_SMILEY_KEY, true);
            }

            set
            {
                PlayerPrefsManager.SetBool(SHOW_SMILEY_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static FlatTextOptions FlatText
        {
            get
            {
                // Parse failures fall back to the same default used when the key is absent.
                try
                {
                    var flatTextStr = PlayerPrefsManager.GetString(FLAT_TEXT_KEY, FlatTextOptions.YouAreFlat.ToString());
                    return (FlatTextOptions)System.Enum.Parse(typeof(FlatTextOptions), flatTextStr);
                }
                catch
                {
                    return FlatTextOptions.YouAreFlat;
                }
            }

            set
            {
                PlayerPrefsManager.SetString(FLAT_TEXT_KEY, value.ToString());
                PlayerPrefsManager.Save();
            }
        }

        internal static SharpTextOptions SharpText
        {
            get
            {

                try
                {
                    // This mirrors FlatText: the name is stored, and a parse failure falls back to
                    // YouAreSharp, the same value used when nothing is stored. A caller cannot
                    // tell a missing value from an unreadable one.
                    var sharpTextStr = PlayerPrefsManager.GetString(SHARP_TEXT_KEY, SharpTextOptions.YouAreSharp.ToString());
                    return (SharpTextOptions)System.Enum.Parse(typeof(SharpTextOptions), sharpTextStr);
                }
                catch
                {
                    return SharpTextOptions.YouAreSharp;
                }
            }

            set
            {
                PlayerPrefsManager.SetString(SHARP_TEXT_KEY, value.ToString());
                PlayerPrefsManager.Save();
            }
        }

        internal static PitchGeneratorModes PitchGeneratorMode
        {
            get
            {
                try
                {
                    // Transposing is both the absent-key default and the catch fallback. Changing
                    // one without the other would make a missing value and an unreadable value
                    // give different results.
                    var pitchGeneratorModeStr = PlayerPrefsManager.GetString(PITCH_GENERATOR_MODE_KEY, PitchGeneratorModes.Transposing.ToString());
                    return (PitchGeneratorModes)System.Enum.Parse(typeof(PitchGeneratorModes), pitchGeneratorModeStr);
                }
                catch
                {
                    return PitchGeneratorModes.Transposing;
                }
            }
            set
            {
                PlayerPrefsManager.SetString(PITCH_GENERATOR_MODE_KEY, value.ToString());
                PlayerPrefsManager.Save();
            }
        }

        internal static bool SeenTraditionalTunerFirstTimeScreen
        {
            get
            {
                // This flag passes an explicit false default, while the other first-time flags
                // call the single-argument GetBool overload.
                return PlayerPrefsManager.GetBool(SEEN_TRADITIONAL_TUNER_FIRST_TIME_SCREEN_KEY, false);
            }
            set
            {
                PlayerPrefsManager.SetBool(SEEN_TRADITIONAL_TUNER_FIRST_TIME_SCREEN_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static PitchValues PitchGeneratorNote
        {
            get
            {
                try
                {
                    // A stored note that is not a PitchValues name falls back to G_4.
                    var pitchGeneratorNoteStr = PlayerPrefsManager.GetString(PITCH_GENERATOR_NOTE_KEY, PitchValues.G_4.ToString());
                    // The stored string has the note-and-octave form, such as "G_4". Graphics
                    // splits this same form on the underscore to build texture file names.
                    return (PitchValues)System.Enum.Parse(typeof(PitchValues), pitchGeneratorNoteStr);
                }
                catch
                {
                    return PitchValues.G_4;
                }

            }

            set
            {
                PlayerPrefsManager.SetString(PITCH_GENERATOR_NOTE_KEY, value.ToString());
                PlayerPrefsManager.Save();
            }
        }

        internal static Clefs PitchGeneratorClef
        {
            get
            {
                try
                {
                    var pitchGeneratorClefStr = PlayerPrefsManager.GetString(PITCH_GENERATOR_CLEF_KEY, Clefs.Treble.ToString());
                    // Clefs are stored by full name, such as "Treble". Graphics keeps only the
                    // first letter for texture names, but Enum.Parse needs the full name to read
                    // the value back.
                    return (Clefs)System.Enum.Parse(typeof(Clefs), pitchGeneratorClefStr);
                }
                catch
                {
                    return Clefs.Treble;
                }
            }
            set
            {
                PlayerPrefsManager.SetString(PITCH_GENERATOR_CLEF_KEY, value.ToString());
                PlayerPrefsManager.Save();
            }
        }

        internal static int SmileyIndex
        {
            get
            {
                // Defaults to index 1, which Graphics passes through as the file name "1".
                return PlayerPrefsManager.GetInt(SMILEY_INDEX_KEY, 1);
            }
            set
            {
                // The index is saved without a range check. Graphics turns it into a file name
                // with ToString, so storing 3 makes it ask for the smiley texture "3".
                PlayerPrefsManager.SetInt(SMILEY_INDEX_KEY, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static RefreshRates RefreshRate
        {
            get
            {
                try
                {
                    // Normal serves as both the absent-key default and the parse-failure fallback,
                    // so an unrecognised stored name behaves like a fresh install for this
                    // setting.
                    var refreshRateString = PlayerPrefsManager.GetString(REFRESH_RATE_KEY, RefreshRates.Normal.ToString());
                    return (RefreshRates)System.Enum.Parse(typeof(RefreshRates), refreshRateString);
                }
                catch
                {
                    return RefreshRates.Normal;
                }
            }
            set
            {
                PlayerPrefsManager.SetString(REFRESH_RATE_KEY, value.ToString());
                PlayerPrefsManager.Save();
            }
        }

        internal static bool HideProButton
        {
            get
            {
                // Like SeenAppFirstTimeScreen, this reads through the single-argument GetBool, so
                // the button state before any write is whatever that overload returns.
                return PlayerPrefsManager.GetBool(HIDE_PRO_BUTTON);
            }
            set
            {
                PlayerPrefsManager.SetBool(HIDE_PRO_BUTTON, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static float  MicAttenuation
        {
            get
            {
                // Both attenuation settings default to 1.0f but use separate keys. Changing
                // MicAttenuation leaves the bookmarked value untouched until its own setter is
                // called.
                return PlayerPrefsManager.GetFloat(MIC_ATTENUATION, 1.0f);
            }
            set
            {
                // Any float is stored as given, because no clamping happens here; the same holds
                // for the bookmarked value below.
                PlayerPrefsManager.SetFloat(MIC_ATTENUATION, value);
                PlayerPrefsManager.Save();
            }
        }

        internal static float BookmarkedMicAttenuation
        {
            get
            {
                return PlayerPrefsManager.GetFloat(BOOKMARKED_MIC_ATTENUATION, 1.0f);
            }
            set
            {
                // Writing the bookmark does not change MicAttenuation. Copying one value into the
                // other is left to callers.
                PlayerPrefsManager.SetFloat(BOOKMARKED_MIC_ATTENUATION, value);
                PlayerPrefsManager.Save();
            }
        }
    }
}
