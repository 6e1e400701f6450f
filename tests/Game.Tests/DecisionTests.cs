/*
 * Checks that the decision and achievement replies are parsed into the static Decision_Data and
 * Achieve_Data, and that the engine, research and award buttons send the expected requests.
 * Replies arrive on their own time, so each test first polls run.Until on the last field it needs.
 * The constructor installs fresh data objects because xUnit builds a new instance for every test,
 * and the statics would otherwise keep an earlier run's replies. The last test covers the
 * explanation window, which keeps its first entry while it stays open.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DecisionTests {
    // the replies are kept in statics; a run starts with none
    public DecisionTests() {
        ClientSocketData.decisionData = new Decision_Data();
        ClientSocketData.achieveData = new Achieve_Data();
    }

    static Decision_Data Decision { get { return ClientSocketData.decisionData; } }

    [Fact]
    public void TheListsAndAchievementsSentOnEntryAreReadInFullEachInItsOwnOrder() {
        // on entry: types and themes (16/0), new ones (16/1), what can be researched (16/5); the achievement
        // request sent on entry (21/0) gets two achievements out of id order
        using (GameRun run = GameRun.EnterGame("10 4 -> 16 0 h:2 i:30 i:10 h:3 h:3 h:1 h:2\n"
            + "10 4 -> 16 1 h:1 i:11 h:1 h:4 h:1 i:2\n10 4 -> 16 5 h:1 i:6 h:2 i:40 i:41\n"
            + "21 0 -> 21 0 h:2 i:5 l:100 b:1 i:2 l:50 b:2\n")) {
            // Two separate reply streams must both land: the last decision list (16/5) and the
            // achievement list.
            run.Until(() => Decision.canUseTypeOrThemeResearch_Read.ThemeList.Count == 2
                && ClientSocketData.achieveData.achieveInfo_Read.achieveList != null);
            Decision_Data.TypeAndThemeList_Read list = Decision.typeAndThemeList_Read;
            Assert.Equal(new[] { 30, 10 }, list.ThemeList);
            // In 16/0 the themes come first (h:2 i:30 i:10), followed by the types as shorts (h:3
            // then 3, 1, 2), each kept in arrival order.
            Assert.Equal(new short[] { 3, 1, 2 }, list.TypeList);
            Decision_Data.NewTypeOrChannel_Read news = Decision.newTypeOrChannel_Read;
            Assert.Equal(new object[] { 11, (short)4, 2 }, new object[] { news.NewThemeList.Single(), news.NewTypeList.Single(), news.NewChannelList.Single() });
            // The 16/5 reply lists types before themes: h:1 i:6, then h:2 i:40 i:41.
            Assert.Equal(new[] { 6 }, Decision.canUseTypeOrThemeResearch_Read.TypeList);
            Assert.Equal(new[] { 40, 41 }, Decision.canUseTypeOrThemeResearch_Read.ThemeList);
            // The achievements are sent as id 5 and then id 2, but they are stored sorted by id,
            // so "2 50 2" comes first.
            Assert.Equal(new[] { "2 50 2", "5 100 1" },
                ClientSocketData.achieveData.achieveInfo_Read.achieveList.Select(a => a.id + " " + a.value + " " + a.status));
        }
    }

    [Fact]
    public void TheEngineResearchAndAwardButtonsSendWholeFramesAndTheirRepliesAreRead() {
        // The 21/1 request is answered twice: first with the award result, then with a 21/2 reply
        // announcing achievement 9.
        using (GameRun run = GameRun.EnterGame("16 2 -> 16 2 i:4\n16 3 -> 16 3 b:3\n16 4 -> 16 4 b:2\n"
            + "21 1 -> 21 1 b:5 i:3 l:7 b:1\n21 1 -> 21 2 i:9\n")) {
            // opening the promotion choice asks the engine info
            run.Do("send OpenPopularizeSelectHandle");
            run.Until(() => Decision.engineInfo_Read.CurrentEnergyId == 4);
            // the buttons of the engine, research and achievement screens
            run.Do("send EngineUpgrade");
            run.Do("send TypeOrThemeResearch 77");
            run.Do("send GetAward 5");
            // This waits on the later of the two 21/1 replies, after which every earlier reply has
            // been read.
            run.Until(() => ClientSocketData.achieveData.newAchive_Read.id == 9);
            // EngineUpgrade takes no argument, and its frame is 8 bytes in all. The research frame
            // opens with a 32-bit 4, and its payload holds the id 77.
            Assert.Equal(8, run.Got(16, 3).Single().Frame.Length);
            ScriptServer.Request research = run.Got(16, 4).Single();
            Assert.Equal(4, BitConverter.ToInt32(research.Frame, 0));
            Assert.Equal(77, GameRun.Payload(research).ReadInt());
            // the next request is still read in step
            Assert.Equal(5, GameRun.Payload(run.Got(21, 1).Single()).ReadInt());
            Assert.Equal(3, Decision.engineUpgrade_Read.result);
            Assert.Equal(2, Decision.typeOrThemeResearch_Read.result);
            Achieve_Data.GetAward_Read award = ClientSocketData.achieveData.getAward_Read;
            // The fields b:5 i:3 l:7 b:1 read as result 5, then next achievement id 3, value 7 and
            // status 1.
            Assert.Equal("5 3 7 1", award.result + " " + award.nextAchiveInfo.id + " " + award.nextAchiveInfo.value + " " + award.nextAchiveInfo.status);
        }
    }

    [Fact]
    public void AnExplanationShowsItsTitleAndContentASecondOpenOnlyChangesTheIndexAndEntry24ShowsItsPreset() {
        using (GameRun run = new GameRun("listen 4321")) {
            // The start-up 10/20 request shows the client is running; the script gives no reply to
            // it.
            run.Until(() => run.Got(10, 20).Length == 1);
            run.Do("send FuncitonExplain_Open_Event 1");
            Assert.Equal("title1", GameRun.Label("FunctionExplainPanel/contents/TitleTxt"));
            Assert.Equal("content1", GameRun.Label("FunctionExplainPanel/contents/FunctionExplainLabel"));
            // A second open while the window still exists changes only the index, so the title
            // stays title1.
            run.Do("send FuncitonExplain_Open_Event 24");
            Assert.Equal("title1", GameRun.Label("FunctionExplainPanel/contents/TitleTxt"));
            run.Do("send FunctionExplain_Close_Event");
            // The window is destroyed after a delay, so the next open builds it anew with entry
            // 24.
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("FunctionExplainPanel"));
            run.Do("send FuncitonExplain_Open_Event 24");
            Assert.Equal("title24", GameRun.Label("FunctionExplainPanel/contents/TitleTxt"));
            Assert.Equal("content24\nline2", GameRun.Label("FunctionExplainPanel/contents/FunctionExplainLabel"));
            // Only entry 24 turns on preinstallShow, and its content keeps the line break.
            Assert.True(GameRun.Anchor.Find("FunctionExplainPanel/contents/preinstallShow").gameObject.activeSelf);
        }
    }
}
