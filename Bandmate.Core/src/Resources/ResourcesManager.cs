/*
 * Keeps one static list of nine instruments, created when the class is first used, and every
 * instance hands out that same list. Each entry gives a name, a clef, a whole number, the lowest
 * and highest pitch, and two frequency bounds. The texture getters join a fixed folder name and
 * the caller's file name into a path under Unity's Resources folders, and load a Texture2D from it
 * through Resources.Load. The switch getter instead picks one of two fixed paths from a flag. None
 * of the methods depends on another or on the order of calls.
 */
using System.Collections.Generic;
using Bandmate.Core.Entities;
using Bandmate.Core.Enum;

namespace Bandmate.Core.Resources
{
    /// <summary>
    /// Holds the instrument list, built once and shared by every ResourcesManager, and loads the
    /// textures from their Resources folders.
    /// </summary>
    public class ResourcesManager
    {
        /// <summary>
        /// Frequencies are the sounding range widened by a semitone; Flute is selected at first
        /// start.
        /// </summary>
        private static readonly List<Instrument> _instrumentCache = new List<Instrument>
        {
            new Instrument("Flute", Clefs.Treble, 0, PitchValues.C_4, PitchValues.C_7, 2218, 246, true),
            new Instrument("Oboe", Clefs.Treble, 0, PitchValues.Bb_3, PitchValues.G_6, 1662, 220, false),
            new Instrument("Clarinet", Clefs.Treble, 2, PitchValues.E_3, PitchValues.C_7, 1976, 138, false),
            new Instrument("Alto Saxophone", Clefs.Treble, 9, PitchValues.Bb_3, PitchValues.F_6, 880, 130, false),
            new Instrument("Tenor Saxophone", Clefs.Treble, 14, PitchValues.Bb_3, PitchValues.F_6, 660, 97, false),
            new Instrument("Trumpet", Clefs.Treble, 2, PitchValues.Gb_3, PitchValues.C_6, 988, 155, false),
            new Instrument("French Horn", Clefs.Treble, 7, PitchValues.Gb_2, PitchValues.C_6, 740, 58, false),
            new Instrument("Trombone", Clefs.Bass, 0, PitchValues.E_2, PitchValues.Bb_4, 494, 77, false),
            new Instrument("Tuba", Clefs.Bass, 0, PitchValues.D_1, PitchValues.F_4, 370, 34, false)
        };

        /// <summary>
        /// Returns the static list itself, not a copy, so adding, removing or reordering entries
        /// through it changes what every instance sees.
        /// </summary>
        public List<Instrument> InstrumentCache
        {
            get { return _instrumentCache; }
        }

        public UnityEngine.Texture2D GetNoteNameTexture(string fileName)
        {
            // The argument is appended after the slash unchanged, so "X" loads "NoteNames/X".
            // Resources.Load gives null when no texture is at that path, and the caller gets that
            // null.
            return UnityEngine.Resources.Load<UnityEngine.Texture2D>("NoteNames/" + fileName);
        }

        public UnityEngine.Texture2D GetNotationTexture(string fileName)
        {
            return UnityEngine.Resources.Load<UnityEngine.Texture2D>("Notation/" + fileName);
        }

        public UnityEngine.Texture2D GetEnharmonicTexture(string fileName)
        {
            return UnityEngine.Resources.Load<UnityEngine.Texture2D>("Enharmonic/" + fileName);
        }

        public UnityEngine.Texture2D GetVeritcalSwitchTexture(bool switchIsUp)
        {
            // True loads Switch/VerticalUp and false loads Switch/VerticalDown, so no caller text
            // reaches this path.
            return UnityEngine.Resources.Load<UnityEngine.Texture2D>(switchIsUp ? "Switch/VerticalUp" : "Switch/VerticalDown");
        }

        public UnityEngine.Texture2D GetSimleyTexture(string fileName)
        {
            return UnityEngine.Resources.Load<UnityEngine.Texture2D>("Smileys/" + fileName);
        }
    }
}
