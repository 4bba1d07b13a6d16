using UnityEngine;
using Xunit;

/// <summary>The game's own framework as the screens use it: popups, questions, the super blind, texts.</summary>
public class FrameworkTests : PlayerTest
{
    [Fact]
    public void A_popup_opens_from_its_not_started_state_and_again_after_closing()
    {
        Run("click UiTapToStart.BtnClose", "wait 5", "click UiNickName.BtnMakeNickName");
        Assert.Contains("lbText: Please enter a nickname.", Run("show UiAsk"));

        Run("click UiAsk.BtnYes");
        Assert.DoesNotContain("UiAsk", Run("show"));

        Run("input UiNickName Tester!", "click UiNickName.BtnMakeNickName");
        Assert.Contains("lbText: Nicknames can only use letters and numbers.", Run("show UiAsk"));
    }

    [Fact]
    public void A_question_answers_its_caller_with_the_button_pressed()
    {
        start.server.StartGem = 500;
        ToMain();
        Run("key escape", "click UiBottomMene.Btn_Shop", "click UiShop_Menu_Item@TabCharJem.BtnClick",
            "click UiShop_Char_Item#1.BtnClick");
        var ask = Run("show UiAsk");
        Assert.Contains("lbText: Bunny", ask);
        Assert.Contains("lbCost: 100 Gems", ask);

        // No, and the back key (Cancel): the question closes, nothing is bought, the shop stays.
        Run("click UiAsk.BtnNo", "click UiShop_Char_Item#1.BtnClick", "key escape");
        var screen = Run("show");
        Assert.DoesNotContain("UiAsk", screen);
        Assert.DoesNotContain("UiExit", screen);
        Assert.Contains("UiShop", screen);
        Assert.Equal(500, start.server.FindPlayerByNickname("Tester").Gem);

        Run("click UiShop_Char_Item#1.BtnClick", "click UiAsk.BtnYes", "wait 2");
        var player = start.server.FindPlayerByNickname("Tester");
        Assert.Contains(2, player.Characters);
        Assert.Equal(400, player.Gem);
    }

    [Fact]
    public void The_super_blind_blocks_input_until_every_owner_has_let_go()
    {
        ToMain();
        Run("key escape");
        GameObject main = MainScene.ins.gameObject, shop = UiShop.ins.gameObject;

        // The screens' own calls: one owner twice, another once.
        PUiSuperBlind.ins.BringIn(main);
        PUiSuperBlind.ins.BringIn(main);
        PUiSuperBlind.ins.BringIn(shop);
        Assert.Equal("blocked", Run("tap"));

        PUiSuperBlind.ins.DissMiss(shop);
        Assert.Equal("blocked", Run("click UiBottomMene.Btn_Option"));

        PUiSuperBlind.ins.DissMiss(main);
        Assert.Equal("", Run("click UiBottomMene.Btn_Option"));
        Assert.Contains("UiOption", Run("show"));
    }

    [Fact]
    public void Texts_follow_a_language_change_and_the_next_start_keeps_it_and_the_sound_setting()
    {
        ToMain();
        Run("key escape", "click UiBottomMene.Btn_Option", "click UiOption.Btn_BGM_Toggle",
            "click UiOption.Btn_ChangeLangue", "click UiSelectLangue.Btn_Korean");
        var screen = Run("show");
        Assert.Contains("m_lbShop: 상점", screen);
        Assert.Contains("lbTitle: 옵션", screen);
        Assert.Contains("m_lng_bgm: 배경음", screen);

        Restart();
        Run("click UiTapToStart.BtnClose", "wait 5", "key escape", "click UiBottomMene.Btn_Option");
        screen = Run("show");
        Assert.Contains("m_lbShop: 상점", screen);
        Assert.Contains("bgm_off: OFF", screen);
    }
}
