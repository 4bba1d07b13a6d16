using System;
using System.Collections; using System.Collections.Generic;
using UnityEngine;


public class PResult
{
    public bool isSuccess;
    public ResultType result;
    public int code;
    public string message;
    public System.Object extraData;

    public void SetSuccess() {
        this.isSuccess = true;
        this.result = ResultType.Success;
        this.message = "success";
    }
    public void SetSuccess(System.Object extraData) {
        SetSuccess();
        this.extraData = extraData;
    }
    public void SetSuccess(int _code, System.Object _extraData) {
        SetSuccess();
        code = _code;
        extraData = _extraData;
    }
    public void SetSuccess(string message) {
        SetSuccess();
        this.message = message;
    }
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

    internal static void Toss(Action<PResult> _on, PResult _r) {
        if (_on != null) {
            _on(_r);
        }
    }

    internal void SetFail(ResultType serverError, int v, object nET_ERR_LOGIN_FAIL) {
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

    public int result_int   { get; private set; }
    public int gold_int     { get; private set; }
    public int gem_int      { get; private set; }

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

    public void Parse() {
        result_int      = int.Parse(result);
        count_int       = int.Parse(count);
        reward_gold_int = int.Parse(reward_gold);
        reward_gem_int  = int.Parse(reward_gem);

        Cal_Week_Day();
    }

    private void Cal_Week_Day() {
        int _week       = (count_int - 1) / 7;
        int _day        = count_int - _week * 7;
        week            = _week + 1;
        day       = _day;
    }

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
    public int result_int;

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

        for(int i = 0; i < reward_list.Count; ++i) {
            reward_list[i].Parse();
        }
    }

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
    

    public void Parse() {
        if (!string.IsNullOrEmpty(result))          result_int      = int.Parse(result);
        if (!string.IsNullOrEmpty(reward_gold))     reward_gold_int = int.Parse(reward_gold);
        if (!string.IsNullOrEmpty(reward_gem))      reward_gem_int  = int.Parse(reward_gem);
    }

    internal eItemCategory GetRewardCategory() {
        if      (reward_gold_int    > 0 ) return eItemCategory.Gold;
        else if (reward_gem_int     > 0 ) return eItemCategory.Gem;
        else                                return eItemCategory.Null;
    }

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

    public void SetInfo(string _user_code, string _sns_kind, string _sns_key){
        this.user_code      = _user_code;
        this.sns_kind       = _sns_kind;
        this.sns_key        = _sns_key;
        this.app_version    = "1.0.10";
    }
}

[SerializeField]
public class SData_Mpay_Login
{
    public string cmd               = "get-mpay-mno";
    public string sns_kind          = "G";
    public string sns_key           = "000000000000000000000";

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
