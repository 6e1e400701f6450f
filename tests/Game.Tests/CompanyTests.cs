/*
 * Drives the daily sales ranking and the company view through scripted server replies, then checks
 * the labels, sprites and visibility they leave in the scene. Each test enters the game with a
 * script in which a request such as 19 5 is answered by typed fields (h, s, l, b, i). It then
 * sends UI events through run.Do and polls with run.Until, because replies arrive on their own
 * time. Every assertion finds objects under GameRun.Anchor by path, so renaming a prefab child
 * breaks these tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CompanyTests {

    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so a child counts as active even when a parent
    /// above it is hidden; a missing path throws instead of returning false.
    /// </summary>
    static bool Active(string path) { return GameRun.Anchor.Find(path).gameObject.activeSelf; }

    static string Row(Transform row, string path) { return row.Find(path).GetComponent<UILabel>().text; }

    [Fact]
    public void TheDailyRankingShowsThreeEntriesAndTheOwnGameOutsideThemAsNotRanked() {
        // Each ranked entry reads as game, company, sales, VIP byte and player id. The trailing
        // l:50 s:MyGame are the player's own sales and game, which match none of the three
        // entries.
        using (GameRun run = GameRun.EnterGame("19 5 -> 19 5 h:3 s:GameA s:CoA l:900 b:1 i:11 s:GameB s:CoB l:500 b:0 i:12"
            + " s:GameC s:CoC l:100 b:0 i:13 l:50 s:MyGame")) {
            run.Do("send OpenRankDay");
            run.Until(() => GameRun.Anchor.Find("DayRankPanel/rankList").childCount == 3);
            // Opening sends exactly one ranking request and turns on the mask behind the panel.
            Assert.Single(run.Got(19, 5));
            Assert.True(Active("MainPane/maskBg"));
            Transform list = GameRun.Anchor.Find("DayRankPanel/rankList");
            string[] companies = { "CoA", "CoB", "CoC" }, sales = { "900", "500", "100" };
            for (int i = 0; i < 3; i++) {
                Transform row = list.GetChild(i);
                // Ranks are zero-padded from the row index: i = 0 shows 01 and i = 2 shows 03.
                Assert.Equal("0" + (i + 1), Row(row, "rank/rank"));
                Assert.Equal("7_icon_no." + (i + 1), row.Find("rank/topIcon").GetComponent<UISprite>().spriteName);
                Assert.Equal(companies[i], Row(row, "companyName/companyName"));
                Assert.Equal(sales[i], Row(row, "sales/sales"));
                // Rewards fall with the position: i = 0 gives X30 and X3000, while i = 2 gives X10
                // and X1000.
                Assert.Equal("X" + (3 - i) * 10, Row(row, "rew/rew1/num"));
                Assert.Equal("X" + (3 - i) * 1000, Row(row, "rew/rew2/num"));
                // Only CoA carries VIP byte 1, so only the first row shows its isVip marker.
                Assert.Equal(i == 0, row.Find("isVip").gameObject.activeSelf);
            }
            Assert.Equal("未入榜", GameRun.Label("DayRankPanel/mySale/rank/rank"));
            Assert.False(Active("DayRankPanel/mySale/rew"));
            Assert.Equal("MyGame", GameRun.Label("DayRankPanel/mySale/gameName/gameName"));
            Assert.Equal("50", GameRun.Label("DayRankPanel/mySale/sales/sales"));
        }
    }

    [Fact]
    public void TheOwnRankedGameGetsItsRankAndRewardsNoSalesShowsDashesADetailComesBackAndCloseEnds() {
        // The second entry carries id 1001 and the game Mine, the same game as the player's own
        // trailing fields, so it is the player's row.
        using (GameRun run = GameRun.EnterGame("10 4 -> " + GameRun.Figures(1, 0) + "19 5 -> 19 5 h:2 s:GameA s:CoA l:900 b:0 i:11 s:Mine s:MyCo l:500 b:0 i:1001 l:500 s:Mine")) {
            run.Do("send OpenRankDay");
            run.Until(() => GameRun.Anchor.Find("DayRankPanel/rankList").childCount == 2);
            Transform mine = GameRun.Anchor.Find("DayRankPanel/rankList").GetChild(1);
            // The player's row gets a distinct background sprite, and mySale copies its second
            // place: rank 02 with rewards X20 and X2000.
            Assert.Equal("y_frame_title3", mine.Find("bg").GetComponent<UISprite>().spriteName);
            Assert.Equal("02", GameRun.Label("DayRankPanel/mySale/rank/rank"));
            Assert.Equal("X20", GameRun.Label("DayRankPanel/mySale/rew/rew1/num"));
            Assert.Equal("X2000", GameRun.Label("DayRankPanel/mySale/rew/rew2/num"));
            Assert.Equal("MyCo", GameRun.Label("DayRankPanel/mySale/companyName/companyName"));

            // no sales of its own: every field a placeholder
            ClientSocketData.rankData.playerRankDay_Read.myGameSales = 0;
            // The panel repaints from the static rank data, so editing that data and resending the
            // update event re-renders without a new request.
            run.Do("send UpdateDayRankPanel");
            Assert.Equal("未入榜", GameRun.Label("DayRankPanel/mySale/rank/rank"));
            Assert.Equal("-", GameRun.Label("DayRankPanel/mySale/sales/sales"));
            Assert.Equal("-", GameRun.Label("DayRankPanel/mySale/companyName/companyName"));
            Assert.False(Active("DayRankPanel/mySale/rew"));

            // a row opens that player's details; closing them brings the ranking back
            run.Do("send DayRankClick 11");
            // The ranking is deactivated while the details show. Id 11 picks CoA's entry, because
            // that is the id in CoA's reply fields.
            Assert.False(Active("DayRankPanel"));
            Assert.Equal("CoA", GameRun.Label("PlayerDetailInfoPanel/companyName"));
            run.Do("send ClosePlayerDetailInfo");
            Assert.True(Active("DayRankPanel"));

            run.Do("send CloseDayRank");
            // The panel is removed only after a short delay, so the checks wait first.
            run.Wait(0.1);
            Assert.Null(GameRun.Anchor.Find("DayRankPanel"));
            Assert.False(Active("MainPane/maskBg"));
            run.Do("send UpdateDayRankPanel");   // a late reply fills nothing
            Assert.Null(GameRun.Anchor.Find("DayRankPanel"));
        }
    }

    [Fact]
    public void TheCompanyViewShowsTotalsAndRankedGamesASummaryReturnsToItAndCloseRestoresTheRankPanel() {
        // the company's figures and VIP days come on entering
        using (GameRun run = GameRun.EnterGame("10 4 -> " + GameRun.Figures(2, 12345) + "10 4 -> 13 2 i:3 i:30\n13 5 -> 13 5 i:4 i:3 i:2 i:5 i:6 l:12345 l:678\n13 5 -> 13 1 h:2 s:Alpha l:300 s:Beta l:120")) {
            // Entry is answered by several replies in turn. The wait is on the VIP day count (3)
            // from the 13/2 reply.
            run.Until(() => ClientSocketData.companyData.vipDay_Read.vipSurDay == 3);
            // The Top-Bar formats the fund through ResourceToStr, while the Information page below
            // shows the same 12345 with a separator as 12,345.
            Assert.Equal(new[] { "MyCo", "2", CommonFunction.ResourceToStr(12345) },
                new[] { "name", "lv", "CompanyFund/num" }.Select(n => GameRun.Label("MainPane/Top-Bar/" + n)));
            run.Do("send OpenCompanyViewHandle -1");
            run.Until(() => GameRun.Anchor.Find("CompanyPanel/Record/ItemListPanel").childCount == 3);
            // One 13/5 request is answered by both 13/5 lines of the script: the company figures
            // and the 13/1 list of ranked games.
            Assert.Single(run.Got(13, 5));
            Assert.True(Active("CompanyPanel/Information") && !Active("CompanyPanel/Record"));
            string data = "CompanyPanel/Information/data/";
            Assert.Equal("2", GameRun.Label(data + "lv"));
            Assert.Equal("12,345", GameRun.Label(data + "fund"));
            // Experience reads 1/2, and the bar fill is that ratio, 0.5.
            Assert.Equal("1/2", GameRun.Label(data + "experiencePan/numLabel"));
            Assert.Equal(0.5f, GameRun.Anchor.Find(data + "experiencePan/pan").GetComponent<UISprite>().fillAmount);
            // The five ints of the 13/5 reply map in order to games, kind, theme, rewards and
            // channel. Its two longs become sales 12345 and visits 678, each with a unit suffix.
            Assert.Equal(new[] { "4", "3", "2", "5", "6" }, new[] { "games", "kind", "theme", "rewards", "channel" }.Select(n => GameRun.Label(data + n)));
            Assert.Equal("12345套", GameRun.Label("CompanyPanel/Information/record/salas"));
            Assert.Equal("678人", GameRun.Label("CompanyPanel/Information/record/visits"));
            Assert.True(Active("CompanyPanel/Information/isVip"));

            run.Do("send ChooseRecord");
            Assert.True(!Active("CompanyPanel/Information") && Active("CompanyPanel/Record"));
            Transform first = GameRun.Anchor.Find("CompanyPanel/Record/ItemListPanel/ResearchLabelItem0");
            Transform second = GameRun.Anchor.Find("CompanyPanel/Record/ItemListPanel/ResearchLabelItem1");
            // Rows are named ResearchLabelItem0, 1 and so on in reply order, with zero-padded
            // ranks.
            Assert.Equal(new[] { "01", "Alpha", "300" }, new[] { Row(first, "rank"), Row(first, "gameNameTxt"), Row(first, "salas") });
            Assert.Equal(new[] { "02", "Beta", "120" }, new[] { Row(second, "rank"), Row(second, "gameNameTxt"), Row(second, "salas") });
            // The rank icon follows the row position, so the second row uses the icon numbered 2.
            Assert.Equal("7_icon_no.2", second.Find("rankbg").GetComponent<UISprite>().spriteName);
            Assert.Equal("y_frame_number2a", first.Find("bg2").GetComponent<UISprite>().spriteName);

            // a game opens its summary over the hidden panel; closing it brings the panel back
            run.Do("send SelectGameItemClick 1");
            // The company panel is hidden by a zero scale rather than by deactivation, and closing
            // the summary scales it back to one.
            Assert.Equal(Vector3.zero, GameRun.Anchor.Find("CompanyPanel").localScale);
            Assert.Equal("Beta", GameRun.Label("GameSummaryPanel/gameNameTxt"));
            run.Do("send CloseGameSummaryPanel");
            Assert.Equal(Vector3.one, GameRun.Anchor.Find("CompanyPanel").localScale);

            run.Do("send CloseCompanyView");
            run.Wait(0.1);
            // Opened with -1, the view has no rank page to return to, and closing simply destroys
            // it.
            Assert.Null(GameRun.Anchor.Find("CompanyPanel"));

            // opened from the rank panel, closing restores it on its company page
            GameObject rankPanel;
            // A rank panel is loaded and scaled to zero, as it would be while the company view
            // covers it. Opening with 3 makes the close scale it back and select its Rank3 toggle.
            LoadingResourceType.GetResourceLoad(out rankPanel, "Windows/Rank/RankPanel", GameRun.Anchor);
            rankPanel.transform.localScale = Vector3.zero;
            run.Do("send OpenCompanyViewHandle 3");
            run.Do("send CloseCompanyView");
            Assert.Equal(Vector3.one, rankPanel.transform.localScale);
            Assert.True(rankPanel.transform.Find("ChooseButton/Rank3").GetComponent<UIToggle>().isChecked);
        }
    }
}
