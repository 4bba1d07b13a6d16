/// <summary>
/// Project-wide constants: sentinel values, string flags, currency and buy-type codes, score
/// weights, character skill ids, and preference keys for tutorial progress. FLAG_OFF and BAD_STRING
/// share the value "-1", and FLAG_ON equals STRING_TRUE, so a string comparison cannot tell those
/// pairs apart.
/// </summary>
public class Const
{
    //common const
    public const int BAD_INDEX = -1;
    public const string BAD_STRING = "-1";
    public const string FLAG_OFF = "-1";
    public const string FLAG_ON = "1";

    public const int FLAG_OFF_INT = 0;
    public const int FLAG_ON_INT = 1;

    public const string STRING_TRUE = "1";
    public const string STRING_FALSE = "0";

    public const string MODE_STAGE = "1";

    public const int BASE_CHARACTER = 1;
    public const int ItemCode_Gold = 1;
    public const int ADS_BONUS_GAMERESULT = 2;

    public const int DASH_MAX = 3;

    //buy type
    public const string BUY_TYPE_GOLD = "2";
    /// <summary>
    /// Buy-type codes are strings: jem "1", gold "2" and mpay "3".
    /// </summary>
    public const string BUY_TYPE_JEM = "1";
    public const string BUY_TYPE_MPAY = "3";

    //gameResult score factors
    public const float SCORE_PERFECT_FACTOR = 2.0f;
    public const float SCORE_GOOD_FACTOR = 1.5f;
    /// <summary>
    /// Bad and Miss carry negative weights, while Perfect, Good, max combo and coin are positive.
    /// </summary>
    public const float SCORE_BAD_FACTOR = -1.0f;
    public const float SCORE_MISS_FACTOR = -2.0f;
    public const float SCORE_MAXCOMBO_FACTOR = 10.0f;
    public const float SCORE_COIN_FACTOR = 1.0f;

    //Character Skill
    public const int CHARACTER_SKILL_0_NULL = 0;
    /// <summary>
    /// Skill ids run from 0 (no skill) to 2.
    /// </summary>
    public const int CHARACTER_SKILL_1_DASH_TO_HP = 1;
    public const int CHARACTER_SKILL_2_DASH_TO_DASHGAUGE = 2;

    public const int MINIGAME_PLACE_COIN = 100;
    public const int MINIGAME_PLACE_COIN_PATTERN_01 = 11;
    public const string MECON_WALLET_PACKAGE_NAME = "wallet.meconcash.app.meconcashwallet";

    public const string SATOSI = "100000000";

    public const string FLAG_TUTORIAL_WATCHED = "FLAG_TUTORIAL_WATCHED1";
    public const string FLAG_STAGE_TUTORIAL_WATCHED = "FLAG_STAGE_TUTORIAL_WATCHED";
    public const string FLAG_TUTORIAL_1 = "FLAG_TUTORIALx_1";
    public const string FLAG_TUTORIAL_2 = "FLAG_TUTORIALx_2";
    public const string FLAG_TUTORIAL_3 = "FLAG_TUTORIALx_3";
    public const string FLAG_TUTORIAL_4 = "FLAG_TUTORIALx_4";
    public const string FLAG_TUTORIAL_5 = "FLAG_TUTORIALx_5";



    public const int CHAR_INDEX_13_BEAR = 13;

}
