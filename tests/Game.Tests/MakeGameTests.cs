/*
 * Walks a game through its making steps using scripted progress replies. The steps are the bonus,
 * the finish panel, the comment, channel selection and buying, promotion, sales and the final
 * result. Enter resets `ClientSocketData.createGameData`, logs in with `GameRun.Login` plus the
 * test's rules, waits for the server list and sends EnterServer. The replies then arrive in the
 * frames the test runs. Progress, Channels and Roster build the reply texts. Where a test lists
 * several rules for one request, such as two for 10/4, they answer it in the written order. Some
 * tests set NewGameDataManager and CreateGame_Data fields directly to pick a branch before firing
 * the handler that reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MakeGameTests {
    // three channels: 1 owned, 2 owned, 3 for sale
    const string Channels = "14 3 h:3 i:1 h:10 h:60 b:1 i:2 h:20 h:30 b:1 i:3 h:15 h:5 b:0 h:2\n";

    // a progress reply: theme 1, style 2 (paired in base_typeemphasis), solo game; finishing's (8) then the score
    static string Progress(int cmd, string name, int channel, int stage, string score = "") {
        // The optional score is appended as-is and must start with a space, as " i:36" does.
        return "14 " + cmd + " i:1 i:2 s:\"" + name + "\" b:1 i:" + channel + " b:" + stage + " i:10 i:20 i:30 i:5" + score + "\n";
    }

    // the roster asked on entering: one staff a department
    static readonly string Roster = "12 1 -> 12 1 h:4" + string.Concat(new[] { 6103, 6104, 6105, 6106 }
        .Select((id, i) => " i:" + (i + 1) + " i:" + id + " h:0 b:1 b:0 b:0 i:0 h:1 h:1 h:1 i:0 i:0 i:0 h:0 h:0")) + "\n";

    /// <summary>
    /// This is a shortcut to the manager inside the createGameData that Enter has just replaced.
    /// </summary>
    static NewGameDataManager Game { get { return ClientSocketData.createGameData.newGameDataManager; } }

    /// <summary>Logs in and asks to enter; the replies come in the frames the test runs.</summary>
    static GameRun Enter(string replies) {
        // The data is static, so it is replaced before the run starts and no earlier game leaks
        // into this one.
        ClientSocketData.createGameData = new CreateGame_Data();
        GameRun run = new GameRun(GameRun.Login + replies);
        try {
            run.Until(() => run.Do("show").Contains("serverItem0"));
        } catch {
            // The caller's `using` has not yet received the run, so a failed wait must dispose of
            // it here before rethrowing.
            run.Dispose();
            throw;
        }
        run.Do("send EnterServer");
        return run;
    }

    static bool Shown(string name) { return GameRun.Anchor.Find(name) != null; }

    [Fact]
    public void ANewGameGoesFromItsProgressThroughChannelAndPromotionToTheSalesResult() {
        // The 14/17 request gets bonus 0; the later 14/17 rule then answers the same request with
        // stage 5, which is why the top bar first reads 1/6.
        using (GameRun run = Enter("10 4 -> " + GameRun.Figures(1, 100) + "10 4 -> " + Progress(1, "Space War", 0, 1) + "14 17 -> 14 17 i:0\n14 3 -> " + Channels
            + "14 17 -> " + Progress(1, "Space War", 0, 5) + "14 2 -> " + Progress(2, "Space War", 2, 5) + "14 6 -> 14 6 i:1000 i:5000\n")) {
            // the new game is rebuilt from the reply: its name and stage on the top bar, the bonus asked
            // (the frame that shows it has only sent 14/17, so stage 5 comes later)
            run.Until(() => Shown("MakeGameTopBar"));
            Assert.Equal("Space War", GameRun.Label("MakeGameTopBar/gameNameTxt"));
            Assert.Equal("1/6", GameRun.Label("MakeGameTopBar/progress/numLabel"));
            run.Until(() => Shown("FinishGameDevelopPanel"));
            // `Single` shows that the bonus was asked only once, even though the finish panel
            // opened later.
            Assert.Single(run.Got(14, 17));
            Assert.Equal("名称2", GameRun.Label("FinishGameDevelopPanel/contents/styleTxt"));
            // OK can be pressed once the three values are shown
            run.Until(() => GameRun.Anchor.Find("FinishGameDevelopPanel/contents/okBtn").GetComponent<BoxCollider>().enabled);
            run.Do("send FinishGameDevelopOkBtnClick");
            Assert.Equal("— Space War —", GameRun.Label("CommentGamePanel/contents/gameNameTxt"));
            run.Do("send CommentGameOkBtnClick");
            // the opened channel panel asks for the list and draws the reply
            run.Until(() => GameRun.Label("SelectChannelPanel/contents/pageNum") == "(2/3）");
            Assert.Single(run.Got(14, 3));
            // The 0.6 s wait lets the swipe settle before the portion label is read; 30% is
            // channel 2's second short.
            run.Do("send MoveBossPlay 0");
            run.Wait(0.6);
            Assert.Equal("30%", GameRun.Label("SelectChannelPanel/contents/isBuyPanel/portionNum"));
            run.Do("send SlectChannelOkBtnClick");
            run.Until(() => Shown("PopularizeSelectPanel"));
            // The select request 14/2 carries the channel id, 2, and its reply moves the bar to
            // 6/6.
            Assert.Equal(2, GameRun.Payload(run.Got(14, 2)[0]).ReadInt());
            Assert.Equal("6/6", GameRun.Label("MakeGameTopBar/progress/numLabel"));
            run.Do("send PopularizeItemSelectClick 2");
            run.Do("send PopularizeSelectOkBtnClick");
            run.Until(() => Shown("SalesGameButtomBar"));
            Read_Cache sent = GameRun.Payload(run.Got(14, 6)[0]);
            // The payload is a short item count (3) and then one byte per item, with 1 on the one
            // chosen; clicking item 2 gives 0, 1, 0.
            Assert.Equal(new int[] { 3, 0, 1, 0 }, new int[] { sent.ReadShort(), sent.ReadByte(), sent.ReadByte(), sent.ReadByte() });
            // item 2 is the pairing's best promotion: its result comes after the second province
            run.Until(() => Shown("ResultPopularizePanel"));
            Assert.Equal("y_title_activities", GameRun.Anchor.Find("ResultPopularizePanel/contents/title").GetComponent<UISprite>().spriteName);
            Assert.Equal(2, GameRun.Anchor.Find("SalesGameButtomBar/salePane").childCount);
            run.Do("send PopularizeResultOkBtnClick");
            // Sales run over several frames, so this wait allows up to 10 instead of the default.
            run.Until(() => Shown("ResultSalesPane"), 10);
            Assert.False(Shown("SalesGameButtomBar"));
            // 5,000 is the second int of the 14/6 reply, drawn with a thousands separator.
            Assert.Equal("5,000", GameRun.Label("ResultSalesPane/contents/Items/Item4/profitValue"));
            Assert.Equal("1", GameRun.Label("ResultSalesPane/contents/Items/Item3/popuValue"));
        }
    }

    [Fact]
    public void AtStageFourTheFinishIsAskedWithItsScoreItsPanelMarksRecordsABoughtChannelIsTheOneChosenAndTheResultGivesTheScoresVerdict() {
        // At stage 4, the 14/8 request is answered first by the 14/5 reply and then by a stage 5
        // progress carrying the score 36; the 14/9 buy is answered with the channel list in which
        // channel 3 is now owned.
        using (GameRun run = Enter("10 4 -> " + Progress(1, "Resumed", 0, 4) + "14 8 -> 14 5 i:5 i:3 i:50 i:50 i:100\n14 3 -> " + Channels
            + "14 8 -> " + Progress(8, "Resumed", 0, 5, " i:36") + "14 9 -> " + Channels.Replace("b:0 h:2", "b:1 h:3")
            + "14 2 -> " + Progress(2, "Resumed", 3, 5) + "14 6 -> 14 6 i:1000 i:5000\n")) {
            run.Until(() => Shown("FinishGameDevelopPanel"));
            Assert.Single(run.Got(14, 8));
            // the panel stops the making; fun 10 beats the record 5, art and stability don't
            Assert.True(GameRun.Anchor.Find("MakeGameTopBar/stopBtn/playIcon").gameObject.activeSelf);
            // The value bars are animated, so the record icons are only read after 3 s.
            run.Wait(3);
            string values = run.Do("show FinishGameDevelopPanel/contents/values");
            Assert.Contains("0_newRecordIcon", values);
            Assert.DoesNotContain("1_newRecordIcon", values);
            run.Do("send FinishGameDevelopOkBtnClick");
            Assert.Equal("36分", GameRun.Label("CommentGamePanel/contents/commentValue"));
            run.Do("send CommentGameOkBtnClick");
            run.Until(() => GameRun.Label("SelectChannelPanel/contents/pageNum") == "(2/3）");
            // swiping right from the first channel wraps to the last, which is for sale
            run.Do("send MoveBossPlay 1");
            run.Wait(0.6);
            Assert.True(GameRun.Anchor.Find("SelectChannelPanel/contents/noBuyPanel").gameObject.activeSelf);
            run.Do("send BuyChannelOkBtnClick");
            run.Until(() => GameRun.Anchor.Find("SelectChannelPanel/contents/isBuyPanel").gameObject.activeSelf);
            // The buy request 14/9 carries the id of the channel on show, 3; its reply redraws
            // that channel as owned, with a 5% portion.
            Assert.Equal(3, GameRun.Payload(run.Got(14, 9)[0]).ReadInt());
            Assert.Equal("5%", GameRun.Label("SelectChannelPanel/contents/isBuyPanel/portionNum"));
            run.Do("send SlectChannelOkBtnClick");
            run.Until(() => run.Got(14, 2).Length == 1);
            // The short wait lets the channel panel finish closing before its absence is checked.
            run.Wait(0.1);
            Assert.Equal(3, GameRun.Payload(run.Got(14, 2)[0]).ReadInt());
            // closing resumes the making and opens the flag7 incident
            Assert.False(Shown("SelectChannelPanel"));
            Assert.True(GameRun.Anchor.Find("MakeGameTopBar/stopBtn/stopIcon").gameObject.activeSelf);
            Assert.Equal("名称4", GameRun.Label("IncidentPanel/contents/nameTxt"));
            // the score goes on to the promotion and the result, whose verdict is its band's (35-37)
            run.Until(() => Shown("PopularizeSelectPanel"));
            Assert.Equal("36分", GameRun.Label("PopularizeSelectPanel/contents/commentValue"));
            run.Do("send PopularizeSelectOkBtnClick");
            run.Do("send TipOkClick");
            run.Until(() => Shown("ResultSalesPane"), 10);
            Transform result = GameRun.Anchor.Find("ResultSalesPane/contents");
            Assert.Equal("36", GameRun.Label("ResultSalesPane/contents/Items/Item0/commentValue"));
            // The face and text sprites are the ones for the band that holds 36.
            Assert.Equal(new[] { "p_bjjbq", "p_bjj" }, new[] { "ResultsFace", "ResultsTxt" }.Select(n => result.Find(n).GetComponent<UISprite>().spriteName));
            Assert.True(result.Find("ResultsShow").gameObject.activeSelf);
        }
    }

    [Fact]
    public void PromotionWantsTheFundAndConfirmsNoChoiceSalesWithoutItEndInTheResultAndTheNextGameStartsAfresh() {
        // Here a single 10/4 request is answered by the figures, the roster and then a stage 5
        // progress, so the game enters straight at promotion; 16/2 must also have been asked once
        // before the test goes on.
        using (GameRun run = Enter("10 4 -> " + GameRun.Figures(2, 1, 5) + Roster + "10 4 -> " + Progress(1, "First", 2, 5) + "14 6 -> 14 6 i:1000 i:5000\n30 1 -> 30 1 b:2\n")) {
            run.Until(() => Shown("PopularizeSelectPanel") && run.Got(16, 2).Length == 1);
            // Selection is one at a time and 1-based: clicking 1 and then 3 leaves only
            // PopularizeItem2 selected.
            run.Do("send PopularizeItemSelectClick 1");
            run.Do("send PopularizeItemSelectClick 3");
            Transform items = GameRun.Anchor.Find("PopularizeSelectPanel/contents/Popularizes");
            Assert.False(items.Find("PopularizeItem0/selectIcon").gameObject.activeSelf);
            Assert.True(items.Find("PopularizeItem2/selectIcon").gameObject.activeSelf);
            // one item costs base_popularize's 2 at level 2: more than the fund
            run.Do("send PopularizeSelectOkBtnClick");
            run.Wait(0.1);
            Assert.Equal("资金不足", GameRun.Label("WindWorlds/text"));
            // a second click clears it; nothing chosen asks first
            run.Do("send PopularizeItemSelectClick 3");
            run.Do("send PopularizeSelectOkBtnClick");
            Assert.Equal("不做任何推广，直接发售游戏吗？", GameRun.Label("TipWindow/text"));
            run.Wait(0.3);
            // Nothing may be sent while the tip waits; the 0.3 s wait lets a premature send
            // appear.
            Assert.Empty(run.Got(14, 6));
            run.Do("send TipOkClick");
            run.Until(() => Shown("SalesGameButtomBar"));
            Read_Cache sent = GameRun.Payload(run.Got(14, 6)[0]);
            // With nothing chosen, every item byte is 0 after the count of 3.
            Assert.Equal(new int[] { 3, 0, 0, 0 }, new int[] { sent.ReadShort(), sent.ReadByte(), sent.ReadByte(), sent.ReadByte() });
            run.Until(() => Shown("ResultSalesPane"), 10);
            // With no promotion chosen, no promotion result is shown before the sales result.
            Assert.False(Shown("ResultPopularizePanel"));
            SalesGameButtomHandle sales = GameRun.Anchor.GetComponent<SalesGameButtomHandle>();
            Assert.Equal(10, sales.saleList.Count);
            // The sales list has 10 entries that sum to the 1000 in the first int of the 14/6
            // reply.
            Assert.Equal(1000, sales.saleList.Sum());
            // The fund is 5001, which is the reply's 5000 profit added to a fund that could not
            // pay the cost of 2 above.
            Assert.Equal(5001, MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]);
            run.Do("send ResultSalesOkBtnClick");
            run.Wait(0.1);
            Assert.False(Shown("MakeGameTopBar"));
            // the next game, a city's, starts at its own stage: one staff a department, not the market's alone
            run.Do("send AttackCity 601");
            PvpMakeGamePane city = GameRun.Anchor.GetComponent<PvpMakeGamePane>();
            run.Until(() => city.myPlayerList != null && city.myPlayerList.Count > 0);
            Assert.Equal(new[] { "小周", "小美", "阿程", "阿发" }, city.myPlayerList.Select(m => m.name));
        }
    }

    [Fact]
    public void TheBonusRaisesTheValuesAnAdjustStepPausesAPausedTimerWaitsAndOutsideWorkComesBeforeTheFinish() {
        // The bonus reply gives 2, and the figures give level 3.
        using (GameRun run = Enter("10 4 -> " + GameRun.Figures(3, 0) + "10 4 -> " + Progress(1, "Timed", 0, 1) + "14 17 -> 14 17 i:2\n")) {
            // bonus 2 × level 3 × incident 58's 5 on each value
            run.Until(() => ClientSocketData.createGameData.progressDetailHandle_Read.funNum == 40);
            Assert.Equal(50, ClientSocketData.createGameData.progressDetailHandle_Read.artNum);
            // isAdjustStyle chooses which adjust step the handler opens; 1 is the step that pauses
            // the timer until OK is pressed.
            Game.isAdjustStyle = 1;
            run.Do("send OpenAdjustOtherSchemeHandle");
            Assert.Equal("1", GameRun.Label("AdjustSchemePanel/contents/adjustNum"));
            Assert.True(GameRun.Anchor.Find("MakeGameTopBar/stopBtn/playIcon").gameObject.activeSelf);
            run.Do("send AdjustSchemeOkBtnClick");
            Assert.True(GameRun.Anchor.Find("MakeGameTopBar/stopBtn/stopIcon").gameObject.activeSelf);
            // the finish step is timed; paused, it waits; an outside job picked goes first
            ClientSocketData.createGameData.selectOutSide_Read.result = 1;
            ClientSocketData.createGameData.selectOutSide_Write.curSlectItem = new BaseOutSourcingTemplate { m_company = "Outer", m_description = "d", m_cash = 300 };
            Game.isAdjustStyle = 3;
            run.Do("send BeforeOpenAdjustPanel");
            // With the timer paused by 1, the 0.5 s wait must pass without the outside panel
            // opening; 0 resumes the timer.
            run.Do("send stopMakeGameTime 1");
            run.Wait(0.5);
            Assert.False(Shown("OutSideShowPanel"));
            run.Do("send stopMakeGameTime 0");
            run.Until(() => Shown("OutSideShowPanel"));
            Assert.Equal("Outer", GameRun.Label("OutSideShowPanel/contents/companyTxt"));
            // The finish request 14/8 is held back until the outside job's panel is confirmed.
            Assert.Empty(run.Got(14, 8));
            run.Do("send OutSideShowOkBtnClick");
            run.Until(() => run.Got(14, 8).Length == 1);
        }
    }
}
