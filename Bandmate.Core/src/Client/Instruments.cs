using System.Collections.Generic;
using Bandmate.Core.Entities;
using Bandmate.Core.Resources;

namespace Bandmate.Core.Client
{
    /// <summary>
    /// Static facade over the instrument cache and the instrument stored in user settings; the
    /// settings value takes precedence when present.
    /// </summary>
    public static class Instruments
    {
        private static ResourcesManager _rm = new ResourcesManager();

        /// <summary>
        /// Setting marks the new instrument as the only selected one in the cache before saving it
        /// to settings.
        /// </summary>
        public static Entities.Instrument SelectedInstrument
        {
            //if instrument is null in settings
            //return the instrument from _rm.InstrumentCache with Selected == true
            //else return the instrument from settings
            get { return Bandmate.Core.PlayerPrefs.UserSettings.Instrument == null ? _rm.InstrumentCache.Find(i => i.Selected == true) : Bandmate.Core.PlayerPrefs.UserSettings.Instrument; }

            //update , in case it has changed
            //then send the value to the settings to be saved
            set { SetSelectedInstrumentInInstrumentCache(value); Core.PlayerPrefs.UserSettings.Instrument = value; }
        }

        /// <summary>
        /// Get a single instrument by name.
        /// </summary>
        /// <param name="name">Name of the instrument</param>
        /// <returns>An instrument</returns>
        public static Instrument GetInstrumentByName(string name)
        {
            // Returns null when no cached instrument has that exact name; the comparison is case
            // sensitive.
            return _rm.InstrumentCache.Find(i => i.Name == name);
        }

        /// <summary>
        /// Get all instruments.
        /// </summary>
        public static List<Instrument> GetAllInstruments()
        {
            // Resyncs the Selected flags with the saved instrument so callers see the same
            // selection the getter returns.
            if (PlayerPrefs.UserSettings.Instrument != null)
            {
                SetSelectedInstrumentInInstrumentCache(PlayerPrefs.UserSettings.Instrument);
            }

            return _rm.InstrumentCache;
        }


        /// <summary>
        /// Set the "Selected" property of the selected  instrument to true,
        /// and set all other instruments in _rm.InstrumentCache to false.
        /// </summary>
        private static void SetSelectedInstrumentInInstrumentCache(Instrument instrument)
        {
            // Clears every flag first so at most one cached instrument is marked, provided the
            // argument is itself in the cache.
            _rm.InstrumentCache.ForEach(i => i.Selected = false);
            instrument.Selected = true;
        }
    }
}
