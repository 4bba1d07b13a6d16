// Stand-in for the game's server: the command handlers. Each answers from the server's state,
// in the shape of the game's RData_ class for that command (every value a string).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class StandInServer
    {
        const string BUY_TYPE_JEM = "1";
        const string BUY_TYPE_GOLD = "2";
        const string BUY_TYPE_MPAY = "3";
        const int BASE_CHARACTER = 1;
        const int START_GOLD = 1000, START_GEM = 50;
        const int CHEAT_GOLD = 10000, CHEAT_GEM = 1000;
        const int ADS_PER_DAY = 5;
        // a clear of a chapter's last stage opens the next chapter's first
        const int STAGES_PER_CHAPTER = 10, CHAPTER_COUNT = 10;

        // eItemCategory
        const int CAT_GEM = 1, CAT_GOLD = 2, CAT_CHARACTER = 4, CAT_BGM = 5, CAT_GAMESKIN = 6;

        Dictionary<string, object> Dispatch(Req r)
        {
            switch (r.cmd)
            {
                case "cmd001": return Login(r);
                case "cmd002": return SetNickName(r);
                case "cmd003": return RefreshGoogleIdToken(r);
                case "cmd004": return GetChapterInfo(r);
                case "cmd005": return CharacterList(r);
                case "cmd006": return ItemList(r);
                case "cmd007": return ShopList(r);
                case "cmd009": return BuyJem(r);
                case "cmd010": return BuyCharacter(r);
                case "cmd012": return Gacha(r);
                case "cmd013": return BuyChapter(r);
                case "cmd014": return BuyJemByAdsCheck(r);
                case "cmd015": return BuyJemByAds(r);
                case "cmd016": return BuyJemCheck(r);
                case "cmd201": return GameResult(r);
                case "cmd202": return RankList(r);
                case "cmd203": return RankRewardCheck(r);
                case "cmd204": return RankRewardGain(r);
                case "cmd205": return DailyRewardCheck(r);
                case "cmd206": return DailyRewardGain(r);
                case "cmd207": return GamePreferences(r);
                case "cmd210": return Cheat(r);
                case "get-mpay-mno": return MpayLogin(r);
                case "mpay-balance": return MpayBalance(r);
                default: return Answer(r.cmd, RESULT_UNKNOWN_CMD, "Unknown command: " + r.cmd);
            }
        }

        // ---------------- answers ----------------
        static Dictionary<string, object> Answer(string cmd, string result, string message)
        {
            return new Dictionary<string, object> { { "cmd", cmd ?? "" }, { "result", result }, { "message", message } };
        }

        static Dictionary<string, object> Ok(string cmd)
        {
            return Answer(cmd, RESULT_OK, "success");
        }

        static Dictionary<string, object> Fail(string cmd, string message)
        {
            return Answer(cmd, RESULT_FAIL, message);
        }

        static string S(int v) { return v.ToString(System.Globalization.CultureInfo.InvariantCulture); }

        static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

        /// <summary>Gold to open a stage, from the setting chart as the game's GameCost reads it.</summary>
        int StageOpenCost(int c, int s)
        {
            return c * mCharts.Setting("stage_open_cost_chapter") + s * mCharts.Setting("stage_open_cost_stage");
        }

        /// <summary>The asking player, or null with the failure answer set.</summary>
        StandInPlayer User(Req r, out Dictionary<string, object> fail)
        {
            fail = null;
            var p = FindUser(r["user_code"]);
            if (p == null)
            {
                fail = Answer(r.cmd, RESULT_NO_USER, "Unknown user. Please log in again.");
                return null;
            }
            var key = r["login_key"];
            if (key != "" && key != p.LoginKey)
            {
                fail = Answer(r.cmd, RESULT_NO_USER, "Your login has expired. Please log in again.");
                return null;
            }
            return p;
        }

        static Dictionary<string, object> WithMoney(Dictionary<string, object> a, StandInPlayer p)
        {
            a["gold"] = S(p.Gold);
            a["gem"] = S(p.Gem);
            return a;
        }

        // ---------------- cmd001 login ----------------
        Dictionary<string, object> Login(Req r)
        {
            var snsKind = r["sns_kind"];
            var snsKey = r["sns_key"];
            if (snsKey == "") return Fail(r.cmd, "No sign-in key.");

            StandInPlayer p = null;
            var userCode = r["user_code"];
            if (userCode != "" && userCode != "-1")
            {
                p = FindUser(userCode);
                if (p != null && (p.SnsKey != snsKey || p.SnsKind != snsKind)) p = null;
            }
            if (p == null) p = mState.Players.FirstOrDefault(x => x.SnsKey == snsKey && x.SnsKind == snsKind);
            if (p == null)
            {
                p = new StandInPlayer
                {
                    UserCode = S(mState.NextUserCode++),
                    SnsKind = snsKind,
                    SnsKey = snsKey,
                    Gold = START_GOLD,
                    Gem = START_GEM,
                    CharCode = BASE_CHARACTER,
                };
                p.Characters.Add(BASE_CHARACTER);
                p.Stages.Add(new StandInStage { Chapter = 1, Stage = 1 });
                mState.Players.Add(p);
            }
            p.LoginKey = Guid.NewGuid().ToString("N");
            Save();

            var a = Ok(r.cmd);
            a["user_code"] = p.UserCode;
            a["nick_name"] = p.NickName;
            a["gold"] = S(p.Gold);
            a["gem"] = S(p.Gem);
            a["push"] = p.Push ? "1" : "0";
            a["character"] = S(p.CharCode);
            a["login_key"] = p.LoginKey;
            a["time"] = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
            a["shop_flag"] = "1";
            a["is_update"] = IsOlder(r["app_version"], LatestVersionCode) ? "1" : "0";
            a["is_manage"] = Closed ? "1" : "0";
            return a;
        }

        /// <summary>True when version a is older than b ("1.0.10" &lt; "1.0.11"); a null/empty b is never newer.</summary>
        static bool IsOlder(string a, string b)
        {
            if (string.IsNullOrEmpty(b)) return false;
            var pa = (a ?? "").Split('.');
            var pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                int x = 0, y = 0;
                if (i < pa.Length) int.TryParse(pa[i], out x);
                if (i < pb.Length) int.TryParse(pb[i], out y);
                if (x != y) return x < y;
            }
            return false;
        }

        // ---------------- cmd002 set nickname ----------------
        Dictionary<string, object> SetNickName(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            var name = r["nick_name"];
            if (name == "") return Fail(r.cmd, "Please enter a nickname.");
            if (mState.Players.Any(x => x != p && x.NickName == name)) return Fail(r.cmd, "This nickname is already in use.");
            p.NickName = name;
            Save();
            return Ok(r.cmd);
        }

        // ---------------- cmd003 token refresh ----------------
        Dictionary<string, object> RefreshGoogleIdToken(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            p.TokenId = r["token_id"];
            Save();
            var a = Ok(r.cmd);
            a["user_code"] = p.UserCode;
            return a;
        }

        // ---------------- cmd004 chapter info ----------------
        Dictionary<string, object> GetChapterInfo(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            var list = p.Stages.OrderBy(s => s.Chapter).ThenBy(s => s.Stage).Select(s => new Dictionary<string, string>
            {
                { "chapter_code", S(s.Chapter) },
                { "name", "Chapter " + s.Chapter },
                { "name_en", "Chapter " + s.Chapter },
                { "value", S(StageOpenCost(s.Chapter, s.Stage)) },
                { "stage", S(s.Stage) },
                { "high_score", S(s.HighScore) },
                { "score", S(s.Score) },
            }).ToList();
            var a = Ok(r.cmd);
            a["list_user_chapter"] = list;
            return a;
        }

        // ---------------- cmd005 character list ----------------
        Dictionary<string, object> CharacterList(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            var a = Ok(r.cmd);
            a["list"] = p.Characters.OrderBy(c => c).Select(c => new Dictionary<string, string> { { "char_code", S(c) } }).ToList();
            return a;
        }

        // ---------------- cmd006 item list ----------------
        Dictionary<string, object> ItemList(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            var a = Ok(r.cmd);
            a["list"] = p.Items.OrderBy(c => c).Select(c => new Dictionary<string, string> { { "item_code", S(c) } }).ToList();
            return a;
        }

        // ---------------- cmd007 shop list ----------------
        Dictionary<string, object> ShopList(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            return Ok(r.cmd);
        }

        // ---------------- cmd016 / cmd009 gem packs ----------------
        Dictionary<string, object> BuyJemCheck(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            return Ok(r.cmd);
        }

        /// <summary>Gems are credited only for a purchase receipt (bill_number), by the pack's value in chart_shop_jem.</summary>
        Dictionary<string, object> BuyJem(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            if (r["bill_number"] == "") return Fail(r.cmd, "No purchase receipt.");
            var pack = mCharts.Read("chart_shop_jem").FirstOrDefault(x => x.Str("market_id") == r["purchase_code"]);
            if (pack == null) return Fail(r.cmd, "Unknown gem pack.");
            p.Gem += pack.Int("value");
            Save();
            return WithMoney(Ok(r.cmd), p);
        }

        // ---------------- cmd014 / cmd015 gems by ads ----------------
        bool AdsLeft(StandInPlayer p)
        {
            if (p.AdsDate != Today)
            {
                p.AdsDate = Today;
                p.AdsCount = 0;
            }
            return p.AdsCount < ADS_PER_DAY;
        }

        Dictionary<string, object> BuyJemByAdsCheck(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            if (!AdsLeft(p)) return Fail(r.cmd, "No more ad rewards today.");
            return Ok(r.cmd);
        }

        Dictionary<string, object> BuyJemByAds(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            if (!AdsLeft(p)) return Fail(r.cmd, "No more ad rewards today.");
            int reward = mCharts.Read("chart_shop_jem").First(x => x.Int("is_ads") == 1).Int("value");
            p.AdsCount++;
            p.Gem += reward;
            Save();
            var a = WithMoney(Ok(r.cmd), p);
            a["reward"] = S(reward);
            return a;
        }

        // ---------------- cmd010 buy character ----------------
        Dictionary<string, object> BuyCharacter(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            int code = r.Int("char_code", -1);
            if (p.Characters.Contains(code)) return Fail(r.cmd, "You already have this character.");
            var row = mCharts.Read("character").FirstOrDefault(x => x.Int("id") == code);
            if (row == null) return Fail(r.cmd, "Unknown character.");
            int price = row.Int("price");
            switch (r["buy_type"])
            {
                case BUY_TYPE_JEM:
                    if (p.Gem < price) return Fail(r.cmd, "Not enough gems.");
                    p.Gem -= price;
                    break;
                case BUY_TYPE_GOLD:
                    if (p.Gold < price) return Fail(r.cmd, "Not enough gold.");
                    p.Gold -= price;
                    break;
                case BUY_TYPE_MPAY:
                    return Fail(r.cmd, "No MPay wallet account.");
                default:
                    return Fail(r.cmd, "Unknown buy type.");
            }
            p.Characters.Add(code);
            Save();
            return WithMoney(Ok(r.cmd), p);
        }

        // ---------------- cmd013 buy chapter (a stage) ----------------
        Dictionary<string, object> BuyChapter(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            int c = r.Int("chapter_code", 1), s = r.Int("stage_num", 1);
            if (p.HasStage(c, s)) return Fail(r.cmd, "This stage is already open.");
            int cost = StageOpenCost(c, s);
            if (p.Gold < cost) return Fail(r.cmd, "Not enough gold.");
            p.Gold -= cost;
            p.Stages.Add(new StandInStage { Chapter = c, Stage = s });
            Save();
            return WithMoney(Ok(r.cmd), p);
        }

        // ---------------- cmd012 gacha ----------------
        Dictionary<string, object> Gacha(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            var rows = mCharts.Read("gacha").Where(x => x.Int("rate") > 0).ToList();
            if (rows.Count == 0) return Fail(r.cmd, "The gacha is not available.");
            int cost = mCharts.Setting("gacha_cost_gem");
            if (p.Gem < cost) return Fail(r.cmd, "Not enough gems.");

            int total = rows.Sum(x => x.Int("rate"));
            int roll = Random.Next(total);
            ChartRow got = rows[rows.Count - 1];
            foreach (var x in rows)
            {
                if (roll < x.Int("rate")) { got = x; break; }
                roll -= x.Int("rate");
            }

            p.Gem -= cost;
            int cat = got.Int("item_category"), value = got.Int("item_value");
            switch (cat)
            {
                case CAT_GEM: p.Gem += value; break;
                case CAT_GOLD: p.Gold += value; break;
                case CAT_CHARACTER: if (!p.Characters.Contains(value)) p.Characters.Add(value); break;
                case CAT_BGM:
                case CAT_GAMESKIN: if (!p.Items.Contains(value)) p.Items.Add(value); break;
            }
            Save();
            var a = WithMoney(Ok(r.cmd), p);
            a["item_code"] = S(got.Int("id"));
            a["type"] = S(cat);
            a["name"] = S(got.Int("name_id"));
            a["value"] = S(value);
            return a;
        }

        // ---------------- cmd201 game result ----------------
        Dictionary<string, object> GameResult(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            int c = r.Int("chapter", 1), s = r.Int("stage", 1), score = r.Int("score");
            var st = p.GetStage(c, s);
            if (st == null)
            {
                st = new StandInStage { Chapter = c, Stage = s };
                p.Stages.Add(st);
            }
            st.Score = score;
            if (score > st.HighScore) st.HighScore = score;
            p.Gold += r.Int("gold");
            p.Gem += r.Int("gem");
            int ch = r.Int("char_code");
            if (ch > 0) p.CharCode = ch;
            if (r["nick_name"] != "" && p.NickName == "") p.NickName = r["nick_name"];

            // A clear (a score above 0) opens the next stage, after the chapter's last the next chapter's first.
            if (score > 0)
            {
                int nc = c, ns = s + 1;
                if (ns > STAGES_PER_CHAPTER) { nc = c + 1; ns = 1; }
                if (nc <= CHAPTER_COUNT && !p.HasStage(nc, ns)) p.Stages.Add(new StandInStage { Chapter = nc, Stage = ns });
            }
            Save();
            return WithMoney(Ok(r.cmd), p);
        }

        // ---------------- cmd202 rank list ----------------
        /// <summary>Players ranked by score, best first (ties: the older account first); the asker is always in it.</summary>
        List<StandInPlayer> Ranking(StandInPlayer asker)
        {
            return mState.Players.Where(x => x == asker || x.RankScore > 0)
                .OrderByDescending(x => x.RankScore)
                .ThenBy(x => x.UserCode.Length).ThenBy(x => x.UserCode, StringComparer.Ordinal)
                .ToList();
        }

        static Dictionary<string, string> RankEntry(StandInPlayer x, int rank)
        {
            return new Dictionary<string, string>
            {
                { "rank", S(rank) },
                { "user_code", x.UserCode },
                { "nick_name", x.NickName },
                { "score", S(x.RankScore) },
                { "char_code", S(x.CharCode) },
            };
        }

        /// <summary>The top five, then the asking player last (the screen shows the last entry as "my rank").</summary>
        Dictionary<string, object> RankList(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            int ch = r.Int("char_code");
            if (ch > 0 && ch != p.CharCode)
            {
                p.CharCode = ch;
                Save();
            }
            var ranking = Ranking(p);
            var list = new List<Dictionary<string, string>>();
            for (int i = 0; i < ranking.Count && i < 5; i++) list.Add(RankEntry(ranking[i], i + 1));
            list.Add(RankEntry(p, ranking.IndexOf(p) + 1));
            var a = Ok(r.cmd);
            a["size"] = S(list.Count);
            a["rank_list"] = list;
            return a;
        }

        // ---------------- cmd203 / cmd204 rank reward ----------------
        int RankReward(StandInPlayer p, out int rank)
        {
            rank = Ranking(p).IndexOf(p) + 1;
            if (p.RankScore <= 0 || p.RankRewardLastDate == Today) return 0;
            return rank == 1 ? 500 : rank == 2 ? 300 : rank == 3 ? 200 : rank <= 10 ? 100 : 0;
        }

        Dictionary<string, object> RankRewardCheck(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            int rank;
            int reward = RankReward(p, out rank);
            var a = Ok(r.cmd);
            a["reward_list"] = new List<Dictionary<string, string>>
            {
                new Dictionary<string, string>
                {
                    { "type", r["type"] == "" ? "1" : r["type"] },
                    { "rank", p.RankScore > 0 ? S(rank) : "-" },
                    { "user_code", p.UserCode },
                    { "score", S(p.RankScore) },
                    { "reward", S(reward) },
                }
            };
            return a;
        }

        Dictionary<string, object> RankRewardGain(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            if (p.RankRewardLastDate == Today) return Fail(r.cmd, "You have already received today's rank reward.");
            int rank;
            int reward = RankReward(p, out rank);
            if (reward <= 0) return Fail(r.cmd, "There is no rank reward for you.");
            p.Gold += reward;
            p.RankRewardLastDate = Today;
            Save();
            var a = WithMoney(Ok(r.cmd), p);
            a["reward_gold"] = S(reward);
            a["reward_gem"] = "0";
            return a;
        }

        // ---------------- cmd205 / cmd206 daily reward ----------------
        /// <summary>Days in the reward chart's cycle (weeks × 7 up to its last day); 7 without a chart.</summary>
        int DailyCycle(List<ChartRow> rows)
        {
            int n = rows.Count == 0 ? 0 : rows.Max(x => (Math.Max(1, x.Int("week")) - 1) * 7 + x.Int("day"));
            return n > 0 ? n : 7;
        }

        static ChartRow DailyRow(List<ChartRow> rows, int count)
        {
            int week = (count - 1) / 7 + 1, day = count - (week - 1) * 7;
            return rows.FirstOrDefault(x => x.Int("week") == week && x.Int("day") == day)
                ?? rows.FirstOrDefault(x => x.Int("id") == count);
        }

        Dictionary<string, object> DailyRewardCheck(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            var rows = mCharts.Read("chart_daily_reward");
            int cycle = DailyCycle(rows);
            bool taken = p.DailyLastDate == Today;
            int count = taken ? (p.DailyTaken - 1) % cycle + 1 : p.DailyTaken % cycle + 1;
            var row = DailyRow(rows, count);
            var a = taken ? Fail(r.cmd, "You have already received today's reward.") : Ok(r.cmd);
            a["count"] = S(count);
            a["reward_gold"] = S(row != null ? row.Int("reward_gold") : 0);
            a["reward_gem"] = S(row != null ? row.Int("reward_gem") : 0);
            return a;
        }

        Dictionary<string, object> DailyRewardGain(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            if (p.DailyLastDate == Today) return Fail(r.cmd, "You have already received today's reward.");
            var rows = mCharts.Read("chart_daily_reward");
            int count = p.DailyTaken % DailyCycle(rows) + 1;
            var row = DailyRow(rows, count);
            int gold = row != null ? row.Int("reward_gold") : 0, gem = row != null ? row.Int("reward_gem") : 0;
            p.Gold += gold;
            p.Gem += gem;
            p.DailyTaken++;
            p.DailyLastDate = Today;
            Save();
            var a = WithMoney(Ok(r.cmd), p);
            a["count"] = S(count);
            a["reward_gold"] = S(gold);
            a["reward_gem"] = S(gem);
            return a;
        }

        // ---------------- cmd207 preferences ----------------
        Dictionary<string, object> GamePreferences(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            p.Push = r["push"] == "1";
            Save();
            var a = Ok(r.cmd);
            a["push"] = p.Push ? "1" : "0";
            return a;
        }

        // ---------------- cmd210 cheat ----------------
        Dictionary<string, object> Cheat(Req r)
        {
            Dictionary<string, object> fail;
            var p = User(r, out fail);
            if (p == null) return fail;
            p.Gold += CHEAT_GOLD;
            p.Gem += CHEAT_GEM;
            Save();
            return WithMoney(Ok(r.cmd), p);
        }

        // ---------------- wallet (MPay): no account, no balance ----------------
        Dictionary<string, object> MpayLogin(Req r)
        {
            var a = Fail(r.cmd, "No MPay wallet account.");
            a["pay_Account"] = "";
            a["Mno"] = "";
            a["balance"] = "0";
            a["market_price"] = "0";
            return a;
        }

        Dictionary<string, object> MpayBalance(Req r)
        {
            var a = Fail(r.cmd, "No MPay wallet account.");
            a["balance"] = "0";
            a["market_price"] = "0";
            a["before_market_price"] = "0";
            return a;
        }
    }
}
