/*
 * Turns microphone sample buffers into note events for the selected instrument. Each buffer goes
 * to a lazily created detector, and the reported note is stored in a ring buffer. Readings are
 * smoothed by taking the most frequent note in the recent window. That note is parsed as a concert
 * pitch, shifted by the instrument's transposition, range-checked and raised through OnPitchFound.
 * All state is static and shared by every caller, so the window carries across calls and
 * instruments.
 */
using System;
using Bandmate.Core.Entities;
using Bandmate.Core.Enum;
using Bandmate.Core.Resources;

namespace Bandmate.Core.Client
{
    public static class PitchDetection
    {
        private static ResourcesManager _rm = new ResourcesManager();

        public delegate void FoundPitchHandler(PitchValues transposedPitchValue, PitchValues detectedConcertPitchValue, int midiCents);

        public static int MaxDetectionsAllowed { get; set; } = 20;
        public static int ListeningFrequency { get; set; } = 44100;
        public static int PitchTimeInterval { get; set; } = 100;
        public static int CumulativeDetections { get; set; } = 5;
        public static bool ListeningEnabled { get; set; } = true;
        public static int CalibrationFrequency { get; set; } = 440;
        /// <summary>
        /// Highest MaxFrequency across the cached instruments; an empty cache yields negative
        /// infinity.
        /// </summary>
        public static float MaxFrequency {
            get
            {
                float ret = float.NegativeInfinity;

                foreach (Instrument i in _rm.InstrumentCache)
                {
                    if (i.MaxFrequency > ret)
                        ret = i.MaxFrequency;
                }

                return ret;
            }
        }

        /// <summary>
        /// Lowest MinFrequency across the cached instruments; an empty cache yields positive
        /// infinity.
        /// </summary>
        public static float MinFrequency
        {
            get
            {
                float ret = float.PositiveInfinity;

                foreach (Instrument i in _rm.InstrumentCache)
                {
                    if (i.MinFrequency < ret)
                        ret = i.MinFrequency;
                }

                return ret;
            }
        }

        public static bool IgnoreInstrumentCaps { get; set; } = false;
        public static event FoundPitchHandler OnPitchFound;

        /// <summary>
        /// Ring buffer of recent readings, sized from MaxDetectionsAllowed once at type
        /// initialization (20 by default); the window is its first CumulativeDetections slots.
        /// </summary>
        private static int[] _detectionsMade = new int[MaxDetectionsAllowed];
        private static int _detectionPointer = 0;
        private static Pitch.Detector _pitchDetector = null;

        /// <summary>
        /// Created on first use with whatever ListeningFrequency holds then; later changes to
        /// ListeningFrequency do not reach the existing detector. SetFrequencyCaps and
        /// SetCalibrationFrequency also create it on first call.
        /// </summary>
        private static Pitch.Detector PitchDetector {
            get
            {
                if (_pitchDetector == null)
                {
                    _pitchDetector = new Pitch.Detector();
                    _pitchDetector.setSampleRate(ListeningFrequency);
                }
                return _pitchDetector;
            }
        }

        public static void SetFrequencyCaps(float min, float max)
        {
            PitchDetector.setFrequencyCaps(min, max);
        }

        public static void SetCalibrationFrequency(float calibrationFrequency)
        {
            PitchDetector.SetCalibrationFrequency(calibrationFrequency);
        }

        public static void RunPitchDetectionForInstrument(float[] micInput, Instrument selectedInstrument)
        {
            // Returns before detection, so a disabled listener leaves the window unchanged.
            if (!ListeningEnabled)
                return;

            PitchDetector.DetectPitch(micInput);
            int note = PitchDetector.lastMidiNote();
            // The mode is taken before this reading is stored, so it reflects earlier buffers only
            // and lags the current note by one call.
            int mode = FindMode();
            int midiCents = PitchDetector.getMidiCents();

            // Post-increment then wrap: with a window of 5, pointer 4 writes slot 4, becomes 5,
            // and wraps to 0.
            _detectionsMade[_detectionPointer++] = note;
            _detectionPointer %= CumulativeDetections;

            string modeNoteName = PitchDetector.midiNoteToString(mode);

            if (string.IsNullOrEmpty(modeNoteName))
                return;

            // A current reading of 0 suppresses the event even when the window's mode is non-zero.
            if (note == 0)
                return;

            // Enum.Parse throws ArgumentException if the name matches no PitchValues member.
            PitchValues detectedConcertPitchValue = (PitchValues)System.Enum.Parse(typeof(PitchValues), modeNoteName);

            // Transposition is integer addition on the enum value: concert value 50 with interval
            // -2 gives 48.
            PitchValues foundPitchValue = (PitchValues)((int)detectedConcertPitchValue + selectedInstrument.TranspositionIntervalFromConcert);

            if (foundPitchValue > selectedInstrument.HighestPitchValue ||
                foundPitchValue < selectedInstrument.LowestPitchValue)
            {
                if (!IgnoreInstrumentCaps)
                {
                    return;
                }
            }

            if (OnPitchFound != null)
            {
                OnPitchFound(foundPitchValue, detectedConcertPitchValue, midiCents);
            }
        }

        /// <summary>
        /// Ties go to the lowest index because the comparison is strict. For example, the window
        /// [60, 60, 0, 62, 0] gives 60: index 0 reaches two counts first, and the zero at index 2
        /// only equals it. At startup every slot is 0, so the mode is 0.
        /// </summary>
        private static int FindMode()
        {

            // Clamps the window to the buffer's length, which raising MaxDetectionsAllowed does not
            // grow, so indexing never exceeds it.
            CumulativeDetections = CumulativeDetections >= _detectionsMade.Length ? _detectionsMade.Length : CumulativeDetections;

            int modeElementVal = 0;
            int times = 0;

            for (int i = 0; i < CumulativeDetections; i++)
            {
                int repetitions = Repetitions(i);
                if (repetitions > times)
                {
                    times = repetitions;
                    modeElementVal = _detectionsMade[i];
                }
            }

            return modeElementVal;
        }

        /// <summary>
        /// Counts the window slots equal to the value at the given index; FindMode calls it once
        /// per slot, so the cost grows with the square of the window.
        /// </summary>
        private static int Repetitions(int element)
        {
            int times = 0;
            int val = _detectionsMade[element];

            for (int j = 0; j < CumulativeDetections; j++)
            {
                if (_detectionsMade[j] == val)
                    times++;
            }

            return times;
        }
    }
}
