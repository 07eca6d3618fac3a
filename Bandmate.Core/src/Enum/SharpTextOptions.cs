/*
 * Four options held by SavedSettings.SharpText, including None.
 */
namespace Bandmate.Core.Enum
{
    public enum SharpTextOptions
    {
        YouAreSharp,
        PullOut,
        LoosenString,
        None
    }
}
