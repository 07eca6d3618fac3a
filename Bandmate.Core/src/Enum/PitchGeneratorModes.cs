/*
 * Two modes, Transposing or Simple, held by SavedSettings.PitchGeneratorMode.
 */
namespace Bandmate.Core.Enum
{
    public enum PitchGeneratorModes
    {
        Transposing,
        Simple
    }
}
