/*
 * Drives the city-attack match end to end against scripted server replies: entering with a chosen
 * energy, attacking city 601, building both teams, making a game inside the match, the sales
 * result, and a reconnect into a match. Each test starts its GameRun through Enter, which resets
 * the static city and game-creation data and waits until the four-staff roster stands in the
 * scene. Each script line pairs a request's main and sub command with a reply frame whose tokens
 * b, h, i and s are read back as byte, short, int and string. The constants are concatenated so
 * that a later test replays the earlier steps' replies before its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PvpTests {
    /// <summary>
    /// Reply to the attack request 30/1, which the tests trigger with "AttackCity 601".
    /// </summary>
    const string Pve = "30 1 -> 30 1 b:2\n";
    // the game made in the match: its progress at stage 1
    const string Made = "14 1 -> 14 1 i:1 i:1 s:Rush b:2 i:0 b:1 i:10 i:12 i:14 i:0\n";
    // then, for the result, its sales (6000 sold), the city's goods won, the second not, and the figures with the city's money
    static readonly string Sold = "14 1 -> 14 6 i:6000 i:300\n14 1 -> 30 4 h:2 i:1 i:0\n14 1 -> " + GameRun.Figures(1, 125000, 4);

    // the company with its energy, and its roster (asked on entering): one staff a department
    static GameRun Enter(string replies, int energy = 5) {
        // Both data holders are statics shared by every run, so they are replaced here; otherwise
        // a previous test's city or game would still be set.
        ClientSocketData.CopyCity_Data = new Copy_City_Data();
        // A fresh CreateGame_Data also clears the stored sale count and game name that the result
        // test later overwrites.
        ClientSocketData.createGameData = new CreateGame_Data();
        // On 10/4 the figures are sent with company level 1, fund 0 and the given energy, and on
        // 12/1 a four-entry roster follows with serial ids 1 to 4 and base ids 6103 to 6106, each
        // at level 1 with no skills or equipment; the run is ready only once all four stand in the
        // scene.
        return GameRun.EnterGame("10 4 -> " + GameRun.Figures(1, 0, energy) + "12 1 -> 12 1 h:4" + string.Concat(new[] { 6103, 6104, 6105, 6106 }
            .Select((id, i) => " i:" + (i + 1) + " i:" + id + " h:0 b:1 b:0 b:0 i:0 h:1 h:1 h:1 i:0 i:0 i:0 h:0 h:0")) + "\n" + replies,
            run => run.Until(() => MainScripts.playDataManage.company.sceneStaffList.Count == 4));
    }

    /// <summary>
    /// The match pane sits on the anchor, so its player lists can be read without searching the
    /// panel tree.
    /// </summary>
    static PvpMakeGamePane Pane { get { return GameRun.Anchor.GetComponent<PvpMakeGamePane>(); } }

    /// <summary>
    /// Keeps list order, so the name arrays below also check the order of the departments.
    /// </summary>
    static string[] Names(System.Collections.Generic.List<GameObject> models) { return models.Select(m => m.name).ToArray(); }

    /// <summary>
    /// Distinct actions across every scene staff; a one-element result means they all share that
    /// action.
    /// </summary>
    static string[] Actions() { return MainScripts.playDataManage.company.sceneStaffList.Values.Select(r => r.curAction).Distinct().ToArray(); }

    /// <summary>
    /// Waits up to 10 for the creation panel, names the game, presses OK, and returns once exactly
    /// one 14/1 creation request has gone out.
    /// </summary>
    static void MakeGameInMatch(GameRun run, string name) {
        run.Until(() => GameRun.Anchor.Find("MakeNewGamePanel") != null, 10);
        run.Do("type MakeNewGamePanel/contents/gameNameInput " + name);
        run.Do("send MakeNewGameOkBtnClick");
        run.Until(() => run.Got(14, 1).Length == 1);
    }

    [Fact]
    public void EnteringAPveCityBuildsBothSidesFromTheTablesShowsTheVsAndMakesTheGameInTheMatch() {
        using (GameRun run = Enter(Pve + Made)) {
            // 601 is the city id that the attack request carries.
            run.Do("send AttackCity 601");
            // The rival list is built last, so once it holds four models both sides are ready.
            run.Until(() => Pane.pvpPlayerList != null && Pane.pvpPlayerList.Count == 4);
            Assert.Equal(601, GameRun.Payload(run.Got(30, 1)[0]).ReadInt());
            // mine: the best of each department; the city's: its table staff, the best graded of each department
            Assert.Equal(new[] { "小周", "小美", "阿程", "阿发" }, Names(Pane.myPlayerList));
            // The two sides differ only in the first department, where the city's table staff
            // outranks the player's best.
            Assert.Equal(new[] { "小李", "小美", "阿程", "阿发" }, Names(Pane.pvpPlayerList));
            Transform rival = Pane.pvpPlayerList[0].transform;
            Assert.Equal("icon1124", rival.Find("icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("g_Stars1", rival.Find("stars/star1").GetComponent<UISprite>().spriteName);
            Assert.Equal("g_Stars2", rival.Find("stars/star2").GetComponent<UISprite>().spriteName);
            // During the match every staff plays act1004; after leaving they go back to act1001.
            Assert.Equal(new[] { "act1004" }, Actions());
            // The VS panel takes the city's name and icon rather than the rival player's.
            Assert.Equal("上海", GameRun.Label("PvpMakeGamePanel/PvpVsPanel/player1/name"));
            Assert.Equal("2001", GameRun.Anchor.Find("PvpMakeGamePanel/PvpVsPanel/player1/icon").GetComponent<UISprite>().spriteName);

            MakeGameInMatch(run, "Rush");
            // The creation request carries the typed name, two ints, and then a byte, in that
            // order.
            Read_Cache create = GameRun.Payload(run.Got(14, 1)[0]);
            Assert.Equal("Rush", create.ReadString());
            Assert.Equal(1, create.ReadInt());
            Assert.Equal(1, create.ReadInt());
            Assert.Equal(2, create.ReadByte());
            // The progress label follows the stage byte in the 14/1 reply (b:1 in Made, b:3 in the
            // reconnect test), out of 6 stages.
            run.Until(() => GameRun.Anchor.Find("PvpMakeGameTopBar") != null && GameRun.Label("PvpMakeGameTopBar/progress/numLabel") == "1/6");
            // Making the game hides the VS panel, and the top bar takes over the name and rival.
            Assert.False(GameRun.Anchor.Find("PvpMakeGamePanel/PvpVsPanel").gameObject.activeSelf);
            Assert.Equal("Rush", GameRun.Label("PvpMakeGameTopBar/gameNameTxt"));
            Assert.Equal("上海", GameRun.Label("PvpMakeGameTopBar/player1/name"));
        }
    }

    [Fact]
    public void TooLittleEnergyShowsTip10052AndEntersNothing() {
        // With energy 0 the attack is refused on the client, so the 30/1 reply in Pve is never
        // needed.
        using (GameRun run = Enter(Pve, 0)) {
            run.Do("send AttackCity 601");
            run.Until(() => GameRun.Anchor.Find("WindWorlds") != null);
            Assert.Equal("体力不足，无法攻略城市", GameRun.Label("WindWorlds/text"));
            Assert.Null(GameRun.Anchor.Find("PvpMakeGamePanel"));
            // The rival list is still null, which shows the match was never built.
            Assert.Null(Pane.pvpPlayerList);
        }
    }

    [Fact]
    public void AWonResultShowsTheCityMoneyAndTheGoodsSwitchedOnOkLeavesAndATieLoses() {
        using (GameRun run = Enter(Pve + Made + Sold)) {
            run.Do("send AttackCity 601");
            MakeGameInMatch(run, "Rush");
            // the sales end in the result 13.2s after the sales reply; its OK shows last, when the reveal ends
            run.Until(() => run.Do("show PvpResultSellGamePanel/ResultReward/info").Contains("okBtn"), 20);
            // The 14/6 reply's 6000 beats the city's 5000, so the win icon shows.
            Assert.Equal("g-sl", GameRun.Anchor.Find("PvpResultSellGamePanel/myResultIcon").GetComponent<UISprite>().spriteName);
            Assert.Equal("6000", GameRun.Label("PvpResultSellGamePanel/ButtomBar/info/myInfo/sellNum"));
            Assert.Equal("5000", GameRun.Label("PvpResultSellGamePanel/ButtomBar/info/pvpInfo/sellNum"));
            // The city fund of 125000 from the figures is shown in units of ten thousand: 125000 /
            // 10000 = 12.5.
            Assert.Equal("12.5", GameRun.Label("PvpResultSellGamePanel/ResultReward/info/numTxt"));
            Assert.Equal("攻下上海，城市资金归你", GameRun.Label("PvpResultSellGamePanel/ResultReward/info/succesTxt"));
            Transform items = GameRun.Anchor.Find("PvpResultSellGamePanel/ResultReward/info/items");
            Assert.Equal("icon6201", items.Find("item0/icon").GetComponent<UISprite>().spriteName);
            Assert.True(items.Find("item0/icon").gameObject.activeSelf);
            // The 30/4 reply lists two goods, only the first won, so apart from the template only
            // item0 is made.
            Assert.Equal(2, items.childCount); // the template and item0 only
            // The top bar is removed as soon as the result panel opens.
            Assert.Null(GameRun.Anchor.Find("PvpMakeGameTopBar"));

            run.Do("send HidePvpResultSellGameHandle");
            run.Wait(0.2);
            Assert.Null(GameRun.Anchor.Find("PvpResultSellGamePanel"));
            Assert.Null(GameRun.Anchor.Find("PvpMakeGamePanel"));
            // A confirmed win records the city in InvasionCity.winCityList.
            Assert.Contains(601, GameRun.Anchor.GetComponent<InvasionCity>().winCityList);
            Assert.Equal("12.5万", GameRun.Label("MainPane/Top-Bar/CompanyFund/num"));
            Assert.Equal(new[] { "act1001" }, Actions());
            // Leaving the match clears the current game name, so a later game starts unnamed.
            Assert.Equal("", ClientSocketData.createGameData.newGameDataManager.curGameName);

            // as many sold as the city (its table's 5000): lost, no money
            ClientSocketData.createGameData.saleGame_Read.saleNum = 5000;
            run.Do("send OpenPvpResultSellGameHandle");
            // Equal sales count as a loss: 5000 against the city's 5000 gives the loss icon and 0
            // fund.
            Assert.Equal("g-sb", GameRun.Anchor.Find("PvpResultSellGamePanel/myResultIcon").GetComponent<UISprite>().spriteName);
            Assert.Equal("0", GameRun.Label("PvpResultSellGamePanel/ResultReward/info/numTxt"));
            Assert.Equal("挑战失败，老板请再接再厉。", GameRun.Label("PvpResultSellGamePanel/ResultReward/info/succesTxt"));
        }
    }

    [Fact]
    public void AReconnectInAPvpCityRebuildsTheSceneAtTheSavedStageFromTheRivalsStaffList() {
        // after entering: the city played (30/3), the rival with its staff ids (30/2), the game at stage 3 (programming)
        using (GameRun run = Enter("10 4 -> 30 3 i:601\n10 4 -> 30 2 s:Rival i:7 i:1 i:2 i:3 i:40 i:50 i:60 i:70 i:4000 h:6 i:6101 i:6102 i:6104 i:6105 i:6106 i:6103\n"
            + "10 4 -> 14 1 i:1 i:1 s:Rush b:3 i:0 b:3 i:10 i:12 i:14 i:0\n")) {
            // No attack is sent here; the scene is rebuilt from the 30/3, 30/2 and 14/1 replies to
            // entering alone.
            run.Until(() => GameRun.Anchor.Find("PvpMakeGameTopBar") != null);
            // Of the six staff ids in the 30/2 reply, only one model is built for the rival side.
            Assert.Equal(new[] { "阿程" }, Names(Pane.pvpPlayerList));
            // The 14/1 reply's stage byte b:3 gives 3/6.
            Assert.Equal("3/6", GameRun.Label("PvpMakeGameTopBar/progress/numLabel"));
            Assert.Equal("Rush", GameRun.Label("PvpMakeGameTopBar/gameNameTxt"));
            Assert.Equal("Rival", GameRun.Label("PvpMakeGameTopBar/player1/name"));
            // The rival's name and icon come from the 30/2 reply's string and first int, so i:7
            // becomes sprite "7".
            Assert.Equal("7", GameRun.Anchor.Find("PvpMakeGameTopBar/player1/icon").GetComponent<UISprite>().spriteName);
        }
    }
}
