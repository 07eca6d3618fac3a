/*
 * Three clefs; PitchGeneration maps each to its lowest and highest pitch.
 */
namespace Bandmate.Core.Enum
{
    public enum Clefs
    {
        Treble,
        Bass,
        Alto
    }
}
