/*
 * Exercises the friend window: the invite code, the reward chests for each invited friend,
 * pressing and claiming a chest, and entering another player's code. Open resets friend_Data and
 * enters the game with the given replies. Its entry callback waits for the 24/3 invite code, then
 * opens the window at a tab and waits for that tab to render. Each test appends its own claim
 * (24/8) and code (24/9) replies to the shared Invites script. Chest finds a chest by row and
 * chest number, and Clickable reads whether its BoxCollider takes taps.
 */
using UnityEngine;
using Xunit;

public class FriendTests {
    // entering: two friend invitations waiting (24/2), the invite info (24/3): code 12345, two invited
    // friends, Ann (501) with chests 1 opened, 2 claimable, 3-5 not yet, Bob (502) with chest 3 claimable
    const string Invites = "10 4 -> 24 2 h:2\n10 4 -> 24 3 i:12345 b:0 h:2"
        + " i:501 s:Ann i:3 b:3 h:5 i:1 b:2 i:2 b:1 i:3 b:0 i:4 b:0 i:5 b:0"
        + " i:502 s:Bob i:4 b:1 h:5 i:1 b:0 i:2 b:0 i:3 b:1 i:4 b:0 i:5 b:0\n";

    const string Panel = "FriendPanel/InviteFriendPanel";

    /// <summary>Into the game with the replies given, then the friend window opened at that tab.</summary>
    static GameRun Open(string replies, int tab) {
        // Without this reset, a code left by an earlier run would satisfy the length wait at once.
        ClientSocketData.friend_Data = new Friend_Data();
        return GameRun.EnterGame(replies, run => {
            run.Until(() => ClientSocketData.friend_Data.inviteCode_Read.len > 0);
            run.Do("send OpenFriendView " + tab);
            // Tab 0 is ready when FriendInfoPanel appears; any other tab is ready when the
            // inviteCode label does.
            run.Until(() => run.Do("show FriendPanel").Contains(tab == 0 ? "FriendInfoPanel" : "inviteCode"));
        });
    }

    static Transform Chest(int row, int chest) {
        return GameRun.Anchor.Find(Panel + "/ItemListPanel/" + row + "/Rewards" + chest);
    }

    static bool Clickable(Transform t) { return t.GetComponent<BoxCollider>().enabled; }

    [Fact]
    public void TheInviteTabShowsTheCodeAndChestsAndATypedCodeIsSentAs24_9ButOneWithLettersIsNot() {
        using (GameRun run = Open(Invites + "24 9 -> 24 9 b:0\n", 1)) {
            Assert.Equal("12345", GameRun.Label(Panel + "/inviteCode"));
            // The two waiting invitations from the 24/2 reply turn on NewMassage.
            Assert.True(GameRun.Anchor.Find("FriendPanel/NewMassage").gameObject.activeSelf);
            // Row 9 has no friend behind it and shows a placeholder name, so the list keeps rows
            // beyond the two friends.
            Assert.Equal(new[] { "Ann", "Bob", "?????" }, new[] { GameRun.Label(Panel + "/ItemListPanel/0/FriendName"),
                GameRun.Label(Panel + "/ItemListPanel/1/FriendName"), GameRun.Label(Panel + "/ItemListPanel/9/FriendName") });
            Assert.Equal(0.5f, GameRun.Anchor.Find(Panel + "/ItemListPanel/0/activeprogress/plan").GetComponent<UISprite>().fillAmount);
            // Ann's chest 1 (b:2) shows the open sprite with its collider off. Chest 2 (b:1) shows
            // the circle and a tappable bg, and chest 3 (b:0) has a bg that cannot be tapped.
            Assert.Equal("_open", Chest(0, 1).Find("bg").GetComponent<UISprite>().spriteName);
            Assert.False(Clickable(Chest(0, 1)));
            Assert.True(Chest(0, 2).Find("circle").gameObject.activeSelf);
            Assert.True(Clickable(Chest(0, 2).Find("bg")));
            Assert.False(Clickable(Chest(0, 3).Find("bg")));
            Assert.Equal("描述5", GameRun.Label(Panel + "/ItemListPanel/9/Rewards5/contidion"));
            // the entry panel shows the code's reward: invitation 6, 20 gems and 500 money
            Assert.Contains("num0 [sprite num_2]\n    num1 [sprite num_0]\n", run.Do("show GetRewardsPanel/Rewards1"));
            // Amounts are drawn digit by digit as sprites: 20 becomes num_2 and num_0, and 500
            // becomes num_5, num_0 and num_0.
            Assert.Contains("num0 [sprite num_5]\n    num1 [sprite num_0]\n    num2 [sprite num_0]\n", run.Do("show GetRewardsPanel/Rewards2"));

            // A code containing a letter is refused on the client with a tip; the single 24/9
            // request checked later proves it never reached the server.
            run.Do("type GetRewardsPanel/Input 12a");
            run.Do("send GetReward");
            Assert.Equal("邀请码输入有误", GameRun.Label("TipWindow/text"));
            // The tip is dismissed before the next code is typed.
            run.Do("send TipOkClick");
            run.Do("type GetRewardsPanel/Input 777");
            run.Do("send GetReward");
            run.Until(() => GameRun.Anchor.Find("WindWorlds") != null);
            Assert.Equal("成功领取奖励", GameRun.Label("WindWorlds/text"));
            Assert.Single(run.Got(24, 9));
            Assert.Equal(777, GameRun.Payload(run.Got(24, 9)[0]).ReadInt());
            // The b:0 reply records the claim under a PlayerPrefs key ending in the player id
            // 1001, and the entry panel goes away within 2 seconds.
            Assert.Equal(1, PlayerPrefs.GetInt("haveGetRewards1001"));
            run.Until(() => GameRun.Anchor.Find("GetRewardsPanel") == null, 2);
        }
    }

    [Fact]
    public void PressingAChestShowsItsRewardAndClaimingItSends24_8AndOpensItWithTheResourcesFlying() {
        using (GameRun run = Open(Invites + "24 8 -> 24 8 b:0 i:3\n", 1)) {
            // Bob's third chest, tapped as the Player does: its index (2) comes from the row prefab
            Transform chest = Chest(1, 3), bg = chest.Find("bg");
            string at = " @SystemRoot/Anchor/" + Panel + "/ItemListPanel/1/Rewards3";
            // The @ suffix sends the message as if from that chest. The press scales RewardsInfo
            // to one and shows the chest's reward X3, and the release scales it back to zero.
            run.Do("send PressAtRewards" + at);
            Transform info = GameRun.Anchor.Find(Panel + "/RewardsInfo");
            Assert.Equal(Vector3.one, info.localScale);
            Assert.Equal("X3", GameRun.Label(Panel + "/RewardsInfo/Rewards1/num"));
            run.Do("send RealeaseAtRewards" + at);
            Assert.Equal(Vector3.zero, info.localScale);

            run.Do("send GetRewards" + at + "/bg");
            run.Until(() => bg.GetComponent<UISprite>().spriteName == "_open");
            // The claim carries Bob's id 502 and then chest number 3.
            Read_Cache claim = GameRun.Payload(run.Got(24, 8)[0]);
            Assert.Equal(502, claim.ReadInt());
            Assert.Equal(3, claim.ReadInt());
            // After the claim the circle goes off and the rotation tween stops. The piao layer
            // shows and hides again within 2 s, and the open effect appears within 1 s.
            Assert.False(chest.Find("circle").gameObject.activeSelf);
            Assert.False(bg.GetComponent<TweenRotation>().enabled);
            Assert.True(GameRun.Anchor.Find(Panel + "/piao").gameObject.activeSelf);
            run.Until(() => run.Do("show " + Panel + "/ItemListPanel/1/Rewards3/openEffect").Contains("effect1040_01"), 1);
            run.Until(() => !GameRun.Anchor.Find(Panel + "/piao").gameObject.activeSelf, 2);
        }
    }

    [Fact]
    public void ARefusedClaimLeavesTheChestAndAnUnknownCodeKeepsTheEntryPanel() {
        using (GameRun run = Open(Invites + "24 8 -> 24 8 b:1 i:0\n24 9 -> 24 9 b:1\n", 1)) {
            Transform bg = Chest(0, 2).Find("bg");
            // This calls GetRewards directly on the anchor with Ann's claimable chest, as a tap
            // would.
            Scene.Anchor.SendMessage("GetRewards", bg.gameObject);
            run.Do("type GetRewardsPanel/Input 778");
            run.Do("send GetReward");
            run.Until(() => GameRun.Anchor.Find("TipWindow") != null);
            Assert.Equal("邀请码不存在!", GameRun.Label("TipWindow/text"));
            Assert.Single(run.Got(24, 8));
            // After the refusal (b:1) the chest keeps its empty sprite name and its circle.
            Assert.Equal("", bg.GetComponent<UISprite>().spriteName);
            Assert.True(Chest(0, 2).Find("circle").gameObject.activeSelf);
            // Waiting past a second shows that the entry panel stays open after a refused code and
            // that no claim flag was saved.
            run.Wait(1.2);
            Assert.NotNull(GameRun.Anchor.Find("GetRewardsPanel"));
            Assert.Equal(0, PlayerPrefs.GetInt("haveGetRewards1001"));
        }
    }

    [Fact]
    public void TheFriendTabOpensFriendInfoSwitchingShowsInvitesWithNoEntryPanelOnceACodeIsInAndShareLoadsOnce() {
        // the code was entered on another device: isInput 1
        using (GameRun run = Open("10 4 -> 24 3 i:12345 b:1 h:1 i:501 s:Ann i:3 b:1 h:5 i:1 b:0 i:2 b:0 i:3 b:0 i:4 b:0 i:5 b:0\n", 0)) {
            Transform tabs = GameRun.Anchor.Find("FriendPanel/ChooseButton");
            Assert.DoesNotContain("NewMassage", run.Do("show FriendPanel"));
            Assert.True(tabs.Find("FriendInfo/FriendInfo").GetComponent<UIToggle>().isChecked);
            // The selected tab's label has a red channel of 234/255; the deselected one drops to
            // 0.
            Assert.Equal(234f / 255f, tabs.Find("FriendInfo/name").GetComponent<UILabel>().color.r);
            run.Do("send ChooseFriend 1");
            // Switching to the invite tab hides FriendInfoPanel with a zero scale.
            Assert.Equal(Vector3.zero, GameRun.Anchor.Find("FriendPanel/FriendInfoPanel").localScale);
            Assert.Equal(0f, tabs.Find("FriendInfo/name").GetComponent<UILabel>().color.r);
            Assert.Equal("12345", GameRun.Label(Panel + "/inviteCode"));
            Assert.False(GameRun.Anchor.Find("GetRewardsPanel").gameObject.activeSelf);

            run.Do("send OpenInvitePanel");
            GameObject share = GameRun.Anchor.Find("invitePanel").gameObject;
            run.Do("send OpenInvitePanel");
            // A second OpenInvitePanel reuses the share panel already loaded instead of loading
            // another.
            Assert.Same(share, GameRun.Anchor.Find("invitePanel").gameObject);
            run.Do("send CloseShareView");
            run.Do("send CloseFriendView");
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("invitePanel"));
            Assert.Null(GameRun.Anchor.Find("FriendPanel"));
            // Closing the friend view also turns off the main mask.
            Assert.False(GameRun.Anchor.Find("MainPane/maskBg").gameObject.activeSelf);
        }
    }
}
