using System;
using Bandmate.Core.Enum;

namespace Bandmate.Core.Client
{
    /// <summary>
    /// Equal-tempered frequency math and the note range shown for each clef.
    /// </summary>
    public static class PitchGeneration
    {
        /// <summary>
        /// Twelfth root of two, the frequency ratio of one semitone.
        /// </summary>
        private const float STEP_MULTIPLIER = 1.0594631f;
        
        /// <summary>
        /// Get frequency for given note.
        /// </summary>
        /// <param name="pitchValue">The note to play.</param>
        /// <param name="calibrationFrequency">The A frequency to be played.</param>
        /// <returns>The frequency to play for given note.</returns>
        public static float GetFrequencyForNote(PitchValues pitchValue, float calibrationFrequency)
        {
            int zeroIndex = (int)PitchValues.A_4;
            int note = (int)pitchValue;
            // Semitones from A_4, so A_4 plays exactly the calibration frequency.
            int semitoneShift = note - zeroIndex;

            if (semitoneShift == 0)
                return calibrationFrequency;

            // Example: with 440 and C_5, three semitones up gives 440 * 1.0594631^3, about 523.25
            // Hz.
            return calibrationFrequency * (float)Math.Pow(STEP_MULTIPLIER, semitoneShift);
        }

        /// <summary>
        /// Get max pitch value for given clef.
        /// </summary>
        /// <param name="clef">The clef to find max value for.</param>
        /// <returns>The max value for given clef.</returns>
        public static PitchValues GetMaxPitchValueForClef(Clefs clef)
        {
            // Any clef outside the three listed falls back to the top of the PitchValues range.
            switch (clef)
            {
                case Clefs.Treble:
                    return PitchValues.C_7;
                case Clefs.Bass:
                    return PitchValues.Bb_4;
                case Clefs.Alto:
                    return PitchValues.G_5;
                default:
                    return PitchValues.C_8;
            }
        }

        /// <summary>
        /// Get min pitch value for given clef.
        /// </summary>
        /// <param name="clef">The clef to find the min value for.</param>
        /// <returns>The min value for given clef.</returns>
        public static PitchValues GetMinPitchValueForClef(Clefs clef)
        {
            // Unlisted clefs fall back to the same lower bound as Bass.
            switch (clef)
            {
                case Clefs.Treble:
                    return PitchValues.F_3;
                case Clefs.Bass:
                    return PitchValues.Ab_1;
                case Clefs.Alto:
                    return PitchValues.C_3;
                default:
                    return PitchValues.Ab_1;
            }
        }
   }
}
