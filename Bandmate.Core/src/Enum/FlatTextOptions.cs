/*
 * Four options held by SavedSettings.FlatText, including None.
 */
namespace Bandmate.Core.Enum
{
    public enum FlatTextOptions
    {
        YouAreFlat,
        PushIn,
        TightenString,
        None
    }
}
