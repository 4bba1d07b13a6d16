/*
 * Drives the game through the shared PlayerTest harness, where Run takes text commands such as
 * key, click, show, tap and wait and returns what they produce, and assertions read that text. The
 * tests cover three things: the question window answered No or by the back key, the input blocker
 * held by several owners at once, and the language and sound settings surviving a restart.
 */
using UnityEngine;
using Xunit;

/// <summary>The game's own framework as the screens use it: popups, questions, the super blind, texts.</summary>
public class FrameworkTests : PlayerTest
{
    [Fact]
    public void A_question_answered_No_or_Cancel_buys_nothing()
    {
        ToMain();
        // Opens the shop's character tab and taps the first character, which asks whether to buy
        // Bunny.
        Run("key escape", "click UiBottomMene.Btn_Shop", "click UiShop_Menu_Item@TabCharJem.BtnClick",
            "click UiShop_Char_Item#1.BtnClick");
        Assert.Contains("lbText: Bunny", Run("show UiAsk"));

        // No, and the back key (Cancel): the question closes, nothing is bought, the shop stays.
        Run("click UiAsk.BtnNo", "click UiShop_Char_Item#1.BtnClick", "key escape");
        var screen = Run("show");
        Assert.DoesNotContain("UiAsk", screen);
        // The back key is taken by the open question, so the quit dialog must not have opened as
        // well.
        Assert.DoesNotContain("UiExit", screen);
        Assert.Contains("UiShop", screen);
        Assert.DoesNotContain("cmd010", start.server.ReceivedCommands);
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

        // main brings the blocker in twice and shop once. After shop lets go, main still holds it
        // and input stays blocked. A single release from main then lifts it, so the blocker counts
        // owners, not calls.
        PUiSuperBlind.ins.DissMiss(shop);
        Assert.Equal("blocked", Run("click UiBottomMene.Btn_Option"));

        PUiSuperBlind.ins.DissMiss(main);
        // An empty result means the click went through instead of reporting "blocked".
        Assert.Equal("", Run("click UiBottomMene.Btn_Option"));
        Assert.Contains("UiOption", Run("show"));
    }

    [Fact]
    public void The_next_start_keeps_the_language_and_the_sound_setting()
    {
        ToMain();
        Run("key escape", "click UiBottomMene.Btn_Option", "click UiOption.Btn_BGM_Toggle",
            "click UiOption.Btn_ChangeLangue", "click UiSelectLangue.Btn_Korean");

        // Restart launches the app again on the same device, so only what the game saved survives.
        Restart();
        Run("click UiTapToStart.BtnClose", "wait 5", "key escape", "click UiBottomMene.Btn_Option");
        var screen = Run("show");
        Assert.Contains("m_lbShop: 상점", screen);
        Assert.Contains("bgm_off: OFF", screen);
    }
}
