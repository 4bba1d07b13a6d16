/*
 * Maps shop ids to sprite names in the UI atlas.
 */
using UnityEngine;

public class UiSpriteName
{
    public static string GetShopJem(int _id)
    {
        // Ids 1 to 6 have fixed names. Any other id falls back to the same sprite as id 1.
        switch (_id)
        {
            case 1: return "Jem_free";
            case 2: return "jem1100";
            case 3: return "jem2200";
            case 4: return "jem3500";
            case 5: return "jem5500";
            case 6: return "Jem11000";
            default: return "Jem_free";
        }
    }

    internal static string GetShopCharacter(int _id)
    {
        // Pads the id to two digits, so id 3 gives "ch_03" and id 12 gives "ch_12".
        return string.Format("ch_{0}", _id.ToString("00"));
    }
}
