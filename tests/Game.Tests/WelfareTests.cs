/*
 * Tests the welfare panel's tabs: daily sign-in and the lottery wheel, the seven-day rewards, the
 * first-pay reward, and the VIP login reward together with mail. OpenWheel enters with the sign-in
 * panel reply, opens tab 2, and waits until day 3 is drawn. Several tests set fields on the static
 * Welfare_Data replies and then fire a handler by name, so they check client handling without any
 * server reply. The wheel's eight slots are 45 degrees apart, and slot n rests at (n - 1) * 45
 * degrees.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WelfareTests {
    // the sign-in panel: not signed today, day 3, two spins, the eight slots at level 1
    const string Panel = "28 5 -> 28 5 b:0 h:3 h:2 h:8 b:1 b:1 b:2 b:1 b:3 b:1 b:4 b:1 b:5 b:1 b:6 b:1 b:7 b:1 b:8 b:1\n";

    /// <summary>
    /// Every reply read for the panel lands in this one static object.
    /// </summary>
    static Welfare_Data Data { get { return ClientSocketData.welfare_Data; } }

    static string Label(string path) { return GameRun.Label("WelfarePanel/bg/" + path); }

    static string Sprite(string path) { return GameRun.Anchor.Find("WelfarePanel/bg/" + path).GetComponent<UISprite>().spriteName; }

    static bool Active(string path) { return GameRun.Anchor.Find("WelfarePanel/bg/" + path).gameObject.activeSelf; }

    /// <summary>
    /// The pointer's collider doubles as the spin button, so an enabled collider means a spin can
    /// be pressed.
    /// </summary>
    static bool SpinUnlocked() { return GameRun.Anchor.Find("WelfarePanel/bg/Welfare2/zhizhen/zhizhen1").GetComponent<BoxCollider>().enabled; }

    /// <summary>
    /// Rounded so that float error in Euler angles does not break exact comparisons.
    /// </summary>
    static int Angle(string path) { return (int)System.Math.Round(GameRun.Anchor.Find("WelfarePanel/bg/" + path).localEulerAngles.z); }

    // the replies are kept in a static; a run starts with none
    public WelfareTests() { ClientSocketData.welfare_Data = new Welfare_Data(); }

    /// <summary>
    /// Tab 2 is the wheel; day 3 comes from the Panel reply's h:3.
    /// </summary>
    static GameRun OpenWheel(string replies) {
        return GameRun.EnterGame(Panel + replies, run => {
            run.Do("send OpenWelfareViewHandle 2");
            run.Until(() => run.Do("show WelfarePanel").Contains("DayNum [label \"3\"]"));
        });
    }

    [Fact]
    public void EnteringAsksTheSignInStateAndAPendingSignInLightsTheWelfareButton() {
        using (GameRun run = GameRun.EnterGame(Panel)) {
            // Panel's b:0 (not signed today) lights the button's effect and new-message mark
            // without opening the panel.
            run.Until(() => run.Do("show MainPane/Right-Btns/welfareBtn").Contains("firstPayEff"));
            Assert.Contains("newMessage", run.Do("show MainPane/Right-Btns/welfareBtn"));
            Assert.DoesNotContain("WelfarePanel", run.Do("show"));
        }
    }

    [Fact]
    public void ASignInPanelReplyDrawsTheDayAndPrizesAndALotteryTurnsTheWheelAndShowsThePrizeWhenItStops() {
        // Lottery reply: one result, slot 3, and no staff entries.
        using (GameRun run = OpenWheel("28 7 -> 28 7 b:0 h:1 b:3 h:0")) {
            Assert.True(Active("Welfare2/button/sigin"));
            Assert.False(Active("Welfare2/button/donsigin"));
            // The two spins from Panel's h:2 show both as a count and as X2 on the pointer.
            Assert.Equal(new[] { "2", "X2" }, new[] { Label("Welfare2/Label/CountNum"), Label("Welfare2/zhizhen/zhizhen1/count") });
            Assert.Equal(new[] { "蓝色员工", "幸运双倍", "资金*10万", "钻石*10", "紫色员工", "资金*20万", "钻石*20", "橙色员工" },
                Enumerable.Range(1, 8).Select(i => Label("Welfare2/dial/item" + i + "/Label")));
            Assert.Equal(new[] { "f-l", "f-zz2", "icon1010-1", "icon1011_1", "f-z", "icon1010-1", "icon1011_1", "f-h" },
                Enumerable.Range(1, 8).Select(i => Sprite("Welfare2/dial/item" + i + "/icon")));

            run.Do("send SendLottery");
            // The pointer locks at once and stays locked until the prize has been shown.
            Assert.False(SpinUnlocked());
            run.Until(() => run.Do("show WindWorlds").Contains("资金*10万"));
            // Slot 3 rests at (3 - 1) * 45 = 90.
            Assert.Equal(90, Angle("Welfare2/dial"));   // five turns back and two slots on: slot 3
            // One spin used leaves 1.
            Assert.Equal(new[] { "1", "X1" }, new[] { Label("Welfare2/Label/CountNum"), Label("Welfare2/zhizhen/zhizhen1/count") });
            // the prize's slot rises a level, then the button unlocks
            run.Until(SpinUnlocked);
            // Slot 3 moves from level 1 to level 2, so its fund prize goes from 10万 to 20万.
            Assert.Equal("资金*20万", Label("Welfare2/dial/item3/Label"));

            // a second spin stops once: one prize, one level
            run.Do("send SendLottery");
            // The same scripted 28/7 reply answers the second request too, so slot 3 rises again.
            run.Until(() => run.Got(28, 7).Length == 2 && SpinUnlocked());
            // List index 2 is slot 3.
            Assert.Equal(3, Data.getSiginInPanel_Read.siginTypeList[2].level);
            Assert.Equal("资金*30万", Label("Welfare2/dial/item3/Label"));
            Assert.False(Active("Welfare2/zhizhen/zhizhen1"));
            // With no spins left, the pointer is swapped for zhizhen2.
            Assert.True(Active("Welfare2/zhizhen/zhizhen2"));
        }
    }

    [Fact]
    public void TwoResultsStopOnTheDoubleSlotThenTurnToTheLowerAndShowBothPrizesTheStaffAsACard() {
        // the roster holds 6104 (小美, grade 3) as 5002; the lottery gives slots 3 and 1, slot 1 the staff 5002
        string roster = "10 4 -> 12 1 h:1 i:5002 i:6104 h:1 b:1 b:2 b:1 i:60 h:4 h:5 h:6 i:0 i:0 i:0 h:0 h:0\n";
        using (GameRun run = OpenWheel(roster + "28 7 -> 28 7 b:0 h:2 b:3 b:1 h:1 b:1 h:1 i:5002")) {
            run.Do("send SendLottery");
            // The arrow shows while the wheel rests on the double slot.
            run.Until(() => Active("Welfare2/zhizhen/jiantou"));
            Assert.Equal(45, Angle("Welfare2/dial"));      // slot 2, the double
            Assert.Equal(270, Angle("Welfare2/zhizhen/jiantou"));   // two slots apart
            run.Until(() => run.Do("show WindWorlds").Contains("资金*10万"));
            Assert.Equal(0, Angle("Welfare2/dial"));       // slot 1, the lower
            // The staff prize appears as a card cloned under the wheel.
            run.Until(() => run.Do("show WelfarePanel/bg/Welfare2").Contains("GetStaffPanel(Clone)"));
            Transform card = GameRun.Anchor.Find("WelfarePanel/bg/Welfare2/GetStaffPanel(Clone)");
            Assert.Equal("小美", card.Find("Name").GetComponent<UILabel>().text);
            Assert.Equal(new[] { "z_rw_lan", "role3001_1" },
                new[] { card.Find("bg").GetComponent<UISprite>().spriteName, card.Find("role").GetComponent<UISprite>().spriteName });
            run.Until(SpinUnlocked);
            // Slot 1 reached level 2 and shows ×2, while slot 3 also rose to 20万.
            Assert.Equal(new[] { "蓝色员工*2", "资金*20万" }, new[] { Label("Welfare2/dial/item1/Label"), Label("Welfare2/dial/item3/Label") });
        }
    }

    [Fact]
    public void SigningInAsksThePanelAgainAndPlaysTheUnlockAFailedOneAsksNothingASignedDayShowsDone() {
        // The sign-in reply b:0 is a success.
        using (GameRun run = OpenWheel("28 6 -> 28 6 b:0")) {
            Transform unlock = GameRun.Anchor.Find("WelfarePanel/bg/Welfare2/zhizhen/effect1094");
            run.Do("send SendSiginIn");
            run.Until(() => run.Got(28, 5).Length == 3 && unlock.childCount == 1);   // entering, opening, signing
            // A single 28/6 goes out for one press.
            Assert.Single(run.Got(28, 6));

            // A failed result asks for nothing, so the 28/5 count stays at 3.
            Data.siginIn_Read.reslut = 1;
            run.Do("send SiginHandle");
            run.Wait(0.3);
            Assert.Equal(3, run.Got(28, 5).Length);

            // Once the day is signed, the sign button is swapped for the done one.
            Data.getSiginInPanel_Read.isSigin = 1;
            run.Do("send UpdateDialInfo");
            Assert.False(Active("Welfare2/button/sigin"));
            Assert.True(Active("Welfare2/button/donsigin"));
        }
    }

    [Fact]
    public void TheSevenDayListOpensTheFirstTabEachDayShowsItsStateAndOnlyAGrantedClaimIsMarkedTaken() {
        // the server sends the list on entering: day 1 taken, days 2 and 3 to take, the rest not yet
        using (GameRun run = GameRun.EnterGame("10 4 -> 28 1 h:7 b:2 b:1 b:1 b:0 b:0 b:0 b:0\n28 2 -> 28 2 b:0 h:2\n" + Panel)) {
            // With the list sent on entering, the panel opens on its own at tab 1.
            run.Until(() => run.Do("show WelfarePanel").Contains("Rewards7"));
            Assert.True(Active("Welfare1"));
            Assert.False(Active("Welfare2"));
            Assert.Equal("g_button_tag1", Sprite("Button/ChooseButton/welfare1"));
            // Status maps to sprite: 2 (taken) gives y_point1, 1 (to take) gives y_point3, and 0
            // (not yet) gives y_point2.
            Assert.Equal(new[] { "y_point1", "y_point3", "y_point3", "y_point2" }, Enumerable.Range(1, 4).Select(i => Sprite("Welfare1/Rewards" + i + "/klq")));
            // Days that can be taken show a claim label instead of the prize name.
            Assert.Equal(new[] { "资金", "领取", "领取", "资金" }, Enumerable.Range(1, 4).Select(i => Label("Welfare1/Rewards" + i + "/name")));
            Assert.Equal(new[] { "100000", "20" }, new[] { Label("Welfare1/Rewards1/num"), Label("Welfare1/Rewards3/num") });
            UIGameButtonMessage day2 = GameRun.Anchor.Find("WelfarePanel/bg/Welfare1/Rewards2/icon").GetComponent<UIGameButtonMessage>();
            Assert.True(day2.enabled);
            // Only days with status 1 keep an enabled button, whose index is the day number.
            Assert.Equal(2, day2.index);
            Assert.False(GameRun.Anchor.Find("WelfarePanel/bg/Welfare1/Rewards4/icon").GetComponent<UIGameButtonMessage>().enabled);

            // a refused claim changes nothing
            Data.getWelfare_Read.result = 1;
            Data.getWelfare_Read.welfareId = 3;
            run.Do("send GetWelfareReward");
            Assert.Equal(1, Data.welfare_Read.welfareList[2].status);

            run.Do("send ClickGetWelfareReward 2");
            run.Until(() => Data.welfare_Read.welfareList[1].status == 2);
            // The claim sends the day as a short, and the reply b:0 h:2 marks index 1 (day 2) as
            // taken.
            Assert.Equal(2, GameRun.Payload(Assert.Single(run.Got(28, 2))).ReadShort());
            Assert.Equal("老高", Label("choose/Name"));
            Assert.Equal("role2003_1", Sprite("choose/role"));
            // the name's fill and outline are opaque
            UILabel name = GameRun.Anchor.Find("WelfarePanel/bg/choose/Name").GetComponent<UILabel>();
            // Both the text fill and the outline must be fully opaque.
            Assert.Equal(new[] { 1f, 1f }, new[] { name.color.a, name.effectColor.a });
            // After the reward is shown, the whole welfare panel closes on its own.
            run.Until(() => !run.Do("show").Contains("WelfarePanel"));
        }
    }

    [Fact]
    public void FirstPayClaimsWhenPaidThenShowsTakenAndWhenNotPaidOpensTheGemShopInstead() {
        // The 28/3 reply b:1 allows the claim, and the 28/4 reply b:0 grants it.
        using (GameRun run = GameRun.EnterGame("28 3 -> 28 3 b:1\n28 4 -> 28 4 b:0\n" + Panel)) {
            run.Do("send OpenWelfareViewHandle 0");
            run.Until(() => run.Do("show WelfarePanel").Contains("领取奖励"));
            Assert.True(Active("Welfare0"));
            Assert.True(GameRun.Anchor.Find("MainPane/Right-Btns/welfareBtn/newMessage").gameObject.activeSelf);

            run.Do("send GetFirstPayReward");
            run.Until(() => run.Do("show WelfarePanel").Contains("已领取"));
            Assert.Equal("g_Button2", Sprite("Welfare0/okBtn/bg"));
            // The taken button greys out and stops taking presses.
            Assert.False(GameRun.Anchor.Find("WelfarePanel/bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled);
            Assert.Equal("乔帮主", Label("choose/Name"));
            // With nothing left to claim, the new-message mark goes off.
            Assert.False(GameRun.Anchor.Find("MainPane/Right-Btns/welfareBtn/newMessage").gameObject.activeSelf);

            Data.firstPay_Read.result = 0;
            // With result 0 the redrawn button offers buying gems instead.
            run.Do("send initFirstPayView");
            Assert.Equal("购买钻石", Label("Welfare0/okBtn/Label"));
            run.Do("send GetFirstPayReward");
            // The gem shop opens at depth 18 instead of a claim being sent.
            Assert.Equal(18, GameRun.Anchor.Find("PurchaseJewelPanel").GetComponent<UIPanel>().depth);
            run.Wait(0.3);
            // Still only the first claim's 28/4, so no claim was sent while the reward was not
            // available.
            Assert.Single(run.Got(28, 4));
        }
    }

    /// <summary>
    /// A 29/1 pack of exactly 100 entries: 99 ids from 300000 to 300098 plus extra, each with count
    /// 1, matching the h:100 it declares.
    /// </summary>
    static string Pack(int extra) {
        return "29 1 h:100" + string.Concat(Enumerable.Range(300000, 99).Concat(new[] { extra }).Select(id => " i:" + id + " i:1")) + "\n";
    }

    [Fact]
    public void TheVipLoginPushOpensTheRewardAFullPackRefusesItTemplate4MailOpensAListArrivingWithThePanelClosedCountsUnread() {
        // entering: a full pack, the VIP login push; a template-4 mail; taking it brings 210008; the claim brings two unread mails
        string replies = "10 4 -> " + Pack(300099) + "10 4 -> 28 9\n25 1 -> 25 1 h:1 i:104 i:4 i:1700000000 b:1 s:\"\" b:1 h:1 i:2 i:50\n"
            + "25 4 -> 25 4 b:0 i:104\n25 4 -> " + Pack(210008) + "28 8 -> 28 8 b:0\n"
            + "28 8 -> 25 1 h:2 i:105 i:8 i:1700090000 b:1 s:\"\" b:0 h:0 i:106 i:9 i:1700090000 b:1 s:\"\" b:0 h:0";
        // The 28/9 push on entering opens the VIP reward panel, so the run starts only once it
        // shows.
        using (GameRun run = GameRun.EnterGame(replies, r => r.Until(() => r.Do("show").Contains("VipLoginRewPanel")))) {
            run.Do("send SendGetLoginRew");
            // A full pack stops the claim on the client with a tip, and no 28/8 goes out.
            Assert.StartsWith("背包已满", GameRun.Label("TipWindow/text"));
            run.Do("send OpenIntelligenceView");
            run.Do("send OpenMailHandle");
            // Mail template 4 supplies the title and the content.
            run.Until(() => run.Do("show IntelligencePanel").Contains("styleTitle [label \"描述4\"]"));
            Assert.Equal("    content4", GameRun.Label("IntelligencePanel/MailPanel/contents/contentTxt"));
            run.Do("send getMailRewardClickHandle");
            // The mail claim is confirmed by 25/4 and by a pack reply that now holds 210008.
            run.Until(() => run.Got(25, 4).Length == 1 && ClientSocketData.equip_Data.pack_Read.packItems.ContainsKey(210008));
            Assert.Empty(run.Got(28, 8));

            run.Do("send MailPanelCloseBtnClick");
            run.Do("send SendGetLoginRew");
            // The 28/8 reply shows the gem prize and closes the VIP panel, and the follow-up 25/1
            // brings two new mails.
            run.Until(() => run.Do("show").Contains("钻石*30"));
            Assert.DoesNotContain("VipLoginRewPanel", run.Do("show"));
            // The mails arrive while the mail panel is closed, so both unread counts show 2.
            run.Until(() => GameRun.Label("MainPane/Right-Btns/newsBtn/NoSee/txt") == "2");
            Assert.Equal("2", GameRun.Label("IntelligencePanel/ChooseButton/Mail/NoSee/txt"));
        }
    }
}
