/*
 * Tests the core library's pitch maths, art names, saved settings and pitch detection. Settings
 * and detection keep their state in statics, so state lasts from one test to the next. Each class
 * sets up that state itself. xUnit makes a new instance of a test class for each test, so its
 * constructor runs before every test and Dispose runs after it. Graphics loads art through the
 * Resources stub, which names each texture by the path it was asked for, so a texture's name shows
 * which file was chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bandmate.Core.Client;
using Bandmate.Core.Entities;
using Bandmate.Core.Enum;
using Xunit;

public class PitchGenerationTests
{
    [Fact]
    public void FrequencyCountsSemitonesFromTheCalibratedA()
    {
        // The calibrated A comes back unchanged, so any change to the reference shifts every note
        // by the same ratio.
        Assert.Equal(442f, PitchGeneration.GetFrequencyForNote(PitchValues.A_4, 442f));
        // C5 is three semitones above A4: 440 × 2^(3/12) ≈ 523.25 Hz, checked to within 0.01.
        Assert.Equal(523.25f, PitchGeneration.GetFrequencyForNote(PitchValues.C_5, 440f), 0.01f);
    }

    [Theory]
    [InlineData(Clefs.Treble, PitchValues.F_3, PitchValues.C_7)]
    [InlineData(Clefs.Bass, PitchValues.Ab_1, PitchValues.Bb_4)]
    [InlineData(Clefs.Alto, PitchValues.C_3, PitchValues.G_5)]
    public void EachClefHasItsRange(Clefs clef, PitchValues min, PitchValues max)
    {
        Assert.Equal(min, PitchGeneration.GetMinPitchValueForClef(clef));
        Assert.Equal(max, PitchGeneration.GetMaxPitchValueForClef(clef));
    }
}

public class GraphicsTests
{
    [Fact]
    public void NoteArtIsNamedByNoteAccidentalClefAndOctave()
    {
        // The name is the note, then f, s or n, then the clef's initial and the octave. The flat
        // and sharp forms of Bb_4 keep the note part "bb" and differ only in the suffix.
        Assert.Equal("NoteNames/bb-f", Graphics.GetNoteNameTexture(PitchValues.Bb_4, EnharmonicTypes.Flat).name);
        Assert.Equal("Notation/t-bb-f-4", Graphics.GetNotationTexture(PitchValues.Bb_4, Clefs.Treble, EnharmonicTypes.Flat).name);
        Assert.Equal("NoteNames/bb-s", Graphics.GetNoteNameTexture(PitchValues.Bb_4, EnharmonicTypes.Sharp).name);
        // C_5 on the bass clef has no accidental: its name is "b-c-n-5".
        Assert.Equal("Notation/b-c-n-5", Graphics.GetNotationTexture(PitchValues.C_5, Clefs.Bass, EnharmonicTypes.Sharp).name);
    }

    [Fact]
    public void StaffSwitchEnharmonicAndSmileyArtIsLoaded()
    {
        Assert.Equal("Notation/b-empty", Graphics.GetEmptyNotationTexture(Clefs.Bass).name);
        Assert.Equal("Enharmonic/SharpActive", Graphics.GetEnharmonicSymbol(EnharmonicTypes.Sharp, true).name);
        Assert.Equal("Switch/VerticalDown", Graphics.GetVerticalSwitchTexture(false).name);
        Assert.Equal("Smileys/1", Graphics.GetSmileyTexture(1).name);
    }
}

/// <summary>
/// Every test here starts from an empty store; each reads keys that no other test reads.
/// </summary>
public class SettingsTests
{
    public SettingsTests()
    {
        // Clears what earlier tests saved, so each test sees first-start defaults.
        UnityEngine.PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void FirstReadGivesTheDefaults()
    {
        Assert.Equal(EnharmonicTypes.Flat, SavedSettings.SelectedEnharmonic);
        Assert.Equal(440f, SavedSettings.CalibrationFrequency);
        Assert.Equal(5, SavedSettings.InTuneCents);
    }

    [Fact]
    public void ValueSetIsReadBack()
    {
        SavedSettings.SmileyIndex = 3;
        Assert.Equal(3, SavedSettings.SmileyIndex);
    }

    [Fact]
    public void StoredNameThatNoLongerFitsItsEnumReadsAsTheDefault()
    {
        // "H_4" is no PitchValues name, so the setting falls back to its default G_4 and does not
        // throw.
        UnityEngine.PlayerPrefs.SetString("PITCH_GENERATOR_NOTE_KEY", "H_4");
        Assert.Equal(PitchValues.G_4, SavedSettings.PitchGeneratorNote);
    }

    [Fact]
    public void FirstStartSelectsFluteAndAChosenInstrumentIsTheOnlyOneMarked()
    {
        // With an empty store, Flute is selected. Choosing Trumpet then leaves exactly one
        // instrument with Selected set.
        Assert.Equal("Flute", Instruments.SelectedInstrument.Name);
        Instruments.SelectedInstrument = Instruments.GetInstrumentByName("Trumpet");
        Assert.Equal("Trumpet", Instruments.SelectedInstrument.Name);
        Assert.Equal("Trumpet", Instruments.GetAllInstruments().Single(i => i.Selected).Name);
        Assert.Null(Instruments.GetInstrumentByName("Kazoo"));
    }
}

public class PitchDetectionTests : IDisposable
{
    /// <summary>
    /// Collects each OnPitchFound raise as written note, concert note and cents, in order.
    /// </summary>
    private readonly List<(PitchValues Written, PitchValues Concert, int Cents)> _found = new List<(PitchValues, PitchValues, int)>();
    private readonly Instrument _clarinet = Instruments.GetInstrumentByName("Clarinet");

    public PitchDetectionTests()
    {
        // The event is static, so the handler must come off in Dispose. If it stayed, later tests
        // would also add to lists of finished instances.
        PitchDetection.OnPitchFound += OnPitchFound;
        // Sets the clarinet's frequency range as the detector's caps.
        PitchDetection.SetFrequencyCaps(_clarinet.MinFrequency, _clarinet.MaxFrequency);
        // Silence empties the smoothing window of what earlier tests left in it.
        Listen(0, 5);
    }

    public void Dispose()
    {
        // Puts back the statics that other tests take as given: caps honoured, 440 Hz calibration,
        // a maximum of 20 and a window of 5.
        PitchDetection.OnPitchFound -= OnPitchFound;
        PitchDetection.IgnoreInstrumentCaps = false;
        PitchDetection.SetCalibrationFrequency(440);
        PitchDetection.MaxDetectionsAllowed = 20;
        PitchDetection.CumulativeDetections = 5;
    }

    private void OnPitchFound(PitchValues written, PitchValues concert, int cents)
    {
        _found.Add((written, concert, cents));
    }

    private void Listen(double frequency, int buffers)
    {
        for (int i = 0; i < buffers; i++)
            PitchDetection.RunPitchDetectionForInstrument(Sound.Sine(frequency, 4410), _clarinet);
    }

    [Fact]
    public void NoteIsRaisedTransposedOnceTheWindowHoldsIt()
    {
        // After the silence in the constructor, three buffers of the note raise nothing. The
        // fourth raises exactly one detection.
        Listen(466.16, 3);
        Assert.Empty(_found);
        Listen(466.16, 1);
        var found = Assert.Single(_found);
        // The clarinet sounds a whole tone below its written note, so concert Bb4 is reported as
        // written C5.
        Assert.Equal((PitchValues.C_5, PitchValues.Bb_4), (found.Written, found.Concert));
        Assert.InRange(found.Cents, -2, 2);
    }

    [Fact]
    public void SilenceRaisesNothing()
    {
        Listen(0, 10);
        Assert.Empty(_found);
    }

    [Fact]
    public void NoteBelowTheWrittenRangeIsDroppedUnlessCapsAreIgnored()
    {
        // Concert Db3 is written Eb3 for the clarinet. With caps honoured, ten buffers raise
        // nothing. Once caps are ignored, a single buffer raises it.
        Listen(138.59, 10);
        Assert.Empty(_found);
        PitchDetection.IgnoreInstrumentCaps = true;
        Listen(138.59, 1);
        Assert.Equal((PitchValues.Eb_3, PitchValues.Db_3), (_found.Last().Written, _found.Last().Concert));
    }

    [Fact]
    public void WindowIsClampedToTheBufferWhenTheMaximumIsRaised()
    {
        // The window is asked for 25 detections. After 20 buffers it reads back as 20, and a note
        // is still found.
        PitchDetection.MaxDetectionsAllowed = 30;
        PitchDetection.CumulativeDetections = 25;
        Listen(466.16, 20);
        Assert.Equal(20, PitchDetection.CumulativeDetections);
        Assert.Equal(PitchValues.Bb_4, _found.Last().Concert);
    }

    [Theory]
    [InlineData(466.16 * 1.0116194, 440, PitchValues.Bb_4, 20)]
    [InlineData(442, 442, PitchValues.A_4, 0)]
    public void CentsAreCountedFromTheCalibratedNote(double frequency, float calibration, PitchValues concert, int cents)
    {
        PitchDetection.SetCalibrationFrequency(calibration);
        Listen(frequency, 4);
        Assert.Equal(concert, _found.Last().Concert);
        Assert.InRange(_found.Last().Cents, cents - 2, cents + 2);
    }

    [Fact]
    public void DetectorRangeSpansEveryInstrument()
    {
        // 34 Hz and 2218 Hz are the bounds the detector reports across every instrument.
        Assert.Equal(34f, PitchDetection.MinFrequency);
        Assert.Equal(2218f, PitchDetection.MaxFrequency);
    }
}
