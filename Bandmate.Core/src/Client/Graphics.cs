/*
 * Builds texture file names from pitch, clef and enharmonic values and fetches the matching
 * textures through one shared resources manager. A pitch enum name is split on underscores: the
 * first part, in lower case, is the note name and the second part is the octave. The note name
 * also sets an accidental suffix that depends on the enharmonic choice. The clef adds its
 * lower-cased first letter as a prefix. Empty, switch, enharmonic and smiley textures use fixed or
 * simply formatted names.
 */
using Bandmate.Core.Resources;
using System;
using UnityEngine;

namespace Bandmate.Core.Client
{
    public static class Graphics
    {
        /// <summary>
        /// One manager instance serves every static method, so all texture lookups in this class
        /// share it.
        /// </summary>
        private static ResourcesManager _rm =
            new ResourcesManager();

        /// <summary>
        /// Produces "note-suffix". For example, a pitch named "Ab_4" with a Flat enharmonic gives
        /// "ab-f", and with any other enharmonic "ab-s". The octave part is ignored here.
        /// </summary>
        public static Texture2D GetNoteNameTexture(Enum.PitchValues transposedPitchValue, Enum.EnharmonicTypes enharmonic)
        {
            var nameParts = transposedPitchValue.ToString().Split('_');
            var noteName = nameParts[0].ToLower();
            var suffix = GetAccidentalFileNameSuffix(noteName, enharmonic);
            var fileName =
                string.Format("{0}-{1}", noteName, suffix);

            var retVal = _rm.GetNoteNameTexture(fileName);

            return retVal;
        }

        public static Texture2D GetNotationTexture(Enum.PitchValues transposedPitchValue, Enum.Clefs clef, Enum.EnharmonicTypes enharmonic)
        {
            var nameParts = transposedPitchValue.ToString().Split('_');
            var prefix = GetClefFileNamePrefix(clef);
            var noteName = nameParts[0].ToLower();
            var suffix = GetAccidentalFileNameSuffix(noteName, enharmonic);
            // Requires the pitch name to contain an underscore. A name without one makes this
            // index fail.
            var octave = nameParts[1];
            var fileName =
                string.Format("{0}-{1}-{2}-{3}", prefix, noteName, suffix, octave);

            var retVal = _rm.GetNotationTexture(fileName);

            return retVal;
        }

        public static Texture2D GetEmptyNotationTexture(Enum.Clefs clef)
        {
            var prefix = GetClefFileNamePrefix(clef);
            var fileName =
                string.Format("{0}-empty", prefix);

            var retVal = _rm.GetNotationTexture(fileName);

            return retVal;
        }

        public static Texture2D GetEmptyNoteNameTexture()
        {
            var fileName = "empty";

            var retVal = _rm.GetNoteNameTexture(fileName);

            return retVal;
        }

        public static Texture2D GetEmptySimpleNoteNameTexture()
        {
            var fileName = "emptysimple";

            var retVal = _rm.GetNoteNameTexture(fileName);

            return retVal;

        }

        public static Texture2D GetVerticalSwitchTexture(bool switchIsUp)
        {
            return _rm.GetVeritcalSwitchTexture(switchIsUp);
        }

        public static Texture2D GetEnharmonicSymbol(Enum.EnharmonicTypes enharmonic, bool isActive)
        {
            // For example, a Flat enharmonic that is active gives "FlatActive". Otherwise it gives
            // "FlatInactive".
            var fileName = string.Format("{0}{1}", enharmonic.ToString(), isActive ? "Active" : "Inactive");
            var texture = _rm.GetEnharmonicTexture(fileName);
            return texture;
        }

        public static Texture2D GetSmileyTexture(int index)
        {
            // The texture name is the index's decimal text, so 3 becomes "3".
            var fileName =
                index.ToString();

            var retVal = _rm.GetSimleyTexture(fileName);

            return retVal;
        }
        static string GetClefFileNamePrefix(Enum.Clefs clef)
        {
            // Only the first letter is used, so two clefs whose names start with the same letter
            // map to the same prefix.
            var retVal = clef.ToString().Substring(0, 1).ToLower();
            return retVal;
        }

        /// <summary>
        /// Only a two-character name ending in "b" counts as accidental: "ab" gives "f" or "s",
        /// while "b" alone or "c" gives "n".
        /// </summary>
        static string GetAccidentalFileNameSuffix(string noteName, Enum.EnharmonicTypes enharmonic)
        {
            if (noteName.Length == 2 && noteName.Substring(1) == "b")
            {
                return enharmonic == Enum.EnharmonicTypes.Flat ? "f" : "s";
            }
            else
            {
                return "n";
            }
        }
    }
}
