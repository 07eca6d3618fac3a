// Stands in for the pitch-detection library that PitchDetection drives, which no registry serves:
// the YIN estimate of the fundamental, with a parabolic fit between whole sample lags.
using System;

namespace Pitch
{
    public class Detector
    {
        private static readonly string[] NoteNames = { "C", "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab", "A", "Bb", "B" };
        private const double Threshold = 0.15;

        private int _sampleRate = 44100;
        private float _minFrequency = 0f;
        private float _maxFrequency = float.MaxValue;
        private float _calibrationFrequency = 440f;
        private double _lastFrequency = 0;

        public void setSampleRate(int sampleRate)
        {
            _sampleRate = sampleRate;
        }

        public void setFrequencyCaps(float min, float max)
        {
            _minFrequency = min;
            _maxFrequency = max;
        }

        /// <summary>
        /// The frequency of A_4.
        /// </summary>
        public void SetCalibrationFrequency(float calibrationFrequency)
        {
            _calibrationFrequency = calibrationFrequency;
        }

        /// <summary>
        /// Estimates the fundamental within the caps; silence or sound with no clear pitch gives
        /// none.
        /// </summary>
        public void DetectPitch(float[] samples)
        {
            _lastFrequency = 0;
            int minLag = (int)Math.Max(2, Math.Floor(_sampleRate / (double)_maxFrequency));
            int maxLag = (int)Math.Min(samples.Length / 2, Math.Ceiling(_sampleRate / (double)_minFrequency) + 1);
            var difference = new double[maxLag + 1];
            for (int lag = 1; lag <= maxLag; lag++)
            {
                for (int i = 0; i < samples.Length - maxLag; i++)
                {
                    double delta = samples[i] - samples[i + lag];
                    difference[lag] += delta * delta;
                }
            }
            // The cumulative mean normalized difference: the first lag whose value dips under the
            // threshold, followed down to its minimum, is the period.
            var normalized = new double[maxLag + 1];
            double sum = 0;
            for (int lag = 1; lag <= maxLag; lag++)
            {
                sum += difference[lag];
                normalized[lag] = sum == 0 ? 1 : difference[lag] * lag / sum;
            }
            for (int lag = minLag; lag < maxLag; lag++)
            {
                if (normalized[lag] >= Threshold)
                    continue;
                while (lag + 1 < maxLag && normalized[lag + 1] < normalized[lag])
                    lag++;
                double before = difference[lag - 1], at = difference[lag], after = difference[lag + 1];
                double curve = before - 2 * at + after;
                double frequency = _sampleRate / (lag + (curve == 0 ? 0 : (before - after) / (2 * curve)));
                if (frequency >= _minFrequency && frequency <= _maxFrequency)
                    _lastFrequency = frequency;
                return;
            }
        }

        /// <summary>
        /// The MIDI note nearest to the last estimate (A_4 is 69); 0 when there was no pitch.
        /// </summary>
        public int lastMidiNote()
        {
            return _lastFrequency == 0 ? 0 : (int)Math.Round(69 + 12 * Math.Log2(_lastFrequency / _calibrationFrequency));
        }

        /// <summary>
        /// Cents from that note to the last estimate; 0 when there was no pitch.
        /// </summary>
        public int getMidiCents()
        {
            return _lastFrequency == 0 ? 0 : (int)Math.Round(1200 * Math.Log2(_lastFrequency / _calibrationFrequency) - 100 * (lastMidiNote() - 69));
        }

        /// <summary>
        /// The PitchValues name of a MIDI note, such as "Bb_4" for 70; empty for 0.
        /// </summary>
        public string midiNoteToString(int note)
        {
            return note == 0 ? string.Empty : NoteNames[note % 12] + "_" + (note / 12 - 1);
        }
    }
}
