/*
 * Defines the JSON request (SData_) and answer (RData_) shapes used with the game and wallet
 * servers, the PResult given back to callers, and NetManager, a component that is created on first
 * use and survives scene loads. Each request method fills a request object, usually stamping
 * user_code and login_key from the static last_rdata_login, and hands it to Send, which runs
 * Co_Send as a coroutine. Co_Send first reads only result and message, and deserializes the full
 * answer type only on success. It then runs the method's success callback to update LocalPlayer,
 * MPay or the static last_rdata_* caches, and reports a PResult. Requests built before Login_Send
 * succeeds carry the defaults of a fresh RData_Login.
 */
using System;
using System.Collections; using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Co_Send fills a new one for each request. On success extraData holds the typed answer object; on
/// a server failure code holds the answer's numeric result.
/// </summary>
public class PResult
{
    public bool isSuccess;
    public ResultType result;
    public int code;
    public string message;
    public System.Object extraData;

    /// <summary>
    /// Leaves code and extraData as they were, so on a reused object a previous failure code
    /// survives. The overloads below call this first and then overwrite their own fields.
    /// </summary>
    public void SetSuccess() {
        this.isSuccess = true;
        this.result = ResultType.Success;
        this.message = "success";
    }
    /// <summary>
    /// code is not touched here and keeps whatever value it held before.
    /// </summary>
    public void SetSuccess(System.Object extraData) {
        SetSuccess();
        this.extraData = extraData;
    }
    public void SetSuccess(int _code, System.Object _extraData) {
        SetSuccess();
        code = _code;
        extraData = _extraData;
    }
    /// <summary>
    /// Calls the plain overload first so that its fixed text is replaced by the given message.
    /// </summary>
    public void SetSuccess(string message) {
        SetSuccess();
        this.message = message;
    }
    /// <summary>
    /// Resets code to 0 but leaves extraData untouched.
    /// </summary>
    public void SetFail(ResultType type, string message){
        this.isSuccess    = false;
        this.result     = type;
        this.code = 0;
        this.message = message;
    }
    public void SetFail(ResultType _type, int _code, string _message) {
        this.isSuccess = false;
        this.result = _type;
        this.code = _code;
        this.message = _message;
    }

    /// <summary>
    /// Null-safe dispatch: with no callback the result is simply dropped.
    /// </summary>
    internal static void Toss(Action<PResult> _on, PResult _r) {
        if (_on != null) {
            _on(_r);
        }
    }

    internal void SetFail(ResultType _type, int _code, object _message) {
        this.isSuccess = false;
    }
}

[Serializable]
public class RData_BuyCharacter {
    public string result = "0";
    public string message = "";
}


[Serializable]
public class RData_BuyCharacter_MPay
{
}

[Serializable]
public class RData_BuyJem {
    public string result = "0";
    public string message = "";
}

[SerializeField]
public class RData_BuyJemByAds
{
    public string result    = "0";
    public string message   = "";
    public string reward    = "";

    /// <summary>
    /// reward defaults to an empty string, which int.Parse rejects with a FormatException, so this
    /// only succeeds when the answer carries a numeric reward.
    /// </summary>
    internal int GetRewardInt() {
        return int.Parse(reward);
    }
}

[SerializeField]
public class RData_BuyJemByAds_Check
{
    public string result    = "0";
    public string message   = "";
}

[Serializable]
public class RData_BuyJemCheck {
    public string result = "0";
    public string message = "";
}

[SerializeField]
public class RData_Cheat
{
    public string result = "0";
    public string gold = "0";
    public string gem = "0";
    public string message = Msg.Err_Unknown;

    /// <summary>
    /// JsonUtility fills public fields only, not properties, so these stay 0 until Parse converts
    /// the string fields. Send_Cheat calls Parse before passing gold_int and gem_int to the wallet
    /// setters.
    /// </summary>
    public int result_int   { get; private set; }
    public int gold_int     { get; private set; }
    public int gem_int      { get; private set; }

    /// <summary>
    /// A non-numeric or empty field throws, and any field after it is then left unparsed.
    /// </summary>
    public void Parse() {
        result_int      = int.Parse(result);
        gold_int        = int.Parse(gold);
        gem_int         = int.Parse(gem);
    }
}

[SerializeField]
public class RData_Daily_Reward_Check
{
    public string cmd               = "cmd205";
    public string result            = "0";
    public string count             = "0";
    public string reward_gold       = "0";
    public string reward_gem        = "0";
    public string message           = Msg.Err_Unknown;

    public int result_int   { get; private set; }
    public int count_int    { get; private set; }
    public int reward_gold_int { get; private set; }
    public int reward_gem_int  { get; private set; }
    public int week { get; private set; }
    public int day { get; private set; }

    /// <summary>
    /// Must run before week and day are read, because Cal_Week_Day uses count_int, which is set
    /// just above.
    /// </summary>
    public void Parse() {
        result_int      = int.Parse(result);
        count_int       = int.Parse(count);
        reward_gold_int = int.Parse(reward_gold);
        reward_gem_int  = int.Parse(reward_gem);

        Cal_Week_Day();
    }

    /// <summary>
    /// Splits a 1-based day count into a 1-based week and a day of 1 to 7 within it. Count 8 gives
    /// _week (8-1)/7 = 1 and _day 8-7 = 1, so week 2, day 1; count 7 gives week 1, day 7. Count 0
    /// gives week 1, day 0, because C# integer division truncates -1/7 to 0.
    /// </summary>
    private void Cal_Week_Day() {
        int _week       = (count_int - 1) / 7;
        int _day        = count_int - _week * 7;
        week            = _week + 1;
        day       = _day;
    }

    /// <summary>
    /// Sets only the fields shown and bypasses Parse; count and the reward amounts keep whatever
    /// they held.
    /// </summary>
    internal void SetTest() {
        result      = "1";
        result_int  =  1;
        week        = 4;
        day         = 6;
    }
}

[SerializeField]
public class RData_DailyReward_Gain
{
    public string result            = "0";
    public string reward_gold       = "0";
    public string reward_gem        = "0";
    public string message           = Msg.Err_Unknown;

    public int result_int           { get; private set; }
    public int reward_gold_int { get; private set; }
    public int reward_gem_int  { get; private set; }

    public void Parse() {
        result_int      = int.Parse(result);
        reward_gold_int = int.Parse(reward_gold);
        reward_gem_int  = int.Parse(reward_gem);
    }

    /// <summary>
    /// Writes parsed values directly and leaves the string fields at "0", so a later call to Parse
    /// would reset all three to 0.
    /// </summary>
    internal void SetTest() {
        result_int      = 1;
        reward_gold_int = 200;
        reward_gem_int  = 10;
    }
}

[Serializable]
public class RData_Gacha
{
    public string cmd           = "cmd012";
    public string result        = "0";
    public string item_code     = "0";
    public string type          = "0";
    public string name          = "0";
    public string value         = "0";
    public string message       = Msg.Err_Unknown;
    
    public int valueInt         { get; private set; }
    public int itemCodeInt      { get; private set; }
    public int resultInt        { get; private set; }

    /// <summary>
    /// name and type stay strings; only result, value and item_code must be numeric.
    /// </summary>
    public void Parse() {
        resultInt   = int.Parse(result);
        valueInt    = int.Parse(value);
        itemCodeInt = int.Parse(item_code);
    }
}

[Serializable]
public class RData_Game_Preferences
{
    public string result            = "0";
    public string message           = Msg.Err_Unknown;

    public int result_int           { get; private set; }

    public void Parse() {
        result_int      = int.Parse(result);
    }
}

[SerializeField]
public class RData_GameResult
{
    public string result        = "0";
    public string cmd           = "0";
}

[Serializable]
public class RData_GetChapterInfo {
    public string result = "0";
    public string cmd = "0";
    /// <summary>
    /// Handed unchanged to inven_chapter.SetList by GetChapterInfo_Send; unlike the rank lists,
    /// nothing replaces a null value here.
    /// </summary>
    public List<RData_ListUserChapter> list_user_chapter;
}

[Serializable]
public class RData_GetCharacterList {
    public List<RData_GetCharacterList_Character> list;
    public string result            = "0";
    public string cmd               = "0";
}

[Serializable]
public class RData_GetCharacterList_Character
{
    public string char_code = "";

    internal int GetCharCode() {
        return int.Parse(char_code);
    }
}

[Serializable]
public class RData_ItemList
{
    public string cmd       = "";
    public string result    = "0";
    public string message   = Msg.Err_Unknown;
    public List<RData_ItemList_Data> list   = new List<RData_ItemList_Data>();

    public int result_int   { get; private set; }

    /// <summary>
    /// Parses result, then every element's item_code. One bad item_code throws and stops the loop,
    /// leaving the elements after it at 0.
    /// </summary>
    public void Parse() {
        result_int =int.Parse(result);
        for(int i = 0; i < list.Count; ++i) {
            list[i].Parse();
        }
    }
}

[Serializable]
public class RData_ItemList_Data {
    public string item_code = "0";

    public int itemCode_int { get; private set; }

    public void Parse() {
        itemCode_int = int.Parse(item_code);
    }
}

[Serializable]
public class RData_ListUserChapter
{
    /// <summary>
    /// These stay strings. The Get methods below parse on every call and throw on non-numeric text,
    /// such as an empty score.
    /// </summary>
    public string chapter_code = "1";
    public string name = "";
    public string name_en = "";
    public string value = "0";
    public string stage = "1";
    public string high_score = "0";
    public string score = "0";

    internal int GetScore() {
        return int.Parse(score);
    }

    internal int GetHighScore() {
        return int.Parse(high_score);
    }

    public int GetChapterCode() {
        return int.Parse(chapter_code);
    }

    internal int GetStage() {
        return int.Parse(stage);
    }
}

[SerializeField]
public class RData_Login
{
    public string result        = "0";
    public string cmd           = "0";
    public string user_code     = "0";
    public string nick_name     = "";
    public string gold          = "0";
    public string gem           = "0";
    public string push          = "1";
    public string character     = "1";
    public string login_key     = "";
    public string time          = "0";
    public string shop_flag     = "1";
    public string is_update     = "0";
    public string is_manage     = "0";

    internal int GetResultCode() {
        return int.Parse(result);
    }

    /// <summary>
    /// This flag and the ones below are true only for the exact string "1"; values like "01" or
    /// "true" read as false.
    /// </summary>
    internal bool isMpayOpen() {
        return shop_flag.Equals("1");
    }

    internal bool HasNewVersion() {
        return is_update.Equals("1");
    }

    internal bool IsServerClosed() {
        return is_manage.Equals("1");
    }

    internal bool IsPushOn() {
        return push.Equals("1");
    }

    /// <summary>
    /// Stores the flag in the same "1"/"0" form that IsPushOn compares against, so the two
    /// round-trip.
    /// </summary>
    public void SetPushState(bool _onOff) {
        if (_onOff) push = "1";
        else push = "0";
    }
}

[Serializable]
public class RData_Mpay_Login
{
    public string cmd               = "mpay-login";
    public string pay_Account       = "";
    public string Mno               = "";
    public string balance           = "";
    public string result            = "";
    public string market_price      = "";
    public string message           = "";
}

[Serializable]
public class RData_Mpay_Refresh_Balance
{
    public string result = "";
    public string market_price = "";
    public string before_market_price = "";
    public string balance = "0";

    /// <summary>
    /// Parsed on every read rather than cached; an empty balance string throws.
    /// </summary>
    public int balanceInt {
        get {
            return int.Parse(balance);
        }
    }
}

[Serializable]
public class RData_Rank_Reward_Check
{
    public string cmd                                   = "0";
    public string result                                = "0";
    public string message                               = Msg.Err_Unknown;
    public List<RData_Rank_Reward_Check_RewardData> reward_list;
    /// <summary>
    /// Unlike the other answers this is a plain public field, so JsonUtility also fills it from a
    /// matching key in the answer. Parse overwrites it either way.
    /// </summary>
    public int result_int;

    /// <summary>
    /// Returns the rank of the first entry whose type equals _mode, or "-" when none matches.
    /// reward_list must be non-null; Rank_Reward_Check_Send ensures this for the answers it stores.
    /// </summary>
    public string GetRankByMode(string _mode) {
        string targetRank = "-";
        for (int i = 0; i < reward_list.Count; i++) {
            if (reward_list[i].type.Equals(_mode)) {
                targetRank = reward_list[i].rank;
                break;
            }
        }
        return targetRank;
    }

    /// <summary>
    /// Same first-match search as GetRankByMode, returning the entry's score, or "-" when none
    /// matches.
    /// </summary>
    public string GetScore_ByMode(string _mode) {
        string score = "-";
        for(int i = 0; i < reward_list.Count; ++i) {
            if(reward_list[i].type.Equals(_mode)) {
                score = reward_list[i].score;
                break;
            }
        }
        return score;
    }

    /// <summary>
    /// Returns the reward string of the first matching entry, or "0" instead of "-" when none
    /// matches.
    /// </summary>
    public string GetGoldByMode (string _mode) {
        string gold = "0";
        for (int i = 0; i < reward_list.Count; ++i) {
            if (reward_list[i].type.Equals(_mode)) {
                gold = reward_list[i].reward;
                break;
            }
        }
        return gold;
    }

    /// <summary>
    /// 결과값을 0,1사이 값을 int 값으로 변환
    /// </summary>
    internal void Parse() {
        result_int = int.Parse(result);

        // Each entry's reward must be numeric; a null or empty reward throws here.
        for(int i = 0; i < reward_list.Count; ++i) {
            reward_list[i].Parse();
        }
    }

    /// <summary>
    /// Reads reward_int, which Parse sets, so call this after Parse. It is true if any entry has a
    /// positive reward: rewards 0 and 50 give true, and an empty list gives false.
    /// </summary>
    public bool HasReward() {
        for(int i = 0; i < reward_list.Count; ++i) {
            if (reward_list[i].reward_int > 0) return true;
        }
        return false;
    }
}

[Serializable]
public class RData_Rank_Reward_Check_RewardData
{
    public string   type;
    public string   rank;
    public string   user_code;
    public string   score;
    public string   reward;
    public int      reward_int;

    internal void Parse() {
        reward_int = int.Parse(reward);
    }
}

[Serializable]
public class RData_Rank_Reward_Gain
{
    public string cmd                               = "0";
    public string result                            = "0";
    public string message                           = Msg.Err_Unknown;
    public string reward_gold                       = "0";
    public string reward_gem                        = "0";
    
    public int result_int       { get; private set; }
    public int reward_gold_int  { get; private set; }
    public int reward_gem_int   { get; private set; }
    

    /// <summary>
    /// A null or empty string is skipped and leaves that value at 0 instead of throwing; other
    /// non-numeric text still throws.
    /// </summary>
    public void Parse() {
        if (!string.IsNullOrEmpty(result))          result_int      = int.Parse(result);
        if (!string.IsNullOrEmpty(reward_gold))     reward_gold_int = int.Parse(reward_gold);
        if (!string.IsNullOrEmpty(reward_gem))      reward_gem_int  = int.Parse(reward_gem);
    }

    /// <summary>
    /// Gold takes priority: gold 100 with gem 5 gives Gold. Gem is checked only when gold is 0 or
    /// less, and both at 0 give Null.
    /// </summary>
    internal eItemCategory GetRewardCategory() {
        if      (reward_gold_int    > 0 ) return eItemCategory.Gold;
        else if (reward_gem_int     > 0 ) return eItemCategory.Gem;
        else                                return eItemCategory.Null;
    }

    /// <summary>
    /// Uses the same conditions as GetRewardCategory, so the category and the amount always
    /// describe the same currency; gold 100 with gem 5 returns 100.
    /// </summary>
    internal int GetRewardValue() {
        if      (reward_gold_int    > 0 ) return reward_gold_int;
        else if (reward_gem_int     > 0 ) return reward_gem_int;
        else                                return 0;
    }
}

[Serializable]
public class RData_RankList
{
    public string result = "0";
    public string message = Msg.Err_Unknown;
    public string cmd = "0";
    public string size = "0";
    public List<RData_RankList_Rank> rank_list;
}

[Serializable]
public class RData_RankList_Rank
{
    public string rank;
    public string user_code;
    public string nick_name;
    public string score;
    public string char_code         = "1";

    /// <summary>
    /// A null or empty code falls back to the chart's START_ID; any other non-numeric text still
    /// throws.
    /// </summary>
    public int GetCharCode() {
        if (string.IsNullOrEmpty(char_code)) return Chart_Character.START_ID;
        return int.Parse(char_code);
    }
}

[SerializeField]
public class RData_Refresh_GoogleIdToken {
    public string user_code     = "";
    public string result        = "";
    public string message       = "";
    public int result_int    { get; private set; }
    public void Parse() {
        result_int = int.Parse(result);
    }
}

[SerializeField]
public class RData_Result
{
    public string result        = "0";
    public string cmd           = "0";
}

[SerializeField]
public class RData_SetNickName
{
    public string result        = "0";
    public string cmd           = "0";
}

[SerializeField]
public class RData_ShopList
{
    public string result        = "0";
    public string cmd           = "0";
}



[SerializeField]
public class SData_BuyChapter
{
    public string cmd           = "cmd013";
    public string user_code;
    public string login_key;
    public string chapter_code  = "1";
    public string stage_num     = "1";

    /// <summary>
    /// JsonUtility does not serialize properties, so these are never sent. Each read parses the
    /// string again.
    /// </summary>
    public int stage_num_int { get { return int.Parse(stage_num); } }
    public int chapter_code_int { get { return int.Parse(chapter_code); } }
}

[SerializeField]
public class SData_BuyCharacter
{
    public string cmd               = "cmd010";
    public string user_code;
    public string mno;
    public string char_code;
    public string buy_type;
    public string login_key;
    public string market_price      = "";
    public string service_name      = "domidomi";

    /// <summary>
    /// Identity fields come from last_rdata_login and payment fields from MPay.ins at the moment of
    /// the call, so both must hold current values before BuyCharacter_Send runs.
    /// </summary>
    public void SetInfo(string _char_code, string _buy_type) {
        this.char_code      = _char_code;
        this.buy_type       = _buy_type;
        this.user_code      = NetManager.last_rdata_login.user_code;
        this.mno            = MPay.ins.mno;
        this.login_key      = NetManager.last_rdata_login.login_key;
        this.market_price   = MPay.ins.market_price;
    }

    internal int GetCharCodeInt() {
        return int.Parse(char_code);
    }
}

[SerializeField]
public class SData_BuyCharacter_MPay
{
    public string cmd               = "use-mpay";
    public string service_name      = "domidomi";
    public string mno               = "";
    public string amount            = "";
    public string market_price      = "";

    public void SetData(string _mno, string _amount, string _market_price) {
        mno = _mno;
        amount = _amount;
        market_price = _market_price;
    }
}

[SerializeField]
public class SData_BuyJem
{
    public string cmd               = "cmd009";
    public string user_code;
    public string login_key;
    public string purchase_code;
    public string bill_number;
    public string price;
}

[SerializeField]
public class SData_BuyJemByAds
{
    public string cmd           = "cmd015";
    public string user_code;
}

[SerializeField]
public class SData_BuyJemByAds_Check
{
    public string cmd = "cmd014";
    public string user_code;
}

[SerializeField]
public class SData_BuyJemCheck
{
    public string cmd           = "cmd016";
    public string user_code;
    public string price;
}

[SerializeField]
public class SData_CharacterList
{
    public string cmd           = "cmd005";
    public string user_code     = "-1";
    public string login_key     = "";
}

[SerializeField]
public class SData_Cheat
{
    public string cmd           = "cmd210";
    public string user_code     = "";

    /// <summary>
    /// Reads the cached login answer. After SetLogOut this sends the default user_code of a fresh
    /// RData_Login.
    /// </summary>
    internal void SetInfo() {
        user_code = NetManager.last_rdata_login.user_code;
    }
}

[SerializeField]
public class SData_Daily_Reward_Gain
{
    public string cmd           = "cmd206";
    public string user_code     = "";
    public string nick_name     = "";
    public string login_key     = "";

    internal void SetInfo() {
        // nick_name comes from LocalPlayer, not from last_rdata_login. SetNickName_Send updates
        // only the latter, so a new name reaches this request only if LocalPlayer was updated
        // elsewhere.
        this.nick_name  = LocalPlayer.ins.nickName;
        this.user_code  = NetManager.last_rdata_login.user_code;
        this.login_key  = NetManager.last_rdata_login.login_key;
    }
}


[SerializeField]
public class SData_DailyReward_Check
{
    public string cmd           = "cmd205";
    public string user_code     = "-1";
    public string login_key     = "";

    public void SetInfo() {
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
    }
}


[SerializeField]
public class SData_Gacha
{
    public string cmd           = "cmd012";
    public string user_code     = "";
    public string login_key     = "";

    public void SetInfo() {
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
    }
}

[SerializeField]
public class SData_Game_Preferences
{
    public string cmd           = "cmd207";
    public string user_code     = "-1";
    public string push          = "1";

    /// <summary>
    /// push is encoded as "1" or "0"; after success, Send_Game_Preferences reads it back to update
    /// the cached login flag.
    /// </summary>
    public void SetInfo(bool _on) {
        this.user_code = NetManager.last_rdata_login.user_code;
        if (_on) push = "1";
        else push = "0";
    }
}

[SerializeField]
public class SData_GameResult
{
    public string cmd           = "cmd201";
    public string type          = "1";
    public string chapter       = "1";
    public string stage         = "1";
    public string score         = "0";
    public string gold          = "0";
    public string gem           = "0";
    public string char_code     = "1";
    public string user_code     = "";
    public string login_key     = "";
    public string nick_name     = "";

    /// <summary>
    /// Fills only the identity fields. type, chapter, stage, score, gold, gem and char_code must be
    /// set by the caller before GameResult_Send.
    /// </summary>
    public void SetInfo() {
        this.user_code  = NetManager.last_rdata_login.user_code;
        this.nick_name  = LocalPlayer.ins.nickName;
        this.login_key  = NetManager.last_rdata_login.login_key;
    }
}

[SerializeField]
public class SData_GetChapterInfo
{
    public string cmd           = "cmd004";
    public string user_code     = "-1";
    public string login_key     = "";
}

[SerializeField]
public class SData_ItemList
{
    public string cmd           = "cmd006";
    public string user_code     = "-1";
    public string login_key     = "";

    public void SetInfo() {
        user_code   = NetManager.last_rdata_login.user_code;
        login_key   = NetManager.last_rdata_login.login_key;
    }
}

[SerializeField]
public class SData_Login
{
    public string cmd           = "cmd001";
    public string user_code     = "-1";
    public string sns_kind      = "GO";
    public string sns_key       = "";
    public string app_version   = "0";

    /// <summary>
    /// app_version is overwritten with AppSetting.BUNDLE_VERSION whatever it held before.
    /// </summary>
    public void SetInfo(string _user_code, string _sns_kind, string _sns_key){
        this.user_code      = _user_code;
        this.sns_kind       = _sns_kind;
        this.sns_key        = _sns_key;
        this.app_version    = AppSetting.BUNDLE_VERSION;
    }
}

[SerializeField]
public class SData_Mpay_Login
{
    public string cmd               = "get-mpay-mno";
    public string sns_kind          = "G";
    public string sns_key           = "000000000000000000000";

    /// <summary>
    /// Maps the kind "GO" to "G"; any other kind, including null, becomes an empty string.
    /// </summary>
    public void SetSnsKind(string _snsKind) {
        if      (_snsKind == "GO")   this.sns_kind = "G";
        else                                                this.sns_kind = "";
    }
}


[SerializeField]
public class SData_Mpay_Refresh_Balance
{
    public string cmd               = "mpay-balance";
    public string mno               = "";
}



[SerializeField]
public class SData_Rank_Reward_Check
{
    public string cmd               = "cmd203";
    public string type              = "1";
    public string user_code         = "";
    public string login_key         = "";

    public void SetInfo(string _mode) {
        type            = _mode;
        user_code       = NetManager.last_rdata_login.user_code;
        login_key       = NetManager.last_rdata_login.login_key;
    }
}


[SerializeField]
public class SData_Rank_Reward_Gain
{
    public string cmd               = "cmd204";
    public string type              = "1";
    public string user_code         = "-1";
    public string login_key;
    public string nick_name         = "";

    public void SetInfo(string _mode) {
        this.type = _mode;
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
        this.nick_name = LocalPlayer.ins.nickName;
    }
}

[SerializeField]
public class SData_RankList
{
    public string cmd               = "cmd202";
    public string type              = "1";
    public string user_code         = "-1";
    public string nick_name         = "";
    public string char_code         = "";

    public void SetInfo(string _mode) {
        type        = _mode;
        user_code   = NetManager.last_rdata_login.user_code;
        nick_name   = LocalPlayer.ins.nickName;
        // selectedCharacter is sent as its decimal string.
        char_code   = LocalPlayer.ins.selectedCharacter.ToString();
    }
}

[SerializeField]
public class SData_Refresh_GoogleIdToken {
    public string cmd           = "cmd003";
    public string user_code     = "";
    public string token_id      = "";

    public void SetInfo() {
        user_code   = NetManager.last_rdata_login.user_code;
        token_id    = PFCM.tokenId;
    }
}

[SerializeField]
public class SData_SetNickName
{
    public string cmd           = "cmd002";
    public string user_code     = "-1";
    public string nick_name     = "";
}

[SerializeField]
public class SData_ShopList
{
    public string cmd           = "cmd007";
    public string user_code;
    public string login_key;

    public void SetInfo(string _userCode, string _loginKey) {
        this.user_code = _userCode;
        this.login_key = _loginKey;
    }
}



/// <summary>
/// 서버 통신. 모든 요청은 SData_ 의 JSON 을 POST 로 보내고 (명령은 JSON 의 cmd), 답은 RData_ 의 JSON 이다.
/// 게임 서버는 AppSetting.SERVER_URL, 지갑(MPay) 서버는 AppSetting.MPAY_SERVER_URL.
/// 답의 result 가 "1" 이면 성공: 값을 계정(LocalPlayer, MPay)에 넘기고 PResult.extraData 에 RData 를 담는다.
/// 실패면 답의 message, 요청 자체가 실패하면 Msg.Server_CheckConnection.
/// </summary>
public class NetManager : MonoBehaviour
{
    /// <summary>
    /// Compared as a string, so only the exact text "1" counts as success; " 1" or "01" do not.
    /// </summary>
    const string RESULT_SUCCESS = "1";

    /// <summary>
    /// The single instance, created by Get and cleared in OnDestroy.
    /// </summary>
    static NetManager mIns;

    /// <summary>
    /// Kept non-null here and in SetLogOut, so request builders can read user_code and login_key
    /// before login without a null check; they then send the defaults.
    /// </summary>
    public static RData_Login last_rdata_login = new RData_Login();
    /// <summary>
    /// This cache and the two below hold answers of their requests. They are null until the request
    /// is first made and again after SetLogOut.
    /// </summary>
    public static RData_Rank_Reward_Check last_rdata_rank_reward_check;
    public static RData_RankList last_rdata_rankList;
    public static RData_Daily_Reward_Check last_rdata_daily_reward_check;

    /// <summary>
    /// On first use, creates a GameObject carrying this component and marks it DontDestroyOnLoad,
    /// so the coroutines it runs survive scene loads.
    /// </summary>
    public static NetManager Get()
    {
        if (mIns == null)
        {
            var go = new GameObject("NetManager");
            DontDestroyOnLoad(go);
            mIns = go.AddComponent<NetManager>();
        }
        return mIns;
    }

    void OnDestroy()
    {
        // Clears the static only for the registered instance, so destroying a stray second
        // component leaves Get returning the live one.
        if (mIns == this)
        {
            mIns = null;
        }
    }

    /// <summary>
    /// Running requests are not stopped. A success callback still in flight writes its answer into
    /// these caches afterwards.
    /// </summary>
    public static void SetLogOut()
    {
        last_rdata_login = new RData_Login();
        last_rdata_rank_reward_check = null;
        last_rdata_rankList = null;
        last_rdata_daily_reward_check = null;
    }

    //-----------------------------------------------------
    //        계정
    //-----------------------------------------------------
    // cmd001
    public void Login_Send(SData_Login _data, Action<PResult> _onFinish)
    {
        // The callback runs only on success. int.Parse on character throws if that field is not
        // numeric.
        Send<RData_Login>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // Cached before anything else so that later requests pick up the new user_code and
            // login_key.
            last_rdata_login = _r;

            LocalPlayer.ins.userCode = _r.user_code;
            LocalPlayer.ins.nickName = _r.nick_name;
            LocalPlayer.ins.selectedCharacter = int.Parse(_r.character);
            LocalPlayer.ins.wallet.SetGold(_r.gold);
            LocalPlayer.ins.wallet.SetJem(_r.gem);
        });
    }

    // cmd002
    public void SetNickName_Send(SData_SetNickName _data, Action<PResult> _onFinish)
    {
        // Overwrites any user_code the caller set with the cached one.
        _data.user_code = last_rdata_login.user_code;
        Send<RData_SetNickName>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // The answer carries no name, so the requested name is cached instead;
            // LocalPlayer.ins.nickName is not changed here.
            last_rdata_login.nick_name = _data.nick_name;
        });
    }

    // cmd003
    public void Refresh_GoogleIdToken_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_Refresh_GoogleIdToken();
        _data.SetInfo();
        // Parse runs only on success, so result_int is set on the object the caller receives in
        // extraData.
        Send<RData_Refresh_GoogleIdToken>(eServerTarget.DOMIDOMI, _data, _onFinish, _r => _r.Parse());
    }

    // cmd007
    public void ShopList_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_ShopList();
        _data.SetInfo(last_rdata_login.user_code, last_rdata_login.login_key);
        // No success callback; a caller needing the answer reads it from extraData.
        Send<RData_ShopList>(eServerTarget.DOMIDOMI, _data, _onFinish, null);
    }

    // cmd207
    public void Send_Game_Preferences(SData_Game_Preferences _data, Action<PResult> _onFinish)
    {
        Send<RData_Game_Preferences>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            _r.Parse();
            // The cached flag is taken from the request, since the answer holds only result and
            // message.
            last_rdata_login.SetPushState(_data.push.Equals("1"));
        });
    }

    // cmd210 : 답의 gold, gem 은 계정의 합계
    public void Send_Cheat(Action<PResult> _onFinish)
    {
        var _data = new SData_Cheat();
        _data.SetInfo();
        Send<RData_Cheat>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            _r.Parse();
            LocalPlayer.ins.wallet.SetGold(_r.gold_int);
            LocalPlayer.ins.wallet.SetJem(_r.gem_int);
        });
    }

    //-----------------------------------------------------
    //        보유 정보
    //-----------------------------------------------------
    // cmd004
    public void GetChapterInfo_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_GetChapterInfo();
        _data.user_code = last_rdata_login.user_code;
        _data.login_key = last_rdata_login.login_key;
        Send<RData_GetChapterInfo>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // No null list is replaced here, unlike RankList_Send, so SetList receives whatever
            // JsonUtility produced.
            LocalPlayer.ins.inven_chapter.SetList(_r.list_user_chapter);
        });
    }

    // cmd005
    public void GetCharacterList_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_CharacterList();
        _data.user_code = last_rdata_login.user_code;
        _data.login_key = last_rdata_login.login_key;
        Send<RData_GetCharacterList>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            LocalPlayer.ins.inven_char.SetList(_r.list);
        });
    }

    // cmd006
    public void ItemList_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_ItemList();
        _data.SetInfo();
        Send<RData_ItemList>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // Parse runs before SetList so the elements handed over already carry itemCode_int.
            _r.Parse();
            LocalPlayer.ins.inven_item.SetList(_r.list);
        });
    }

    //-----------------------------------------------------
    //        구매
    //-----------------------------------------------------
    // cmd013 : 스테이지 열기. 골드는 GameCost 만큼 빠진다.
    public void BuyChapter_Send(int _chapter, int _stage, Action<PResult> _onFinish)
    {
        var _data = new SData_BuyChapter();
        _data.user_code = last_rdata_login.user_code;
        _data.login_key = last_rdata_login.login_key;
        _data.chapter_code = _chapter.ToString();
        _data.stage_num = _stage.ToString();
        Send<RData_Result>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // RData_Result carries no balance, so the charge is recomputed locally from GameCost,
            // using the same chapter and stage that were sent.
            LocalPlayer.ins.wallet.MinusGold(GameCost.GetStageOpenCost(_chapter, _stage).cost);
            LocalPlayer.ins.inven_chapter.UnLock(_chapter, _stage);
        });
    }

    // cmd010 : buy_type 은 캐릭터 차트의 shop_type (1 보석, 2 골드, 3 MPay). 값은 차트의 price.
    public void BuyCharacter_Send(int _characterId, Action<PResult> _onFinish)
    {
        // Indexing dicData throws KeyNotFoundException for an unknown id before any request is
        // sent. The chart entry is captured for the callback.
        var _chart = Chart_Character.dicData[_characterId];
        var _data = new SData_BuyCharacter();
        _data.SetInfo(_characterId.ToString(), _chart.shop_type.ToString());
        Send<RData_BuyCharacter>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // Any other shop_type takes nothing from the local wallet but still adds the character
            // on success.
            switch (_chart.shop_type)
            {
                case 1: LocalPlayer.ins.wallet.MinusJem(_chart.GetCost()); break;
                case 2: LocalPlayer.ins.wallet.MinusGold(_chart.GetCost()); break;
            }
            LocalPlayer.ins.inven_char.Add(_characterId);
        });
    }

    // cmd016
    public void BuyJem_Check_Send(string _price, Action<PResult> _onFinish)
    {
        var _data = new SData_BuyJemCheck();
        _data.user_code = last_rdata_login.user_code;
        _data.price = _price;
        Send<RData_BuyJemCheck>(eServerTarget.DOMIDOMI, _data, _onFinish, null);
    }

    // cmd009 : 보석은 BuyManager 가 더한다.
    public void BuyJem_Send(SData_BuyJem _data, Action<PResult> _onFinish)
    {
        // Overwrites the identity fields; purchase_code, bill_number and price come from the
        // caller.
        _data.user_code = last_rdata_login.user_code;
        _data.login_key = last_rdata_login.login_key;
        Send<RData_BuyJem>(eServerTarget.DOMIDOMI, _data, _onFinish, null);
    }

    // cmd014
    public void BuyJemByAds_Check_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_BuyJemByAds_Check();
        _data.user_code = last_rdata_login.user_code;
        Send<RData_BuyJemByAds_Check>(eServerTarget.DOMIDOMI, _data, _onFinish, null);
    }

    // cmd015 : 보상(reward) 보석을 더한다.
    public void BuyJemByAds_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_BuyJemByAds();
        _data.user_code = last_rdata_login.user_code;
        Send<RData_BuyJemByAds>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // GetRewardInt throws on an empty reward. That ends the coroutine before _onFinish is
            // called.
            LocalPlayer.ins.wallet.PlusJem(_r.GetRewardInt());
        });
    }

    // cmd012 : 보석과 뽑은 것은 화면(UiGacha)이 반영한다.
    public void Gacha_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_Gacha();
        _data.SetInfo();
        // Parse fills resultInt, valueInt and itemCodeInt on the object returned in extraData.
        Send<RData_Gacha>(eServerTarget.DOMIDOMI, _data, _onFinish, _r => _r.Parse());
    }

    //-----------------------------------------------------
    //        게임 결과, 랭킹, 보상
    //-----------------------------------------------------
    // cmd201 : 골드와 점수는 GameManager 가 반영한다.
    public void GameResult_Send(SData_GameResult _data, Action<PResult> _onFinish)
    {
        // SetInfo overwrites only user_code, nick_name and login_key on the caller's object.
        _data.SetInfo();
        Send<RData_GameResult>(eServerTarget.DOMIDOMI, _data, _onFinish, null);
    }

    // cmd202
    public void RankList_Send(string _mode, Action<PResult> _onFinish)
    {
        var _data = new SData_RankList();
        _data.SetInfo(_mode);
        Send<RData_RankList>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // A missing list is replaced by an empty one, so readers of last_rdata_rankList can
            // loop without a null check. On failure the previous answer stays cached.
            if (_r.rank_list == null) _r.rank_list = new List<RData_RankList_Rank>();
            last_rdata_rankList = _r;
        });
    }

    // cmd203 : 실패하면 보상 없음으로 남는다.
    public void Rank_Reward_Check_Send(string _mode, Action<PResult> _onFinish)
    {
        // Reset before sending. While the request is in flight or after it fails, HasReward gives
        // false, GetRankByMode and GetScore_ByMode give "-", and GetGoldByMode gives "0".
        last_rdata_rank_reward_check = new RData_Rank_Reward_Check();
        last_rdata_rank_reward_check.reward_list = new List<RData_Rank_Reward_Check_RewardData>();

        var _data = new SData_Rank_Reward_Check();
        _data.SetInfo(_mode);
        Send<RData_Rank_Reward_Check>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            // The list must be non-null before Parse, which loops over it.
            if (_r.reward_list == null) _r.reward_list = new List<RData_Rank_Reward_Check_RewardData>();
            _r.Parse();
            last_rdata_rank_reward_check = _r;
        });
    }

    // cmd204 : 보상은 화면(UiRankReward)이 반영한다.
    public void Rank_Reward_Gain_Send(string _mode, Action<PResult> _onFinish)
    {
        var _data = new SData_Rank_Reward_Gain();
        _data.SetInfo(_mode);
        Send<RData_Rank_Reward_Gain>(eServerTarget.DOMIDOMI, _data, _onFinish, _r => _r.Parse());
    }

    // cmd205
    public void DailyReward_Check_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_DailyReward_Check();
        _data.SetInfo();
        Send<RData_Daily_Reward_Check>(eServerTarget.DOMIDOMI, _data, _onFinish, _r =>
        {
            _r.Parse();
            // Cached only after Parse, so week and day are ready. On failure the previous answer,
            // or null, remains.
            last_rdata_daily_reward_check = _r;
        });
    }

    // cmd206 : 보상은 화면(UiDailyReward)이 반영한다.
    public void DailyReward_Gain_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_Daily_Reward_Gain();
        _data.SetInfo();
        Send<RData_DailyReward_Gain>(eServerTarget.DOMIDOMI, _data, _onFinish, _r => _r.Parse());
    }

    //-----------------------------------------------------
    //        MPay (지갑 서버)
    //-----------------------------------------------------
    // get-mpay-mno
    public void MpayLogin_Send(Action<PResult> _onFinish)
    {
        var _data = new SData_Mpay_Login();
        // The stored kind is remapped by SetSnsKind; the key is sent as stored.
        _data.SetSnsKind(BackupLoginInfo.snsKind);
        _data.sns_key = BackupLoginInfo.snsKey;
        Send<RData_Mpay_Login>(eServerTarget.MPAY, _data, _onFinish, _r =>
        {
            MPay.ins.SetLoginInfo(_r);
        });
    }

    // mpay-balance
    public void Mpay_Refresh_Balance_Send(string _mno, Action<PResult> _onFinish)
    {
        var _data = new SData_Mpay_Refresh_Balance();
        _data.mno = _mno;
        Send<RData_Mpay_Refresh_Balance>(eServerTarget.MPAY, _data, _onFinish, _r =>
        {
            MPay.ins.SetBalance(_r);
        });
    }

    //-----------------------------------------------------
    //        보내기
    //-----------------------------------------------------
    /// <summary>
    /// 답의 공통 부분
    /// </summary>
    [Serializable]
    class RData_Answer
    {
        public string result = "0";
        public string message = "";
    }

    /// <summary>
    /// Returns at once. The outcome arrives later through _onFinish, on the main thread, in a later
    /// frame.
    /// </summary>
    void Send<T>(eServerTarget _target, object _sdata, Action<PResult> _onFinish, Action<T> _onSuccess) where T : class
    {
        StartCoroutine(Co_Send(_target, _sdata, _onFinish, _onSuccess));
    }

    IEnumerator Co_Send<T>(eServerTarget _target, object _sdata, Action<PResult> _onFinish, Action<T> _onSuccess) where T : class
    {
        // Only MPAY goes to the wallet URL; every other target uses SERVER_URL.
        string url = (_target == eServerTarget.MPAY) ? AppSetting.MPAY_SERVER_URL : AppSetting.SERVER_URL;
        // JsonUtility writes public fields only, so property helpers such as stage_num_int are
        // left out of the body.
        byte[] body = System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(_sdata));

        var www = new UnityEngine.Networking.UnityWebRequest(url, UnityEngine.Networking.UnityWebRequest.kHttpVerbPOST);
        www.uploadHandler = new UnityEngine.Networking.UploadHandlerRaw(body);
        www.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");

        // Suspends the coroutine until the request completes or fails.
        yield return www.SendWebRequest();

        PResult result = new PResult();
        // HTTP error statuses count as a connection failure even when the body holds a server
        // answer.
        if (www.isNetworkError || www.isHttpError)
        {
            result.SetFail(ResultType.InternetNotReady, Msg.Server_CheckConnection);
        }
        else
        {
            string text = www.downloadHandler.text;
            RData_Answer answer = null;
            try
            {
                // Invalid JSON makes FromJson throw. The exception is swallowed and treated as a
                // null answer.
                answer = JsonUtility.FromJson<RData_Answer>(text);
            }
            catch (Exception) { }

            if (answer == null)
            {
                result.SetFail(ResultType.Server, Msg.Err_Unknown);
            }
            else if (answer.result == RESULT_SUCCESS)
            {
                // The same text is deserialized a second time, into T, only once success is known.
                T rdata = JsonUtility.FromJson<T>(text);
                // Runs before SetSuccess and Toss, so caches and LocalPlayer are already updated
                // when _onFinish sees the result. An exception thrown here ends the coroutine and
                // leaves _onFinish uncalled.
                if (_onSuccess != null) _onSuccess(rdata);
                result.SetSuccess(rdata);
            }
            else
            {
                int code;
                // A non-numeric result leaves code at 0. Result "0" also gives 0, while "-2" gives
                // -2.
                int.TryParse(answer.result, out code);
                // An empty or null message falls back to Msg.Err_Unknown.
                result.SetFail(ResultType.Server, code, string.IsNullOrEmpty(answer.message) ? Msg.Err_Unknown : answer.message);
            }
        }
        // Released after the text has been read and before the callback, so _onFinish never
        // touches the request.
        www.Dispose();

        PResult.Toss(_onFinish, result);
    }
}
