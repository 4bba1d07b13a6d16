/// <summary>
/// 화면에 보여줄 설명 문장을 Msg 문구와 차트 값으로 만든다.
/// </summary>
public class GameDesc
{
    #region 아이템 획득
    /// <summary>
    /// 광고 보상. 예) "Thanks for watching! You got 5 Gems."
    /// </summary>
    public static string ItemGet_Ads(GetItemData _item)
    {
        // PUtil.ToMoney fills {0} with the amount and ItemName fills {1}. The shop and reward
        // variants below use the same argument order with their own Msg templates.
        return string.Format(Msg.ITEM_GET_ADS, PUtil.ToMoney(_item.value), ItemName(_item));
    }

    public static string ItemGet_Shop(GetItemData _item)
    {
        return string.Format(Msg.ITEM_GET_SHOP, PUtil.ToMoney(_item.value), ItemName(_item));
    }

    public static string ItemGet_Reward(GetItemData _item)
    {
        return string.Format(Msg.ITEM_GET_REWARD, PUtil.ToMoney(_item.value), ItemName(_item));
    }

    static string ItemName(GetItemData _item)
    {
        // Gem and gold use fixed Msg names. For a character, itemCode is used as the chart key,
        // and the name comes from that entry's name_id through Chart_Lng.
        switch (_item.itemCategory)
        {
            case eItemCategory.Gem:
                return Msg.ITEM_NAME_GEM;
            case eItemCategory.Gold:
                return Msg.ITEM_NAME_GOLD;
            case eItemCategory.Character:
                return Chart_Lng.Get(Chart_Character.dicData[_item.itemCode].name_id);
        }
        // Any other category gives an empty name, which leaves the {1} slot blank in the sentences
        // above.
        return "";
    }
    #endregion

    #region 판정
    /// <summary>
    /// 판정 차트의 이름. 없으면 판정 종류 이름 (예: "Perfect")
    /// </summary>
    public static string JudgeName(HitJudgeType _type)
    {
        Chart_Judege_Data data;
        // Falls back to the enum name when the judge type has no chart row or the row's name is
        // null or empty.
        if (Chart_Judge.dicData.TryGetValue(_type, out data) && !string.IsNullOrEmpty(data.name))
        {
            return data.name;
        }
        // Enum name as written, for example HitJudgeType.Good gives "Good".
        return _type.ToString();
    }
    #endregion

    #region 캐릭터 능력
    public static string Character_Ability_Perfect(Chart_Character_Data _data)
    {
        // Each ability line formats one signed chart bonus. The four judge lines read
        // dicJudgeBonusHp for their own judge type, and the dash and combo lines read their own
        // fields.
        return string.Format(Msg.CHARACTER_ABILITY_PERFECT, Signed(_data.dicJudgeBonusHp[HitJudgeType.Perfect]));
    }

    public static string Character_Ability_Good(Chart_Character_Data _data)
    {
        return string.Format(Msg.CHARACTER_ABILITY_GOOD, Signed(_data.dicJudgeBonusHp[HitJudgeType.Good]));
    }

    public static string Character_Ability_Bad(Chart_Character_Data _data)
    {
        return string.Format(Msg.CHARACTER_ABILITY_BAD, Signed(_data.dicJudgeBonusHp[HitJudgeType.Bad]));
    }

    public static string Character_Ability_Miss(Chart_Character_Data _data)
    {
        return string.Format(Msg.CHARACTER_ABILITY_MISS, Signed(_data.dicJudgeBonusHp[HitJudgeType.Miss]));
    }

    public static string Character_Ability_Dash(Chart_Character_Data _data)
    {
        return string.Format(Msg.CHARACTER_ABILITY_DASH, Signed(_data.dash_bonus_hp));
    }

    public static string Character_Ability_Dash_Score(Chart_Character_Data _data)
    {
        return string.Format(Msg.CHARACTER_ABILITY_DASH_SCORE, Signed(_data.dash_bonus_score));
    }

    public static string Character_Ability_MaxComboBonus(Chart_Character_Data _data)
    {
        return string.Format(Msg.CHARACTER_ABILITY_MAXCOMBO_BONUS, Signed(_data.maxcombo_bonus));
    }

    /// <summary>
    /// 부호를 붙인다. 예) 5 -> "+5", -3 -> "-3", 0 -> "0"
    /// </summary>
    static string Signed(int _v)
    {
        // Negative values already carry their minus sign from ToString, so only positive values
        // need a prefix.
        return _v > 0 ? "+" + _v : _v.ToString();
    }
    #endregion

    #region 스테이지 도전
    /// <summary>
    /// 목표 종류만. (code 1 퍼펙트, 2 굿 이상, 3 최대 콤보, 4 대시, 5 미니게임 코인, 6 올 콤보)
    /// </summary>
    public static string StageChallenge_Goal(int _code)
    {
        switch (_code)
        {
            case 1: return Msg.CHALLENGE_GOAL_1;
            case 2: return Msg.CHALLENGE_GOAL_2;
            case 3: return Msg.CHALLENGE_GOAL_3;
            case 4: return Msg.CHALLENGE_GOAL_4;
            case 5: return Msg.CHALLENGE_GOAL_5;
            case 6: return Msg.CHALLENGE_GOAL_6;
        }
        // Codes outside 1 to 6, including 0 and negatives, give an empty string.
        return "";
    }

    /// <summary>
    /// 진행 값. 예) 3, 10 -> "(3/10)"
    /// </summary>
    public static string StageChallenge_Value(int _code, int _current, int _value)
    {
        // Current is not clamped, so 12 against a target of 10 shows "(12/10)".
        return string.Format("({0}/{1})", _current, _value);
    }

    /// <summary>
    /// 목표 값을 넣은 목표 문장. 예) code 1, 10 -> "Get 10 Perfects"
    /// </summary>
    public static string StageChallenge_GoalValue(int _code, int _current, int _value)
    {
        switch (_code)
        {
            // Codes 1 to 5 put the target value into their template's {0}.
            case 1: return string.Format(Msg.CHALLENGE_GOALVALUE_1, _value);
            case 2: return string.Format(Msg.CHALLENGE_GOALVALUE_2, _value);
            case 3: return string.Format(Msg.CHALLENGE_GOALVALUE_3, _value);
            case 4: return string.Format(Msg.CHALLENGE_GOALVALUE_4, _value);
            case 5: return string.Format(Msg.CHALLENGE_GOALVALUE_5, _value);
            // Code 6 takes no number, so its message is returned as is.
            case 6: return Msg.CHALLENGE_GOALVALUE_6;
        }
        return "";
    }
    #endregion
}
