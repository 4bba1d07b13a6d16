// Stand-in for the game's server: one player account as the server keeps it.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class StandInPlayer
    {
        public string UserCode { get; set; } = "";
        public string SnsKind { get; set; } = "";
        public string SnsKey { get; set; } = "";
        public string LoginKey { get; set; } = "";
        public string NickName { get; set; } = "";
        public string TokenId { get; set; } = "";
        public int Gold { get; set; }
        public int Gem { get; set; }
        public bool Push { get; set; } = true;
        /// <summary>The character the player last played or ranked with.</summary>
        public int CharCode { get; set; } = 1;
        public List<int> Characters { get; set; } = new List<int>();
        public List<int> Items { get; set; } = new List<int>();
        /// <summary>The opened stages, with the last and the best score.</summary>
        public List<StandInStage> Stages { get; set; } = new List<StandInStage>();

        /// <summary>Daily rewards taken so far, and the day (yyyy-MM-dd) of the last one.</summary>
        public int DailyTaken { get; set; }
        public string DailyLastDate { get; set; } = "";
        public string RankRewardLastDate { get; set; } = "";
        public string AdsDate { get; set; } = "";
        public int AdsCount { get; set; }

        public StandInStage GetStage(int _chapter, int _stage)
        {
            return Stages.FirstOrDefault(s => s.Chapter == _chapter && s.Stage == _stage);
        }

        public bool HasStage(int _chapter, int _stage)
        {
            return GetStage(_chapter, _stage) != null;
        }

        /// <summary>Rank score of the stage mode: the sum of the stages' high scores.</summary>
        public int RankScore
        {
            get { return Stages.Sum(s => s.HighScore); }
        }

        public StandInPlayer Copy()
        {
            var c = (StandInPlayer)MemberwiseClone();
            c.Characters = new List<int>(Characters);
            c.Items = new List<int>(Items);
            c.Stages = Stages.Select(s => new StandInStage { Chapter = s.Chapter, Stage = s.Stage, Score = s.Score, HighScore = s.HighScore }).ToList();
            return c;
        }
    }

    public class StandInStage
    {
        public int Chapter { get; set; } = 1;
        public int Stage { get; set; } = 1;
        public int Score { get; set; }
        public int HighScore { get; set; }
    }
}
