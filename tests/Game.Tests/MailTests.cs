/*
 * Drives the mail panel through a scripted game session and checks what it draws, what it keeps
 * and which frames it sends. Each test passes rules that map a request frame, written as main and
 * cmd numbers, to the scripted reply frames sent back for it. The test then fires UI handlers by
 * name with `run.Do("send ...")`. It reads labels, active objects, `ClientSocketData.mail_Data`
 * and the recorded requests through `run.Got`. OpenMail must run first in every test, because it
 * resets the shared mail data and waits until the list reply has been drawn.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MailTests {
    /// <summary>
    /// Every path below starts with this prefix, and the list rows under MailListPanel are named by
    /// mail id, such as 101.
    /// </summary>
    const string Panel = "IntelligencePanel/MailPanel/contents/";
    // 25/1 values of a mail: id, base_mail id, send time, read (1 no, 2 yes), text, goodState, rewards
    const string Plain = "i:101 i:1 i:1700000000 b:1 s:\"\" b:0 h:0";
    /// <summary>
    /// Compared with Plain, this mail has goodState 1 and two reward entries; the second test sees
    /// them as the X50 and X3 rows of the reward panel.
    /// </summary>
    const string Claimable = "i:101 i:1 i:1700000000 b:1 s:\"\" b:1 h:2 i:2 i:50 i:5 i:3";
    /// <summary>
    /// This mail has the read flag 2, so opening it never adds a mark-as-read request to the 25/2
    /// count checked in the second test.
    /// </summary>
    const string Read = "i:102 i:2 i:1700090000 b:2 s:\"\" b:0 h:0";
    /// <summary>
    /// The text field "3" ends up inside the VIP remaining-days sentence of the content label, and
    /// this mail shows the renew button instead of the get button.
    /// </summary>
    const string Vip = "i:103 i:14 i:1700086400 b:1 s:\"3\" b:0 h:0";

    /// <summary>Into the game, the intelligence view and the mail panel, until the list has come.</summary>
    static GameRun OpenMail(string replies) {
        // `ClientSocketData.mail_Data` is static, so a fresh Mail_Data keeps mails and results
        // from an earlier test out of this one.
        ClientSocketData.mail_Data = new Mail_Data();
        return GameRun.EnterGame(replies, run => {
            run.Do("send OpenIntelligenceView");
            run.Do("send OpenMailHandle");
            // The list panel has no titleStyle label until the 25/1 reply has been drawn, so tests
            // start with the rows in place.
            run.Until(() => Rows(run).Contains("titleStyle"));
        });
    }

    static string Rows(GameRun run) { return run.Do("show " + Panel + "MailListPanel"); }

    static bool Active(string path) { return GameRun.Anchor.Find(path).gameObject.activeSelf; }

    /// <summary>
    /// The time is rendered in local time, as the panel does, so the expected dates hold in any
    /// time zone; for example, 1700000000 gives the local date of that second.
    /// </summary>
    static string Day(int time, string format) { return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime.ToString(format); }

    [Fact]
    public void TwoMailsAreListedDeletingTheSelectedOneSendsItsIdAndTheReplyRemovesItNoneSelectedSendsNothing() {
        // There are two rules: 25/1 lists the two mails, and a delete request (25/3) is answered
        // with result 0, which the test treats as a success that removes the mail.
        using (GameRun run = OpenMail("25 1 -> 25 1 h:2 " + Plain + " " + Read + "\n25 3 -> 25 3 b:0")) {
            Assert.Equal(new[] { "描述1", Day(1700000000, "yyyy.MM.dd"), "描述2", Day(1700090000, "yyyy.MM.dd") },
                new[] { GameRun.Label(Panel + "MailListPanel/101/titleStyle"), GameRun.Label(Panel + "MailListPanel/101/timeStyle"),
                    GameRun.Label(Panel + "MailListPanel/102/titleStyle"), GameRun.Label(Panel + "MailListPanel/102/timeStyle") });

            run.Do("send SelectMailClickHandle 102");
            run.Do("send DeleteMailClickHandle");
            run.Until(() => !Rows(run).Contains("描述2"));
            // `Single` proves exactly one delete went out; its payload is a short count (1)
            // followed by one int id per mail (102).
            Read_Cache sent = GameRun.Payload(run.Got(25, 3).Single());
            Assert.Equal(1, sent.ReadShort());
            Assert.Equal(102, sent.ReadInt());
            Assert.Contains("描述1", Rows(run));
            // The reply drops 102 from the client's dictionary as well as from the drawn rows.
            Assert.Equal(new[] { 101 }, ClientSocketData.mail_Data.mailList_Read.mailDic.Keys.ToArray());

            // The successful delete cleared the selection, so a second delete only shows a tip;
            // the 0.3 s wait gives a late send time to show up before the count is checked.
            run.Do("send DeleteMailClickHandle");
            Assert.Equal("请选择要删除的邮件", GameRun.Label("TipWindow/text"));
            run.Wait(0.3);
            Assert.Single(run.Got(25, 3));
        }
    }

    [Fact]
    public void TheFirstMailOpensEachUnreadOneIsReadOnceCountsFollowVipMailsShowTheirButtonAndRewardsAreTaken() {
        // The claim request 25/4 is answered with result 0 and the claimed mail id 101.
        using (GameRun run = OpenMail("25 1 -> 25 1 h:3 " + Claimable + " " + Vip + " " + Read + "\n25 4 -> 25 4 b:0 i:101")) {
            // Opening the panel selects the first mail, the unread 101, and sends one 25/2 request
            // carrying its id.
            run.Until(() => run.Got(25, 2).Length == 1);
            Assert.Equal(101, GameRun.Payload(run.Got(25, 2)[0]).ReadInt());
            Assert.Equal(new[] { "    content1", "描述1", Day(1700000000, "yyyy-MM-dd"), Day(1700000000, "HH:mm:ss") },
                new[] { GameRun.Label(Panel + "contentTxt"), GameRun.Label(Panel + "styleTitle"), GameRun.Label(Panel + "DataTitle"), GameRun.Label(Panel + "TimeTitle") });
            // All three badges show 1 because 101 has just been read and only 103 is still unread.
            Assert.Equal(new[] { "1", "1", "1" }, new[] { GameRun.Label(Panel + "NoSee/txt"),
                GameRun.Label("IntelligencePanel/ChooseButton/Mail/NoSee/txt"), GameRun.Label("MainPane/Right-Btns/newsBtn/NoSee/txt") });
            string rewards = run.Do("show " + Panel + "RewardPanel");
            Assert.Contains("rewardTxt [label \"X50\"]\n    icon [sprite icon1129]", rewards);
            Assert.Contains("rewardTxt [label \"X3\"]\n    icon [sprite icon1131]", rewards);
            Assert.True(GameRun.Anchor.Find(Panel + "getBtn").GetComponent<BoxCollider>().enabled);

            // Opening the unread 103 sends the second 25/2 request and leaves no unread mail, so
            // the badges hide.
            run.Do("send SeeMailClickHandle 103");
            run.Until(() => run.Got(25, 2).Length == 2);
            Assert.Equal("    您的VIP还剩3天", GameRun.Label(Panel + "contentTxt"));
            Assert.True(Active(Panel + "VipRenewBtn"));
            Assert.False(Active(Panel + "getBtn"));
            Assert.False(Active("MainPane/Right-Btns/newsBtn/NoSee"));
            Assert.False(Active(Panel + "NoSee"));
            run.Do("send SeeMailClickHandle 102");
            Assert.False(Active(Panel + "VipRenewBtn"));
            // Neither the read 102 nor the already-read 101 sends anything, so the ids stay [101,
            // 103].
            run.Do("send SeeMailClickHandle 101");
            run.Wait(0.3);
            Assert.Equal(new[] { 101, 103 }, run.Got(25, 2).Select(r => GameRun.Payload(r).ReadInt()).ToArray());

            // The button's label and its collider change at once, before the reply arrives; the
            // 25/4 reply then sets goodState to 2 in the stored mail.
            run.Do("send getMailRewardClickHandle");
            Assert.Equal("已领取", GameRun.Label(Panel + "getBtn/txt"));
            Assert.False(GameRun.Anchor.Find(Panel + "getBtn").GetComponent<BoxCollider>().enabled);
            run.Until(() => ClientSocketData.mail_Data.mailList_Read.mailDic[101].goodState == 2);
            Assert.Equal(101, GameRun.Payload(run.Got(25, 4).Single()).ReadInt());

            run.Do("send MailPanelCloseBtnClick");
            run.Wait(0.1);
            Assert.DoesNotContain("MailPanel", run.Do("show IntelligencePanel"));
        }
    }

    [Fact]
    public void AnUnclaimedAttachmentAsksFirstSelectAllSendsEveryIdAndAFailedDeleteKeepsMailsAndSelection() {
        // The delete reply here is result 1, which the test treats as a failure.
        using (GameRun run = OpenMail("25 1 -> 25 1 h:2 " + Claimable + " " + Read + "\n25 3 -> 25 3 b:1")) {
            run.Do("send SelectMailClickHandle 101");
            // Mail 101 still holds an unclaimed attachment, so delete asks for confirmation first
            // and nothing is sent until OK is pressed.
            run.Do("send DeleteMailClickHandle");
            Assert.Equal("领取并删除?", GameRun.Label("TipWindow/text"));
            run.Wait(0.3);
            Assert.Empty(run.Got(25, 3));
            run.Do("send TipCancelClick");
            run.Do("send SelectAllBtnClickHandle");
            run.Do("send DeleteMailClickHandle");
            run.Do("send TipOkClick");
            run.Until(() => ClientSocketData.mail_Data.mailDelete_Read.result == 1);
            Read_Cache sent = GameRun.Payload(run.Got(25, 3).Single());
            // The payload is the count 2 followed by the ids in list order.
            Assert.Equal(new[] { 2, 101, 102 }, new[] { sent.ReadShort(), sent.ReadInt(), sent.ReadInt() });
            // After the failed result, both mails remain and the earlier selection of 102 is still
            // shown.
            Assert.Equal(2, ClientSocketData.mail_Data.mailList_Read.mailDic.Count);
            Assert.Contains("描述2", Rows(run));
            Assert.True(Active(Panel + "MailListPanel/102/SelectItem/selectIcon"));
        }
    }
}
