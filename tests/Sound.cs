/*
 * Makes test tones: half-amplitude sine samples at 44100 Hz, given either as a raw buffer or saved
 * as a one-second WAV file through NWaves.
 */
using System;
using System.IO;
using System.Linq;
using NWaves.Audio;
using NWaves.Signals;

static class Sound
{
    public const int Rate = 44100;

    public static float[] Sine(double frequency, int length)
    {
        return Enumerable.Range(0, length).Select(i => (float)(0.5 * Math.Sin(2 * Math.PI * frequency * i / Rate))).ToArray();
    }

    public static void WriteWave(string path, double frequency)
    {
        using (var stream = File.Create(path))
            new WaveFile(new DiscreteSignal(Rate, Sine(frequency, Rate))).SaveTo(stream);
    }
}
