using System.Linq;
using Google;
using UnityEngine;
using Xunit;

public class TitleTests : PlayerTest
{
    [Fact]
    public void Title_boots_and_waits_for_a_tap()
    {
        // A bare "show" lists the whole screen, so this one string holds both the scene name and
        // the tap panel.
        var screen = Run("show");
        Assert.Contains("scene Title", screen);
        Assert.Contains("UiTapToStart", screen);
    }

    // The pack stays loaded in the process between starts; each download test drops it first.
    static void ForgetPack() { ResourceManager.UnLoadBundle(BundleType.TutorialImage); }

    [Fact]
    public void Tap_downloads_the_language_pack_with_its_progress()
    {
        // Without this, a pack loaded by an earlier test is still in memory, and the download with
        // its progress line might not happen.
        ForgetPack();
        // The tap is called directly, and RunUntil then advances the engine for at most 2 seconds
        // until the processing panel is active, so the progress text is read mid-download.
        UiTapToStart.Ins.BtnClose();
        Assert.True(EngineHost.RunUntil(() => UiTitleProcessing.ins.gameObject.activeSelf, 2f));
        // The progress must read the download message followed by a percentage with one decimal,
        // such as 42.5%.
        Assert.Matches(System.Text.RegularExpressions.Regex.Escape(Msg.DOWNLOAD_LANGUAGE_PACK) + @"\d+\.\d%", Run("show UiTitleProcessing"));

        Run("wait 5");
        Assert.Contains("GET /files-domi/lng_pack_android/lng_en", start.server.ReceivedCommands);
        Assert.NotNull(ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu1"));
        Assert.DoesNotContain("UiTitleProcessing", Run("show"));
    }

    [Fact]
    public void A_failed_download_asks_and_retries()
    {
        ForgetPack();
        // With no pack the download fails and an ask panel appears, and no cmd001 is sent, so
        // login waits for the pack.
        start.server.PackAvailable = false;
        var ask = Run("click UiTapToStart.BtnClose", "wait 2", "show UiAsk");
        Assert.Contains(Msg.Server_CheckConnection, ask);
        Assert.DoesNotContain("cmd001", start.server.ReceivedCommands);

        start.server.PackAvailable = true;
        // Yes retries the download, which now succeeds, and the start goes on through sign-in to
        // the nickname panel.
        Assert.Contains("UiNickName", Run("click UiAsk.BtnYes", "wait 5", "show"));
        Assert.NotNull(ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu1"));
    }

    [Fact]
    public void Sign_in_logs_in_as_a_new_player_and_keeps_the_login()
    {
        Assert.Contains("UiNickName", Run("click UiTapToStart.BtnClose", "wait 5", "show"));

        var player = Assert.Single(start.server.Players);
        Assert.Equal("test-user-1", player.SnsKey);
        Assert.Equal(PFCM.tokenId, player.TokenId);
        // GET requests such as the pack download are filtered out, leaving only the game commands
        // in the order sent; a new player sends exactly these four.
        var sent = start.server.ReceivedCommands.Where(c => !c.StartsWith("GET")).ToList();
        Assert.Equal(new[] { "cmd001", "cmd003", "cmd007", "get-mpay-mno" }, sent);
        Assert.Equal(player.UserCode, PlayerPrefs.GetString(AppSetting.KEY_USER_CODE));
    }

    [Fact]
    public void A_cancelled_sign_in_says_so_and_signs_in_again()
    {
        GoogleSignInTestIdentity.Cancel = true;
        Assert.Contains(Msg.Server_Err_GoogleSiginCancel, Run("click UiTapToStart.BtnClose", "wait 5", "show UiAsk"));
        Assert.DoesNotContain("cmd001", start.server.ReceivedCommands);

        GoogleSignInTestIdentity.Cancel = false;
        Assert.Contains("UiNickName", Run("click UiAsk.BtnYes", "wait 5", "show"));
    }

    [Fact]
    public void Nickname_refuses_bad_names_and_stores_a_good_one()
    {
        Run("click UiTapToStart.BtnClose", "wait 5");
        Assert.Contains(Msg.Server_TooLongNickName, Run("input UiNickName Abcdefghijk", "click UiNickName.BtnMakeNickName", "show UiAsk"));
        Assert.Contains(Msg.Server_NotUseSpecialText, Run("click UiAsk.BtnYes", "input UiNickName Ab#cd", "click UiNickName.BtnMakeNickName", "show UiAsk"));
        Assert.Contains(Msg.Server_NullName, Run("click UiAsk.BtnYes", "input UiNickName ", "click UiNickName.BtnMakeNickName", "show UiAsk"));
        // None of the three refused names reached the stored player, whose nickname stays empty.
        Assert.Equal("", Assert.Single(start.server.Players).NickName);
        // Escape does not leave the nickname panel while no name is set.
        Assert.Contains("UiNickName", Run("click UiAsk.BtnYes", "key escape", "wait 3", "show"));   // no way past it without a name

        var main = Run("input UiNickName Player7", "click UiNickName.BtnMakeNickName", "wait 5", "show UiCharacterSelect");
        Assert.NotNull(start.server.FindPlayerByNickname("Player7"));
        Assert.Equal("Main", EngineHost.ActiveSceneName);
        Assert.Contains("Player7", main);
    }

    [Fact]
    public void A_second_start_uses_the_saved_login_and_brings_the_account_to_Main()
    {
        ToMain("Keeper");
        var code = start.server.FindPlayerByNickname("Keeper").UserCode;
        // The account is changed only on the server, so after Restart the client must load it:
        // 4321 gold shows as "4,321", and stage 1-2 holds high score 500 while stage 1-3 stays
        // locked.
        start.server.UpdatePlayer(code, p =>
        {
            p.Gold = 4321; p.Gem = 77; p.Characters.Add(2); p.Items.Add(31);
            p.Stages.Add(new GameServer.StandInStage { Chapter = 1, Stage = 2, Score = 300, HighScore = 500 });
        });
        Restart();

        var money = Run("click UiTapToStart.BtnClose", "wait 5", "show UiTopMoney");
        Assert.Equal("Main", EngineHost.ActiveSceneName);
        Assert.Contains("lbGold: 4,321", money);
        Assert.Contains("lbJem: 77", money);
        Assert.Single(start.server.Players);
        // One player and no cmd002 show that the saved login was reused and no new account was
        // made.
        Assert.DoesNotContain("cmd002", start.server.ReceivedCommands);
        Assert.Equal("Keeper", LocalPlayer.ins.nickName);
        Assert.True(LocalPlayer.ins.inven_char.HasItem(2));
        Assert.True(LocalPlayer.ins.inven_item.HasItem(31));
        Assert.Equal(500, LocalPlayer.ins.inven_chapter.GetScore(1, 2));
        Assert.False(LocalPlayer.ins.inven_chapter.IsUnLock(1, 3));
    }

    [Fact]
    public void A_failed_server_answer_asks_and_retries()
    {
        // Each FailNext fails one answer. The cmd004 failure comes after the nickname is made and
        // leaves the game on Title until Yes retries.
        start.server.FailNext("cmd001", "Login busy.");
        start.server.FailNext("cmd004", "Chapters busy.");
        Assert.Contains("Login busy.", Run("click UiTapToStart.BtnClose", "wait 5", "show UiAsk"));
        Assert.Contains("UiNickName", Run("click UiAsk.BtnYes", "wait 5", "show"));
        Assert.Contains("Chapters busy.", Run("input UiNickName Tester", "click UiNickName.BtnMakeNickName", "wait 3", "show UiAsk"));
        Assert.Equal("Title", EngineHost.ActiveSceneName);

        Run("click UiAsk.BtnYes", "wait 5");
        Assert.Equal("Main", EngineHost.ActiveSceneName);
        // The retries after both failures still leave only one player.
        Assert.Single(start.server.Players);
    }

    [Fact]
    public void A_saved_login_of_another_sign_in_is_cleared()
    {
        ToMain("First");
        // A different user id makes the saved user code belong to another sign-in. The id is
        // static, so finally puts it back to keep it out of later tests.
        GoogleSignInTestIdentity.UserId = "test-user-2";
        try
        {
            Restart();
            start.server.FailNext("cmd001", "Login busy.");
            Assert.Contains("Login busy.", Run("click UiTapToStart.BtnClose", "wait 5", "show UiAsk"));
            // The stale user code is already removed when the login fails, before any new account
            // exists.
            Assert.False(PlayerPrefs.HasKey(AppSetting.KEY_USER_CODE));

            Assert.Contains("UiNickName", Run("click UiAsk.BtnYes", "wait 5", "show"));
            Assert.Equal(2, start.server.Players.Count);
            Assert.Equal(start.server.FindPlayerBySnsKey("test-user-2").UserCode, PlayerPrefs.GetString(AppSetting.KEY_USER_CODE));
        }
        finally { GoogleSignInTestIdentity.UserId = "test-user-1"; }
    }

    [Fact]
    public void A_saved_login_of_another_sns_kind_signs_in_with_Google()
    {
        ToMain("Keeper");
        // Another sns kind is saved here. The next start still signs in with Google, writes the
        // kind back as "GO" and finds the same player.
        PlayerPrefs.SetString(AppSetting.KEY_SNS_KIND, "KA");
        PlayerPrefs.Save();
        Restart();

        Run("click UiTapToStart.BtnClose", "wait 5");
        Assert.Equal("Main", EngineHost.ActiveSceneName);
        Assert.Equal("GO", PlayerPrefs.GetString(AppSetting.KEY_SNS_KIND));
        Assert.Single(start.server.Players);
    }

    [Fact]
    public void Server_closed_and_new_version_stop_the_start()
    {
        // A closed server stops the start before cmd003, and Yes returns to the tap panel.
        start.server.Closed = true;
        Assert.Contains(Msg.SERVER_IS_CLOSED, Run("click UiTapToStart.BtnClose", "wait 5", "show UiAsk"));
        Assert.Contains("UiTapToStart", Run("click UiAsk.BtnYes", "wait 6", "show"));
        Assert.DoesNotContain("cmd003", start.server.ReceivedCommands);

        start.server.Closed = false;
        // A newer version code on the server makes the start ask. Yes opens the market URL and the
        // game stays on Title, again without sending cmd003.
        start.server.LatestVersionCode = "1.0.11";
        Assert.Contains(Msg.NEW_VERSION_GO_DOWNLOAD, Run("click UiTapToStart.BtnClose", "wait 5", "show UiAsk"));
        Run("click UiAsk.BtnYes");
        Assert.Equal(AppSetting.MARKET_DOMIDOMI, EngineHost.LastOpenedUrl);
        Assert.Equal("Title", EngineHost.ActiveSceneName);
        Assert.DoesNotContain("cmd003", start.server.ReceivedCommands);
    }
}
