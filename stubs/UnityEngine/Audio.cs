// Stands in for the Unity engine, which cannot run here: the microphone hears the sound that the
// host hands it, and writes it into a looping clip as the clock goes on.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float[] samples;
        internal int frequency;
        internal float startTime;
        internal long written;

        /// <summary>
        /// Reads from offsetSamples on, wrapping round the loop.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++)
                data[i] = samples[(offsetSamples + i) % samples.Length];
            return true;
        }
    }

    public static class Microphone
    {
        private static AudioClip _clip;
        private static float[] _sound = new float[0];
        private static int _soundRate = 1;
        private static float _soundStart;

        public static string[] devices { get; } = { "Microphone" };

        /// <summary>
        /// Zero and zero: any rate.
        /// </summary>
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            _clip = new AudioClip { samples = new float[lengthSec * frequency], frequency = frequency, startTime = Time.time };
            return _clip;
        }

        /// <summary>
        /// The write head at Time.time.
        /// </summary>
        public static int GetPosition(string deviceName)
        {
            return (int)(_clip.written % _clip.samples.Length);
        }

        internal static void Hear(float[] sound, int sampleRate)
        {
            _sound = sound;
            _soundRate = sampleRate;
            _soundStart = Time.time;
        }

        /// <summary>
        /// Writes the clip up to Time.time: the sound at that time less the moment it was handed,
        /// silence before and after.
        /// </summary>
        internal static void Write()
        {
            if (_clip == null)
                return;
            var head = (long)((Time.time - _clip.startTime) * (double)_clip.frequency);
            for (; _clip.written < head; _clip.written++)
            {
                var index = (long)Math.Floor((_clip.startTime - _soundStart + _clip.written / (double)_clip.frequency) * _soundRate);
                _clip.samples[_clip.written % _clip.samples.Length] = index >= 0 && index < _sound.Length ? _sound[index] : 0;
            }
        }
    }
}
