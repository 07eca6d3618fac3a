/*
 * Two spellings, Sharp or Flat, held by SavedSettings.SelectedEnharmonic.
 */
namespace Bandmate.Core.Enum
{
    public enum EnharmonicTypes
    {
        Sharp,
        Flat
    }
}
