/*
 * Two rates, Normal or Fast, held by SavedSettings.RefreshRate.
 */
namespace Bandmate.Core.Enum
{
    public enum RefreshRates
    {
        Normal,
        Fast
    }
}
