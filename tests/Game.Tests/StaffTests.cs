/*
 * Tests the staff roster read, the boss training panel, promotion, the staff request formats, and
 * the talk bubbles and head markers that follow a staff in the scene. Enter sends the figures with
 * a given company level and 50000 fund, then the two-staff roster and its angel time, waits for
 * both staff, and opens the boss training panel. Item and Active read rows and objects under that
 * panel. Several tests fill the reply objects in ClientSocketData.staffData by hand and then fire
 * the handler by name, checking how each result value is handled without a server round trip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StaffTests {
    // the roster asked on entering: the boss 5001 (base 101, grade 1, levels 3/2/1, exp 10/20/30, one skill, no equip)
    // and the designer 5002 (exp 7/8/9, two skills, one equip), then the designer's angel time
    const string Roster = "12 1 -> 12 1 h:2 i:5001 i:101 h:0 b:1 b:0 b:0 i:0 h:3 h:2 h:1 i:10 i:20 i:30 h:1 i:1 h:0"
        + " i:5002 i:2 h:1 b:1 b:2 b:1 i:60 h:4 h:5 h:6 i:7 i:8 i:9 h:2 i:2 i:3 h:1 i:77\n12 1 -> 12 8 h:1 i:5002 b:1 i:900\n";

    /// <summary>
    /// Path prefix of the boss training panel, shared by every lookup below.
    /// </summary>
    const string Foster = "BossFosterPanel/BossFoster/";

    /// <summary>
    /// companyLevel caps how far an ability can be trained and gates promotion, so each test picks
    /// its own.
    /// </summary>
    static GameRun Enter(string replies, int companyLevel) {
        return GameRun.EnterGame("10 4 -> " + GameRun.Figures(companyLevel, 50000) + Roster + replies, run => {
            run.Until(() => MainScripts.playDataManage.company.staffList.Count == 2);
            run.Do("send OpenBossFoster");
        });
    }

    /// <summary>
    /// Label under the given training row, counted from 0.
    /// </summary>
    static string Item(int i, string path) { return GameRun.Label(Foster + "FosterPanel/FosterList/FosterItem" + i + "/" + path); }

    static bool Active(string path) { return GameRun.Anchor.Find(Foster + path).gameObject.activeSelf; }

    [Fact]
    public void ABossTrainingSendsTheBossAndItemOnceAndItsResultShowsTheNewAbilityAndAPartner() {
        // On 10/4 a 24/1 friend list with one friend (id 900, "Rival"); on 12/2 a training result
        // that raises the first ability to level 4.
        using (GameRun run = Enter("10 4 -> 24 1 h:1 i:900 s:Rival\n12 2 -> 12 2 b:0 i:5001 h:1 h:4 b:0 b:3 h:0\n", 5)) {
            // the roster read both entries fully, each with its own counts
            StaffTemplate[] roster = ClientSocketData.staffData.stafflist_Read.staffList;
            Assert.Equal(new[] { 1 }, roster[0].skillList);
            Assert.Empty(roster[0].equipList);
            // The second entry's tokens read into these fields in this order, with h tokens as
            // shorts and b tokens as bytes.
            Assert.Equal(new object[] { 5002, 2, (short)1, (byte)1, (byte)2, (byte)1, 60, (short)4, (short)5, (short)6, 7, 8, 9 },
                new object[] { roster[1].m_serialId, roster[1].m_baseid, roster[1].m_index, roster[1].m_state, roster[1].m_enterPos,
                    roster[1].specialtype, roster[1].recoverTime, roster[1].m_lvOne, roster[1].m_lvTwo, roster[1].m_lvThree,
                    roster[1].m_exp1, roster[1].m_exp2, roster[1].m_exp3 });
            Assert.Equal(new[] { 2, 3 }, roster[1].skillList);
            Assert.Equal(new[] { 77 }, roster[1].equipList);
            // The angel time comes from the 12/8 reply read after the roster, so the run waits for
            // it.
            run.Until(() => MainScripts.playDataManage.company.staffList[5002].AngelSurTime == 900);
            // each staff stands in the scene; the one with angel time has its marker
            Assert.Equal(new[] { 5001, 5002 }, MainScripts.playDataManage.company.sceneStaffList.Keys.OrderBy(k => k));
            // The scene role holds the same Staff instance as the company list, so changes to one
            // show in the other.
            Assert.Same(MainScripts.playDataManage.company.staffList[5002], MainScripts.playDataManage.company.sceneStaffList[5002].staff);
            Assert.NotNull(GameRun.Anchor.Find("staffHeadAngel5002"));
            Assert.Null(GameRun.Anchor.Find("staffHeadAngel5001"));

            Assert.Equal("老板", GameRun.Label(Foster + "FosterPanel/StaffHead/staffName"));
            // The 50000 fund is shown in ten thousands, as 5万.
            Assert.Equal("5万", GameRun.Label(Foster + "vaule/gold/num"));
            // Row 0 level 3 is the boss's first level h:3 from the roster.
            Assert.Equal(new[] { "3", "魅力", "[000000]26", "28", "2880" },
                new[] { Item(0, "Lv"), Item(0, "info/name"), Item(0, "info/nowVaule"), Item(0, "info/nextVaule"), Item(0, "Button/cost") });
            Assert.True(Active("FosterPanel/FosterList/FosterItem0/Button"));

            // Event 1 trains row 0 and goes out as the short 1 after the boss's id.
            run.Do("send FosterBossHandle_Event 1");
            run.Until(() => Item(0, "Lv") == "4");
            // Single checks that the one press sent exactly one request.
            Read_Cache sent = GameRun.Payload(Assert.Single(run.Got(12, 2)));
            Assert.Equal(5001, sent.ReadInt());
            Assert.Equal((short)1, sent.ReadShort());
            Assert.Equal(new[] { "[000000]28", "30", "5625" }, new[] { Item(0, "info/nowVaule"), Item(0, "info/nextVaule"), Item(0, "Button/cost") });
            // Only the trained row changes; row 1 keeps the roster's h:2.
            Assert.Equal("2", Item(1, "Lv"));

            // the new partner: the first random friend, whose id the button carries to 24/2
            Assert.True(Active("Addfriend"));
            Assert.Equal("Rival", GameRun.Label(Foster + "Addfriend/themeName"));
            // The button's index carries the friend id 900 to the 24/2 request.
            run.Do("send SendAddFriend_Boss " + GameRun.Anchor.Find(Foster + "Addfriend/Button").GetComponent<UIGameButtonMessage>().index);
            run.Until(() => run.Got(24, 2).Length == 1);
            Assert.Equal(900, GameRun.Payload(run.Got(24, 2)[0]).ReadInt());
            // Sending the request hides the partner offer.
            Assert.False(Active("Addfriend"));
        }
    }

    [Fact]
    public void TrainingWaitsForItsReplyOnlyResultZeroCountsUnlocksShowAndPromotionFollowsTheGrade() {
        // The 12/6 promotion reply gives the boss new base id 102.
        using (GameRun run = Enter("12 6 -> 12 6 b:0 i:5001 i:102\n", 10)) {
            Assert.Equal("X100", GameRun.Label(Foster + "button/jinxiu/jinxiu/num"));
            Assert.Equal("250", GameRun.Label(Foster + "FosterPanel/StaffHead/info/abilty0/num"));

            // a second press while the first waits sends nothing
            run.Do("send FosterBossHandle_Event 2");
            run.Do("send FosterBossHandle_Event 2");
            run.Until(() => run.Got(12, 2).Length > 0);
            // The extra wait gives any second request time to arrive before the count is checked.
            run.Wait(0.3);
            Assert.Single(run.Got(12, 2));

            Staff_Data.StaffFoster_Read result = ClientSocketData.staffData.staffFoster_Read;
            // Result 1 is a failure: the handler changes nothing, so row 1 stays at 2.
            result.m_result = 1; result.m_serialId = 5001; result.m_foster = 2; result.m_Lv = 9;
            run.Do("send FosterSuccessHandle");
            Assert.Equal("2", Item(1, "Lv"));
            // another staff's result changes its data, not the boss panel
            result.m_result = 0; result.m_serialId = 5002;
            run.Do("send FosterSuccessHandle");
            Assert.Equal(9, MainScripts.playDataManage.company.staffList[5002].attributeList[StaffAbility.Math].lv);
            Assert.Equal("2", Item(1, "Lv"));
            // the boss's, with a burst and a type unlocked
            result.m_serialId = 5001; result.m_Flag = 2; result.m_deblockingType = 1; result.m_deblockingId = 1;
            run.Do("send FosterSuccessHandle");
            run.Wait(0.1);
            Assert.Equal("9", Item(1, "Lv"));
            Assert.Contains(GameRun.Anchor.Find(Foster + "baojiEffect").Cast<Transform>(),
                t => t.name == "effect1036_02" && t.GetComponent<EffectHandle>().Auto_Destroy);
            Assert.Equal("    老板灵光一闪，为公司解锁了新类型：“名称1”", GameRun.Label(Foster + "unlockTheme/info"));

            // promotion: grade 2 needs company level 20, the next bonus is 500
            run.Do("send SendBossUp");
            // Base id 102 raises ability0's bonus from 250 to 500.
            run.Until(() => GameRun.Label(Foster + "FosterPanel/StaffHead/info/abilty0/num") == "500");
            Assert.Equal(5001, GameRun.Payload(Assert.Single(run.Got(12, 6))).ReadInt());
            // With company level 10 below the 20 that grade 2 needs, the promotion button shows
            // the requirement and its count group is hidden.
            Assert.Equal("公司20级才可进修", GameRun.Label(Foster + "button/jinxiu/jinxiuBtn/Label"));
            Assert.False(Active("button/jinxiu/jinxiu"));
            Assert.Equal("[000000]52", Item(0, "info/nowVaule"));

            // a full grade says so; an ability at the company level can't be trained
            Staff boss = MainScripts.playDataManage.company.staffList[5001];
            // Base id 104 is a full grade, and Charm at 10 equals the company level, so it can't
            // be trained further.
            boss.SetBaseId(104);
            boss.attributeList[StaffAbility.Charm].lv = 10;
            // Reopening redraws the panel from the changed data.
            run.Do("send OpenBossFoster");
            Assert.Equal("已满级", GameRun.Label(Foster + "button/jinxiu/jinxiuBtn/Label"));
            Assert.False(Active("FosterPanel/StaffHead/info"));
            Assert.True(Active("FosterPanel/FosterList/FosterItem0/DonUp"));
            Assert.False(Active("FosterPanel/FosterList/FosterItem0/Button"));

            // Closing removes the panel object itself, not just hides it.
            run.Do("send CloseBossFosterPanel");
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("BossFosterPanel"));
        }
    }

    [Fact]
    public void TheStaffRequestsCarryTheirFieldsInOrderPostingRepliesQueueAndAFiringReplyReadsItsResult() {
        // Both 12/3 lines answer the single posting request, and 12/5 answers firing.
        using (GameRun run = Enter("12 3 -> 12 3 b:0 i:5002 b:2 b:1\n12 3 -> 12 3 b:0 i:5001 b:1 b:0\n12 5 -> 12 5 b:1 h:1 i:5002\n", 1)) {
            Staff_Data data = ClientSocketData.staffData;
            // Each Send writes its request into the game socket's write cache.
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            // The queue is cleared so that the count below sees only the replies to the request
            // sent here.
            data.staffEnterQueue.Clear();
            data.staffEnter_Write.m_staffId = 5002; data.staffEnter_Write.m_enterPos = 2;
            data.staffEnter_Write.Send(cache);
            data.staffSkillUp_Write.m_staffId = 5002; data.staffSkillUp_Write.m_SkillId = 3;
            data.staffSkillUp_Write.Send(cache);
            data.staffStaffFire_Write.m_len = 2; data.staffStaffFire_Write.fireStaffArray = new[] { 5001, 5002 };
            data.staffStaffFire_Write.Send(cache);
            data.staffRefresh_Write.m_staffid = 5002; data.staffRefresh_Write.len = 1; data.staffRefresh_Write.lockSkillArray = new[] { 2 };
            data.staffRefresh_Write.Send(cache);
            // The refresh request is written last, so once it arrives the earlier three have too.
            run.Until(() => run.Got(12, 7).Length == 1 && data.staffEnterQueue.Count == 2 && data.staffFire_Read.fireStaffArray != null);
            Assert.Equal(1, data.staffFire_Read.m_result);
            // The 12/5 reply b:1 h:1 i:5002 reads as result 1 with one fired id, 5002.
            Assert.Equal(new[] { 5002 }, data.staffFire_Read.fireStaffArray);

            // The roster request 12/1 carries no payload, so its frame is the header alone.
            Assert.Equal(Write_Cache.HEAD_LENGTH, run.Got(12, 1)[0].Frame.Length);
            Read_Cache post = GameRun.Payload(run.Got(12, 3)[0]), skill = GameRun.Payload(run.Got(12, 4)[0]);
            Read_Cache fire = GameRun.Payload(run.Got(12, 5)[0]), refresh = GameRun.Payload(run.Got(12, 7)[0]);
            // Each count field is a short followed by that many ints: fire has 2 then 5001 and
            // 5002, refresh has 1 then 2.
            Assert.Equal(new object[] { 5002, (byte)2, 5002, 3, (short)2, 5001, 5002, 5002, (short)1, 2 },
                new object[] { post.ReadInt(), post.ReadByte(), skill.ReadInt(), skill.ReadInt(), fire.ReadShort(), fire.ReadInt(), fire.ReadInt(),
                    refresh.ReadInt(), refresh.ReadShort(), refresh.ReadInt() });

            // each posting reply keeps its own values, in arrival order
            Staff_Data.StaffEnter_Read first = data.staffEnterQueue.Dequeue(), second = data.staffEnterQueue.Dequeue();
            Assert.Equal(new object[] { 5002, (byte)2, (byte)1, 5001, (byte)1, (byte)0 },
                new object[] { first.m_staffId, first.m_enterPos, first.m_state, second.m_staffId, second.m_enterPos, second.m_state });
        }
    }

    [Fact]
    public void ATalkBubbleStaysItsTimeAndMarkersFollowTheirRoleUntilItGoes() {
        // Only the roster is sent, so the angel marker for 5002 comes from its recoverTime (60)
        // rather than from a 12/8 reply.
        using (GameRun run = GameRun.EnterGame(Roster)) {
            run.Until(() => GameRun.Anchor.Find("staffHeadAngel5002") != null);
            Role role = MainScripts.playDataManage.company.sceneStaffList[5002];
            Transform angel = GameRun.Anchor.Find("staffHeadAngel5002");
            run.Do("add StaffHeadShow head");
            role.transform.position = new Vector3(0.5f, 0.25f, 3);
            // The head display is tied to the role's transform and follows it until the role is
            // gone.
            GameObject.Find("head").GetComponent<StaffHeadShow>().SetRole(role.transform);

            RoleTalk talk = GameRun.Anchor.GetComponent<RoleTalk>();
            // The bubble is set to last 0.3 seconds.
            talk.ShowTalk(role, "Hi", 0.3f);
            run.Wait(0.1);
            Assert.Equal("Hi", GameRun.Label("talkPanel/talkLabel"));
            ScencShow scene = MainScripts.GetScencRoot.GetComponent<ScencShow>();
            Vector3 screen = scene.camera.WorldToScreenPoint(role.transform.position);
            // The marker position is the role's point projected to the screen by the scene camera
            // and then back into the world by the UI camera at depth 0.
            Vector3 over = scene.UIcamera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0));
            Assert.Equal(over, GameObject.Find("head").transform.position);
            Assert.Equal(over, angel.position);
            Assert.Equal(0.5f, angel.Find("pan").GetComponent<UISprite>().fillAmount, 3);
            // By now 0.9 seconds have passed, past the bubble's 0.3, so its panel is gone.
            run.Wait(0.8);
            Assert.Null(GameRun.Anchor.Find("talkPanel"));

            talk.ShowTalk(role, "One", 5f, 1);
            talk.ShowTalk(role, "Two", 5f);
            run.Wait(0.1);
            // With "One" shown using a last argument of 1 and "Two" shown after it, the talk panel
            // reads depth 2.
            Assert.Equal(2, GameRun.Anchor.Find("talkPanel").GetComponent<UIPanel>().depth);
            talk.CleanTalk();
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("talkPanel"));

            // Destroying the role removes both the head display and the angel marker that followed
            // it.
            Object.Destroy(role.gameObject);
            run.Wait(0.1);
            Assert.Null(GameObject.Find("head"));
            Assert.Null(GameRun.Anchor.Find("staffHeadAngel5002"));
        }
    }
}
