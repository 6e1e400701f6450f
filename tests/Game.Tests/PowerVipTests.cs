/*
 * Covers the power purchase panel, the unlocking of locked power slots and the VIP panel, all
 * through scripted replies. Enter waits until the top bar's refill timer has text, which only
 * happens once the 13/3 power info asked on entering has been answered. The first int of a 13/3
 * reply sets how many of the six slots are open, and the second int sets the timer. Purchases and
 * unlocks both go out as 13/4 requests, separated by a leading type byte. Slot reads a slot's
 * sprite name so the tests can compare all six slots at once.
 */
using UnityEngine;
using Xunit;

public class PowerVipTests {

    /// <summary>Into the game; the rules must answer the power info (13/3) asked on entering, which starts the refill timer.</summary>
    static GameRun Enter(string rules) {
        return GameRun.EnterGame(rules, run => run.Until(() => GameRun.Label("MainPane/Top-Bar/CompanyEnergy/time") != ""));
    }

    static string Slot(int i) {
        // The slot objects are numbered from 0 after a fixed name prefix; their sprite tells
        // whether a slot is filled, empty or locked.
        return GameRun.Anchor.Find("PurchasePowerPanel/contents/items/体力" + i).GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void BuyingTwoPointsSendsThePurchaseAndThePowerInfoReplyRedrawsTheSlots() {
        // the bought points come with the new figures, before the purchase's reply
        using (GameRun run = Enter("13 3 -> 13 3 i:4 i:90\n13 4 -> " + GameRun.Figures(1, 0, 2, 90) + "13 4 -> 13 4 b:0\n13 4 -> 13 3 i:5 i:60")) {
            run.Do("send OpenPurchasePowerHandle");
            // The power info gives 4 open slots, so slots 0 to 3 show as empty and slots 4 and 5
            // as locked.
            Assert.Equal(new[] { "t_Physical_not", "t_Physical_not", "t_Physical_not", "t_Physical_not", "t_lock", "t_lock" },
                new[] { Slot(0), Slot(1), Slot(2), Slot(3), Slot(4), Slot(5) });
            run.Do("send PurchasePowerBtnClick 2");
            Assert.Equal("X10快速补充2点体力", GameRun.Label("IfBuyPowerPanel/contents/powerNum"));
            run.Do("send PurchasePowerOkBtnClick");
            // The third rule for 13/4 sends new power info with 5 open slots, so slot 4 unlocks
            // and the confirm panel is gone.
            run.Until(() => Slot(4) == "t_Physical_not");
            Assert.Null(GameRun.Anchor.Find("IfBuyPowerPanel"));
            Read_Cache buy = GameRun.Payload(run.Got(13, 4)[0]);
            // The payload is a type byte followed by a short count of points, which is 2 here.
            Assert.Equal((byte)USE_ENERGY_TYPE.TYPE_Energy_BY_SELF, buy.ReadByte());
            Assert.Equal(2, buy.ReadShort());
            Assert.Equal(new[] { "z_Physical", "z_Physical", "t_Physical_not", "t_lock" }, new[] { Slot(0), Slot(1), Slot(2), Slot(5) });
            // The timer shows the info's 60 seconds as 01:00.
            Assert.Equal("01:00", GameRun.Label("MainPane/Top-Bar/CompanyEnergy/time"));
            run.Do("send PurchasePowerPanelCloseClick");
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("PurchasePowerPanel"));
        }
    }

    [Fact]
    public void AnUnlockCostsTwentyFiftyAHundredAndWithTooFewGemsSendsNothingAndOffersTheGemShop() {
        using (GameRun run = Enter("10 4 -> " + GameRun.Figures(1, 0, 0, 169) + "13 3 -> 13 3 i:3 i:90")) {
            run.Do("send OpenPurchasePowerHandle");
            // With 3 slots open, unlocking up to slot 6 means 3 slots at 20 + 50 + 100 = 170.
            run.Do("send ClearLockBtnClick 6");
            Assert.Equal("X 170解锁3个体力槽？", GameRun.Label("IfClearLockPowerPanel/contents/moneyTxt2"));
            run.Do("send ClearLockBtnOkClick");
            // With too few gems, OK shows the text of cue 10070, and its OK opens the gem shop
            // above the unlock panel at depth 13 while leaving the unlock panel open.
            Assert.Equal(MainScripts.GetDataBase.cues[10070].m_text, GameRun.Label("TipWindow/text"));
            run.Do("send TipOkClick");
            Assert.Equal(13, GameRun.Anchor.Find("PurchaseJewelPanel").GetComponent<UIPanel>().depth);
            Assert.NotNull(GameRun.Anchor.Find("IfClearLockPowerPanel"));
            run.Wait(0.3);
            Assert.Empty(run.Got(13, 4));

            // two slots cost 70
            run.Do("send ClearLockBtnCloseClick");
            // With 3 slots open, slot 5 needs 2 slots at 20 + 50 = 70, which the gems cover, so
            // the request goes out and the panel closes.
            run.Do("send ClearLockBtnClick 5");
            run.Do("send ClearLockBtnOkClick");
            run.Until(() => run.Got(13, 4).Length == 1);
            Assert.Null(GameRun.Anchor.Find("IfClearLockPowerPanel"));
            Read_Cache unlock = GameRun.Payload(run.Got(13, 4)[0]);
            // An unlock uses the RESTORE type byte, and its short is the number of slots, not of
            // points.
            Assert.Equal((byte)USE_ENERGY_TYPE.TYPE_Energy_RESTORE, unlock.ReadByte());
            Assert.Equal(2, unlock.ReadShort());
        }
    }

    [Fact]
    public void VipShowsPerksAndLockBuyingUnlocksItAsksPowerInfoAndClosingShowsAWaitingLoginReward() {
        // entering, the server tells the VIP days (none); each VIP reply asks for the power info
        using (GameRun run = Enter("10 4 -> 13 2 i:0 i:0\n13 3 -> 13 3 i:4 i:90\n13 2 -> 13 2 i:30 i:30")) {
            Transform vipIcon = GameRun.Anchor.Find("MainPane/Left-Btns/vip/bg");
            // With no VIP days, the icon uses the sprite variant ending in _0.
            Assert.Equal("icon9027_0", vipIcon.GetComponent<UISprite>().spriteName);
            run.Do("send OpenVip");
            Assert.Equal("描述1\n描述2\n描述3\n描述4\n描述5\n描述6\n描述7\n", GameRun.Label("VipBuyPanel/VipBuy/bg/text"));
            Assert.True(GameRun.Anchor.Find("VipBuyPanel/VipBuy/info/Lock").gameObject.activeSelf);
            Assert.False(GameRun.Anchor.Find("VipBuyPanel/VipBuy/info/surInfo").gameObject.activeSelf);
            run.Do("send ShowVipTips 3");
            Assert.Equal("前往开通", GameRun.Label("VipTips/button/Button/Label"));
            Assert.True(GameRun.Anchor.Find("VipTips/InfoText/info3_1").gameObject.activeSelf);
            run.Do("send VipTips_BtnClick 1");
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("VipTips"));

            run.Do("send BuyVipClick 1");
            // Three power info requests are expected: one on entering, one after the entering VIP
            // reply and one after the purchase reply.
            run.Until(() => run.Got(13, 3).Length == 3);
            // The buy request 13/2 starts with a short that holds the option clicked, 1.
            Assert.Equal(1, GameRun.Payload(run.Got(13, 2)[0]).ReadShort());
            Assert.Equal("icon9027", vipIcon.GetComponent<UISprite>().spriteName);
            run.Until(() => GameRun.Anchor.Find("VipBuyPanel/VipBuy/info/surInfo").gameObject.activeSelf);
            Assert.Equal("30", GameRun.Label("VipBuyPanel/VipBuy/info/surInfo/surDay"));
            Assert.False(GameRun.Anchor.Find("VipBuyPanel/VipBuy/info/Lock").gameObject.activeSelf);

            run.Do("send VipLoginRewHandle");  // a login reward waits while the panel is open
            Assert.Null(GameRun.Anchor.Find("VipLoginRewPanel"));
            // Closing the VIP panel then shows the login reward that was held back.
            run.Do("send ExitVipPanle");
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("VipBuyPanel"));
            Assert.NotNull(GameRun.Anchor.Find("VipLoginRewPanel"));
        }
    }
}
