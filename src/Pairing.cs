/*
 * Pairs a social type with a tab label, the element type of SocialMiniGUI's pair-based
 * constructor.
 */
using System.Collections.Generic;

public static class Pairing
{
    public static KeyValuePair<SocialType, string> Of(SocialType key, string value)
    {
        return new KeyValuePair<SocialType, string>(key, value);
    }
}
