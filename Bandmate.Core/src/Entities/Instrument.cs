/*
 * Holds one instrument's settings: name, clef, transposition interval, pitch range, frequency
 * bounds and whether it is selected. Every value is set through the constructor.
 */
using Bandmate.Core.Enum;

namespace Bandmate.Core.Entities
{
    public class Instrument
    {
        /// <summary>
        /// The setters are internal, so code outside this assembly can read these values but cannot
        /// change them after construction.
        /// </summary>
        public string Name { get; internal set; }
        public Clefs Clef { get; internal set; }
        public int TranspositionIntervalFromConcert { get; internal set; }
        public PitchValues LowestPitchValue { get; internal set; }
        public PitchValues HighestPitchValue { get; internal set; }
        public float MaxFrequency { get; internal set; }
        public float MinFrequency { get; internal set; }
        public bool Selected { get; internal set; }

        /// <summary>
        /// Note the parameter order: maxFrequency comes before minFrequency, which is the reverse
        /// of the pitch range parameters before them.
        /// </summary>
        public Instrument(string name, Clefs clef, int transposition, PitchValues lowestPitchValue, PitchValues highestPitchValue, float maxFrequency, float minFrequency, bool selected)
        {
            this.Name = name;
            this.Clef = clef;
            this.TranspositionIntervalFromConcert = transposition;
            this.LowestPitchValue = lowestPitchValue;
            this.HighestPitchValue = highestPitchValue;
            this.MaxFrequency = maxFrequency;
            this.MinFrequency = minFrequency;
            this.Selected = selected;
        }
    }
}
