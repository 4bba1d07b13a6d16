/*
 * Drives the Main scene's menus and checks both the screens and the server's record of the player
 * named Tester. The menus covered are stage select, character choice, difficulty, the daily and
 * rank rewards, the shop, the gacha, the options and the back key. Server changes that record
 * directly. Tests that need the client to load a changed record then call Relogin, which restarts
 * on the same device and returns to Main. Several tests set the device's tutorial step to 4 to
 * reach stages that are otherwise locked behind it.
 */
using System;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Purchasing;
using Xunit;

public class MainTests : PlayerTest
{
    /// <summary>
    /// Looked up on each use, so a read shows the server's latest state.
    /// </summary>
    GameServer.StandInPlayer Me { get { return start.server.FindPlayerByNickname("Tester"); } }
    void Server(Action<GameServer.StandInPlayer> change) { start.server.UpdatePlayer(Me.UserCode, change); }

    /// <summary>A second start on the same device, on to Main.</summary>
    void Relogin()
    {
        Restart();
        Run("click UiTapToStart.BtnClose", "wait 5");
        Assert.Equal("Main", EngineHost.ActiveSceneName);
    }

    /// <summary>
    /// A Random whose Next(max) always returns max - 1, so server draws take the last row. For
    /// example, Next(4) gives 3.
    /// </summary>
    class LastRow : System.Random { public override int Next(int max) { return max - 1; } }

    [Fact]
    public void Stage_select_shows_my_score_checks_the_tutorial_and_buys_a_locked_stage_with_gold()
    {
        ToMain();
        // The high score is set on the server first, and relogin loads it so the stage info can
        // show 700.
        Server(p => p.GetStage(1, 1).HighScore = 700);
        Relogin();
        Run("key escape", "click UiGameStageItem#0.OnClick");
        Assert.Contains("lbScore: My score 700", Run("show UiStageInfo"));

        // Stage 1-2 is refused until stage 1-1 is cleared.
        Assert.Contains("Please clear stage 1-1 first", Run("click UiGameStageItem#1.OnClick", "show UiAsk"));
        // Item #10 cannot be bought before the tutorial step allows it. The question shows the
        // game's Korean lock message.
        Assert.Contains("튜토리얼 완료 후 구매가능합니다", Run("click UiAsk.BtnYes", "click UiGameStageItem#10.OnClick", "show UiAsk"));

        // Step 4 lifts the tutorial lock on buying stages.
        LocalPlayer.ins.localDisk.SetTutorialStep(4);
        var ask = Run("click UiAsk.BtnYes", "click UiGameStageItem#10.OnClick", "show UiAsk");
        Assert.Contains("lbText: Stage 2-1", ask);
        // Stage 2-1 costs 210, so 1000 gold leaves 790 on the server and in the top bar.
        Assert.Contains("lbCost: 210 Gold", ask);
        Run("click UiAsk.BtnYes");
        Assert.True(Me.HasStage(2, 1));
        Assert.Equal(790, Me.Gold);
        Assert.Contains("lbGold: 790", Run("show UiTopMoney"));
        // Clicking the now-owned item shows its info instead of the buy question.
        Assert.Contains("lbStage: STAGE MODE 2-1", Run("click UiGameStageItem#10.OnClick", "show UiStageInfo"));
    }

    [Fact]
    public void Not_enough_gold_for_a_stage_says_so_and_buys_nothing()
    {
        ToMain();
        LocalPlayer.ins.localDisk.SetTutorialStep(4);
        // Item #99 is stage 10-10 at 1,100 gold, more than the player's 1000.
        Assert.Contains("lbCost: 1,100 Gold", Run("key escape", "click UiGameStageItem#99.OnClick", "show UiAsk"));
        // Yes is refused on the client: no cmd013 reaches the server, and neither the stage nor
        // the gold changes.
        Assert.Contains("lbText: Not enough gold.", Run("click UiAsk.BtnYes", "show UiAsk"));
        Assert.DoesNotContain("cmd013", start.server.ReceivedCommands);
        Assert.False(Me.HasStage(10, 10));
        Assert.Equal(1000, Me.Gold);
    }

    [Fact]
    public void The_chosen_character_is_kept_and_sent_with_the_rank()
    {
        ToMain();
        // Character 2 is granted on the server, and relogin lets the client's list include it.
        Server(p => p.Characters.Add(2));
        Relogin();
        // One step right from character 1 selects 2.
        Run("key escape", "click UiCharacterSelect.BtnChangeRight");
        Assert.Equal(2, LocalPlayer.ins.selectedCharacter);
        // Opening the rank sends the selected character, which the server stores as CharCode.
        Run("click UiBottomMene.Btn_Rank");
        Assert.Equal(2, Me.CharCode);
        // Past the last owned one the choice stays.
        Run("click UiBottomMene.Btn_Stage", "key escape", "click UiCharacterSelect.BtnChangeRight");
        Assert.Equal(2, LocalPlayer.ins.selectedCharacter);
        Run("click UiCharacterSelect.BtnChangeLeft");
        Assert.Equal(1, LocalPlayer.ins.selectedCharacter);
    }

    [Fact]
    public void Difficulty_items_set_the_players_difficulty()
    {
        ToMain();
        // Easy is selected at first, marked with a star.
        Assert.Contains("selectEffect: Easy *", Run("key escape", "show UiGameStagePack"));
        // Item #2 is Hard. Picking it moves the star and writes the difficulty to the device.
        var screen = Run("click UiDifficultyItem#2.OnClick", "show UiGameStagePack");
        Assert.Contains("selectEffect: Hard *", screen);
        Assert.DoesNotContain("selectEffect: Easy *", screen);
        Assert.Equal(Difficulty.Hard, LocalPlayer.ins.localDisk.difficulty);
    }

    [Fact]
    public void Daily_reward_opens_on_stage_select_and_its_take_pays_the_day()
    {
        ToMain();
        // The daily reward opens by itself on reaching Main, and day 1 pays 100.
        var daily = Run("show UiDailyReward");
        Assert.Contains("m_lbToday: DAY 1", daily);
        Assert.Contains("lbReward: 100 Gold", daily);

        Assert.Contains("lbText: Reward: 100 Gold.", Run("click UiDailyReward.Btn_Gain", "show UiGetItem"));
        // 100 on top of 1000, and the server's taken-day count becomes 1.
        Assert.Equal(1100, Me.Gold);
        Assert.Equal(1, Me.DailyTaken);
        Assert.Contains("lbGold: 1,100", Run("click UiGetItem.In_DissMiss", "show UiTopMoney"));
    }

    [Fact]
    public void A_daily_reward_taken_today_does_not_open_again()
    {
        ToMain();
        Run("click UiDailyReward.Btn_Gain", "click UiGetItem.In_DissMiss");
        Relogin();
        Assert.DoesNotContain("UiDailyReward", Run("show"));

        // Without the device's record the server's check still refuses it.
        PlayerPrefs.DeleteKey("37_daily" + Me.UserCode);
        // Both the saved key and the in-memory date are cleared, so the client has no local record
        // left.
        DailyReward.daily_lastGainRealDate = null;
        // Shop then Stage returns to stage select, where the daily check runs again.
        Assert.DoesNotContain("UiDailyReward", Run("click UiBottomMene.Btn_Shop", "click UiBottomMene.Btn_Stage", "wait 2", "show"));
        Assert.Equal(1, Me.DailyTaken);
        Assert.Equal(1100, Me.Gold);
    }

    [Fact]
    public void Ranking_lists_the_player_and_pays_the_rank_reward_once()
    {
        ToMain();
        // Rank shows the changed high score without a relogin.
        Server(p => p.GetStage(1, 1).HighScore = 1234);
        Run("key escape", "click UiBottomMene.Btn_Rank");
        Assert.Contains("lbScore: 1,234", Run("show UiRank"));
        Assert.Contains("m_lbReward: 500", Run("show UiRankReward"));

        Assert.Contains("lbText: Reward: 500 Gold.", Run("click UiRankReward.Btn_Gain", "show UiGetItem"));
        Assert.Equal(1500, Me.Gold);
        // The reward date is stored as yyyy-MM-dd in local time. A second visit to Rank does not
        // offer the reward again.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Me.RankRewardLastDate);
        Assert.DoesNotContain("UiRankReward", Run("click UiGetItem.In_DissMiss", "click UiBottomMene.Btn_Shop", "click UiBottomMene.Btn_Rank", "show"));
    }

    [Fact]
    public void Shop_gives_gems_for_an_ad_and_sells_a_character_for_gems_once()
    {
        ToMain();
        // Gem item #0 pays 5 gems for an ad, on top of the starting 50.
        Assert.Contains("You got 5 Gems", Run("key escape", "click UiBottomMene.Btn_Shop", "click UiShop_Jem_Item#0.BtnClick", "show UiGetItem"));
        Assert.Equal(55, Me.Gem);
        Assert.Contains("lbJem: 55", Run("click UiGetItem.In_DissMiss", "show UiTopMoney"));

        // 500 gems make the 100-gem character affordable and leave 400.
        Server(p => p.Gem = 500);
        Relogin();
        Run("click UiBottomMene.Btn_Shop", "click UiShop_Menu_Item@TabCharJem.BtnClick");
        Assert.Contains("lbCost: 100 Gems", Run("click UiShop_Char_Item@02.BtnClick", "show UiAsk"));
        Run("click UiAsk.BtnYes");
        Assert.Contains(2, Me.Characters);
        Assert.Equal(400, Me.Gem);
        // Both the server and the client's character inventory record the purchase.
        Assert.True(LocalPlayer.ins.inven_char.HasItem(2));

        // An owned character does nothing.
        Assert.DoesNotContain("UiAsk", Run("click UiShop_Char_Item@02.BtnClick", "click UiShop_Char_Item@01.BtnClick", "show"));
        // Clicking owned characters 2 and 1 opens no question and charges nothing.
        Assert.Equal(400, Me.Gem);

        // Held down, an owned character shows its model, the last one pressed alone.
        Run("click UiShop_Char_Item@01.Btn_Press", "click UiShop_Char_Item@01.Btn_Relese", "click UiShop_Char_Item@02.Btn_Press");
        // One child under the holder and one under its character holder: after release, character
        // 01's model did not stay beside 02's.
        var holder = UiCharacterInfoSimple.ins.m_gameCharacterHolder;
        Assert.Equal(1, holder.transform.childCount);
        Assert.Equal(1, holder.characterHolder.transform.childCount);
    }

    [Fact]
    public void A_gem_pack_the_store_does_not_pay_and_a_skipped_ad_give_nothing()
    {
        ToMain();
        Run("key escape", "click UiBottomMene.Btn_Shop");
        // Gem pack #1 goes through the store, which pays nothing here: cmd016 is sent, cmd009
        // never is, and a question window opens.
        Assert.Contains("UiAsk", Run("click UiShop_Jem_Item#1.BtnClick", "show"));
        Assert.Contains("cmd016", start.server.ReceivedCommands);
        Assert.DoesNotContain("cmd009", start.server.ReceivedCommands);

        // A skipped ad gives nothing: no cmd015 is sent and the gems stay at 50.
        MonetizationStandIn.result = ShowResult.Skipped;
        Assert.DoesNotContain("UiGetItem", Run("click UiAsk.BtnYes", "click UiShop_Jem_Item#0.BtnClick", "show"));
        Assert.DoesNotContain("cmd015", start.server.ReceivedCommands);
        Assert.Equal(50, Me.Gem);
        Assert.Contains("lbJem: 50", Run("show UiTopMoney"));
    }

    [Fact]
    public void A_wallet_character_without_an_account_offers_the_wallet_app()
    {
        ToMain();
        // Character 05 on the mpay tab needs a wallet account that the test player lacks.
        Run("key escape", "click UiBottomMene.Btn_Shop", "click UiShop_Menu_Item@m_mpay_menu_btn.BtnClick", "click UiShop_Char_Item@05.BtnClick");
        Assert.Contains("You need the wallet app", Run("click UiAsk.BtnYes", "show UiAsk"));
        Run("click UiAsk.BtnYes");
        // Answering Yes opens the wallet app's market page instead of buying.
        Assert.Equal(AppSetting.MARKET_MECON_WALLET, EngineHost.LastOpenedUrl);
        Assert.DoesNotContain(5, Me.Characters);
        Assert.Contains("UiMPayCaution", Run("click UiShop.Btn_ShowMpayCaution", "show"));
    }

    [Fact]
    public void Gacha_draws_on_the_server_pays_gems_and_shows_the_item()
    {
        ToMain();
        // With draws taking the last row, the gacha gives Kitty, character 3.
        start.server.Random = new LastRow();
        Run("key escape", "click UiBottomMene.Btn_Gacha");
        Assert.Contains("m_lbCost: 10", Run("show UiGacha"));
        Assert.Contains("lbText: Reward: 1 Kitty.", Run("click UiGacha.Btn_Gacha", "show UiGetItem"));
        Assert.Contains(3, Me.Characters);
        // A draw costs 10 gems, so 50 becomes 40.
        Assert.Equal(40, Me.Gem);
        Assert.Contains("lbJem: 40", Run("show UiTopMoney"));
        Assert.Contains("m_lbResultName: Kitty", Run("show UiGacha"));

        // With 5 gems, below the cost of 10, the draw is refused and nothing is charged.
        Server(p => p.Gem = 5);
        Assert.Contains("lbText: Not enough gems.", Run("click UiGetItem.In_DissMiss", "click UiGacha.Btn_Gacha", "show UiAsk"));
        Assert.Equal(5, Me.Gem);
    }

    [Fact]
    public void Options_toggle_settings_change_language_open_pages_and_log_out()
    {
        ToMain();
        // All four toggles start on, and one click each turns them off.
        Run("key escape", "click UiBottomMene.Btn_Option", "click UiOption.Btn_BGM_Toggle", "click UiOption.Btn_Sound_Toggle",
            "click UiOption.Btn_Vibration_Toggle", "click UiOption.Btn_Push_Alarm_Toggle");
        var screen = Run("show UiOption");
        foreach (var off in new[] { "bgm_off", "sound_off", "vibe_off", "m_push_off" }) Assert.Contains(off + ": OFF", screen);
        Assert.Contains("lbVersion: VER 1.0.10", screen);
        // Each toggle lands in its own place: music and effects on the sound manager, vibration on
        // the device, push on the server.
        Assert.True(PSoundManager.ins.muteBgm && PSoundManager.ins.muteEffect);
        Assert.False(LocalPlayer.ins.localDisk.IsVibrationOn());
        Assert.False(Me.Push);

        Run("click UiOption.Btn_ChangeLangue", "click UiSelectLangue.Btn_Korean");
        // The new language applies at once to the screens already open.
        Assert.Equal(SystemLanguage.Korean, LocalLanguage.currentLanguage);
        Assert.Contains("m_lbShop: 상점", Run("show UiBottomMene"));
        Assert.Contains("m_lng_bgm: 배경음", Run("show UiOption"));

        Run("click UiOption.Btn_Contact");
        var mail = EngineHost.LastOpenedUrl;
        // The contact link is a mailto URL with no raw spaces. Unescaped, its body holds the user
        // code and the nickname.
        Assert.StartsWith("mailto:", mail);
        Assert.DoesNotContain(" ", mail);
        Assert.Contains("&body=UserCode : " + Me.UserCode + "\nNickName : Tester\n", Uri.UnescapeDataString(mail));
        Assert.Contains("UiTutorial", Run("click UiOption.Btn_Tutorial", "show"));
        Run("click UiTutorial.BtnClose", "click UiOption.Btn_LogOut", "wait 2");
        // Logging out returns to the Title scene.
        Assert.Equal("Title", EngineHost.ActiveSceneName);
    }

    [Fact]
    public void Back_key_closes_the_menu_then_asks_to_quit()
    {
        ToMain();
        // Takes the daily reward first so its window does not sit over the menus.
        Run("click UiDailyReward.Btn_Gain", "click UiGetItem.In_DissMiss");
        // The back key from the shop goes back and shows the category guide titled Stage Select.
        Assert.Contains("lbTitle: Stage Select", Run("click UiBottomMene.Btn_Shop", "key escape", "show UiCategoryGuide"));
        // The guide is closed through its own method and then given a second to leave.
        UiCategoryGuide.ins.In_DissMiss();
        Assert.DoesNotContain("UiCategoryGuide", Run("wait 1", "show"));
        // With no menu left to close, the back key asks to quit.
        Assert.Contains("lbText: Quit the game?", Run("key escape", "show UiExit"));
        Assert.DoesNotContain("UiExit", Run("click UiExit.BtnNo", "show"));
        // No keeps the app running, while Yes requests the quit.
        Assert.False(EngineHost.QuitRequested);
        Run("key escape", "click UiExit.BtnYes");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void The_first_game_shows_the_tutorial_pages_before_the_game_scene()
    {
        ToMain();
        // Two clicks on stage 1-1 start it, but the first game shows the tutorial pages while
        // still in Main.
        Assert.Contains("UiTutorial", Run("key escape", "click UiGameStageItem#0.OnClick", "click UiGameStageItem#0.OnClick", "wait 3", "show"));
        Assert.Equal("Main", EngineHost.ActiveSceneName);
        Assert.Equal("tu1", UiTutorial.ins.m_ui2DSprite_1.sprite2D.name);
        Assert.Equal("tu4", UiTutorial.ins.m_ui2DSprite_4.sprite2D.name);
        Run("click UiTutorial.BtnClose", "wait 5");
        Assert.Equal("Game", EngineHost.ActiveSceneName);
        // Closing the pages loads Game and records the watched flag on the device.
        Assert.True(LocalPlayer.ins.localDisk.HasFalg("FLAG_TUTORIAL_WATCHED1"));
    }
}
