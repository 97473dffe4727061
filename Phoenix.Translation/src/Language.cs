/*
 * Supported translation languages; each member's name is matched against the stored language
 * abbreviation.
 */
namespace Phoenix.Translation
{
    public enum Language
    {
        FR = 0,
        EN = 1,
        ES = 2
    }
}
