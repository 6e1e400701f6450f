/*
 * Drives login, register, account switching, server choice, company creation and reconnect against
 * a scripted server. Scripts start with listen and the ports to open. 4321 handles login, and 4322
 * is the game server named in the server list, so Port tells which socket carried a request. Saved
 * starts a run with a remembered account in PlayerPrefs; Register fills the three register inputs
 * and submits them. Requests are checked by reading their payload fields back in the order the
 * client wrote them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests {
    /// <summary>
    /// Each server entry reads as id, state (h), name, host, port, role byte, role id, role name,
    /// two ints and an account. Entering server 2 sends back its second int 8, its account acct2
    /// and its role id 2002.
    /// </summary>
    const string Servers = "10 1 -> 10 2 h:2 i:1 h:1 s:\"Studio One\" s:127.0.0.1 i:4322 b:1 i:1001 s:Tom i:2 i:7 s:acct"
        + " i:2 h:0 s:\"Studio Two\" s:127.0.0.1 i:4322 b:1 i:2002 s:Ann i:3 i:8 s:acct2\n";
    const string Info = "LoginPanel/Login/PlayerInfo/";
    const string Reg = "LoginPanel/Register/registerInfo/";

    /// <summary>A run that starts with the account player1/secret1 saved.</summary>
    static GameRun Saved(string script) {
        GameRun run = new GameRun(script);
        PlayerPrefs.SetString(SaveName.PlayAccount, "player1");
        PlayerPrefs.SetString(SaveName.PlayPassWord, "secret1");
        return run;
    }

    static void Register(GameRun run, string account, string password, string affirm) {
        run.Do("type " + Reg + "account/Input " + account);
        run.Do("type " + Reg + "password/Input " + password);
        run.Do("type " + Reg + "affirmPassword/Input " + affirm);
        run.Do("send Register_Event");
    }

    static string Value(string path) { return GameRun.Anchor.Find(path).GetComponent<UIInput>().value; }

    static string Tip() { return GameRun.Label("TipWindow/text"); }

    static bool Shows(GameRun run, string text) { return run.Do("show").Contains(text); }

    [Fact]
    public void ASavedAccountIsVerifiedAndTheChosenServerIsEnteredUpToTheMainPanel() {
        using (GameRun run = Saved("listen 4321 4322\n10 1 -> 10 1 b:0\n" + Servers + "10 4 -> 10 4 b:1")) {
            run.Until(() => Shows(run, "serverItem1"));
            // With an account saved, no register request goes out, and the 10/1 request carries
            // the account and then the password.
            Assert.Empty(run.Got(10, 20));
            Read_Cache verify = GameRun.Payload(run.Got(10, 1).Single());
            Assert.Equal("player1", verify.ReadString());
            Assert.Equal("secret1", verify.ReadString());
            Assert.Equal("Studio One", GameRun.Label("LoginPanel/Server/serverList/serverItem0/ServerLabel"));
            Assert.Equal("Studio Two", GameRun.Label("LoginPanel/Server/serverList/serverItem1/ServerLabel"));
            run.Do("send ChooseServer 2");
            run.Do("send EnterServer");
            run.Until(() => run.Do("show MainPane").Contains("Top-Bar"));
            ScriptServer.Request enter = run.Got(10, 4).Single();
            // The entry goes to the port given in the server list. Its payload is the account, 1,
            // the server's second int, its account string, the role id, and the server id as a
            // short.
            Assert.Equal(4322, enter.Port);
            Read_Cache sent = GameRun.Payload(enter);
            Assert.Equal("player1", sent.ReadString());
            Assert.Equal(1, sent.ReadInt());
            Assert.Equal(8, sent.ReadInt());
            Assert.Equal("acct2", sent.ReadString());
            Assert.Equal(2002, sent.ReadInt());
            Assert.Equal(2, sent.ReadShort());
            Assert.Equal(2, PlayerPrefs.GetInt(SaveName.LastServer));
            Assert.False(Shows(run, "LoadingPanel"));
        }
    }

    [Fact]
    public void AFailedLoginOpensTheLoginPanelWhereARegisterIsCheckedBeforeItIsSent() {
        // A verify reply of b:2 leads to the login panel with the saved account filled in.
        using (GameRun run = Saved("listen 4321\n10 1 -> 10 1 b:2\n10 20 -> 10 20 b:0")) {
            run.Until(() => Shows(run, "PlayerInfo"));
            Assert.Equal("账号密码信息不正确", Tip());
            Assert.Equal("player1", Value(Info + "account/Input"));
            run.Do("send RegisterClick");
            // Each bad input is caught before sending. A mismatched confirm, the 3-letter account
            // new and a password containing ! each raise their own tip.
            Register(run, "newuser1", "secret12", "secret13");
            Assert.Equal("密码不一致", Tip());
            Register(run, "new", "secret12", "secret12");
            Assert.Equal("账号格式不对", Tip());
            Register(run, "newuser1", "secret!2", "secret!2");
            Assert.Equal("密码格式不对", Tip());
            // RegisterJudge checks the fields as last typed: newuser1 passes and secret!2 fails,
            // as the flag sprites show.
            run.Do("send RegisterJudge 1");
            run.Do("send RegisterJudge 2");
            Assert.Equal("right", GameRun.Anchor.Find(Reg + "account/flag").GetComponent<UISprite>().spriteName);
            Assert.Equal("wrong", GameRun.Anchor.Find(Reg + "password/flag").GetComponent<UISprite>().spriteName);
            Assert.Empty(run.Got(10, 20));
            // The valid register sends the account, 1, the password and byte 1. It then becomes
            // the saved account, fills the login field and hides the Register panel.
            Register(run, "newuser1", "secret12", "secret12");
            run.Until(() => PlayerPrefs.GetString(SaveName.PlayAccount) == "newuser1");
            Read_Cache sent = GameRun.Payload(run.Got(10, 20).Single());
            Assert.Equal("newuser1", sent.ReadString());
            Assert.Equal(1, sent.ReadInt());
            Assert.Equal("secret12", sent.ReadString());
            Assert.Equal(1, sent.ReadByte());
            run.Wait(0.1);
            Assert.Equal("newuser1", Value(Info + "account/Input"));
            Assert.False(GameRun.Anchor.Find("LoginPanel/Register").gameObject.activeSelf);
        }
    }

    [Fact]
    public void ChangeAccountRestartsTheLoginWhereTheListChoosesAndDeletesAndALoginIsSaved() {
        using (GameRun run = Saved("listen 4321 4322\n10 1 -> 10 1 b:0\n" + Servers)) {
            // Two remembered accounts are stored under indexed keys, with their count kept in
            // AccountLength.
            PlayerPrefs.SetInt(SaveName.AccountLength, 2);
            PlayerPrefs.SetString("playAccount0", "player1");
            PlayerPrefs.SetString("playPassWord0", "secret1");
            PlayerPrefs.SetString("playAccount1", "other22");
            PlayerPrefs.SetString("playPassWord1", "pw22222");
            run.Until(() => Shows(run, "serverItem1"));
            run.Do("send ChangeAccountButton");
            run.Until(() => run.Got(10, 5).Length == 2 && Shows(run, "PlayerInfo"));
            Assert.Equal("player1", Value(Info + "account/Input"));
            // Deleting the account at index 0 clears the fields, removes the current saved login
            // and lowers the count to 1. The remaining account moves down to index 0.
            run.Do("send DeleteAccount 0");
            Assert.Equal("", Value(Info + "account/Input"));
            Assert.False(PlayerPrefs.HasKey(SaveName.PlayAccount));
            Assert.Equal(1, PlayerPrefs.GetInt(SaveName.AccountLength));
            run.Do("send ChooseAccount 0");
            Assert.Equal("other22", Value(Info + "account/Input"));
            Assert.Equal("pw22222", Value(Info + "password/Input"));
            run.Do("type " + Info + "account/Input third33");
            run.Do("type " + Info + "password/Input pw33333");
            // The new login becomes the saved account at index 0, and other22 is pushed to index
            // 1.
            run.Do("send Login_Event");
            run.Until(() => run.Got(10, 1).Length == 2 && Shows(run, "d_bar2"));
            Assert.Equal("third33", GameRun.Payload(run.Got(10, 1)[1]).ReadString());
            Assert.Equal("third33", PlayerPrefs.GetString(SaveName.PlayAccount));
            Assert.Equal("third33", PlayerPrefs.GetString("playAccount0"));
            Assert.Equal("other22", PlayerPrefs.GetString("playAccount1"));
            Assert.Equal("d_bar2", GameRun.Anchor.Find("LoginPanel/Server/serverList/serverItem0/bg").GetComponent<UISprite>().spriteName);
        }
    }

    [Fact]
    public void DeletingTheMachineAccountShownAsMineClearsTheFieldsAndTheSavedLogin() {
        using (GameRun run = new GameRun(GameRun.Login)) {
            run.Until(() => Shows(run, "serverItem0"));
            run.Do("send ChangeAccountButton");
            run.Until(() => run.Got(10, 5).Length == 2 && Shows(run, "PlayerInfo"));
            // With the login script given, the list shows the machine account under a fixed label;
            // deleting it clears both fields and both saved keys.
            Assert.Equal("我的账号", Value(Info + "account/Input"));
            run.Do("send DeleteAccount 0");
            Assert.Equal("", Value(Info + "account/Input") + Value(Info + "password/Input"));
            Assert.False(PlayerPrefs.HasKey(SaveName.PlayAccount) || PlayerPrefs.HasKey(SaveName.PlayPassWord));
        }
    }

    /// <summary>Three servers with no role (1 not open, 2 in maintenance, 3 open); 10/3 creates a role with that result.</summary>
    static string NoRole(int create) {
        // All three servers have role byte 0 and role id 0. Entry (10/4) is answered with b:9, and
        // company creation (10/3) answers with the given result and the new role id 3003.
        return "listen 4321 4322\n10 1 -> 10 1 b:0\n10 4 -> 10 4 b:9\n10 3 -> 10 3 b:" + create + " i:3003\n10 1 -> 10 2 h:3"
            + " i:1 h:-2 s:Soon s:127.0.0.1 i:4322 b:0 i:0 s:\"\" i:0 i:9 s:acct"
            + " i:2 h:-1 s:Fixing s:127.0.0.1 i:4322 b:0 i:0 s:\"\" i:0 i:9 s:acct"
            + " i:3 h:0 s:Open s:127.0.0.1 i:4322 b:0 i:0 s:\"\" i:0 i:9 s:acct";
    }

    static void CreateCompany(GameRun run) {
        run.Do("send ChooseServer 3");
        run.Do("send EnterServer");
        run.Until(() => Shows(run, "RegisterCompanyPanel"));
        run.Do("type RegisterCompanyPanel/companyNameInput MyCo");
        run.Do("send RegisterCompanyOkBtnClick");
    }

    [Fact]
    public void ClosedServersAreRefusedANamedCompanyEntersWithItsNewRoleATakenNameIsPromptedAndAnEntryErrorListsTheServersAgain() {
        using (GameRun run = Saved(NoRole(0))) {
            run.Until(() => Shows(run, "serverItem2"));
            // States -2 and -1 are refused on the client with distinct tips, and the server list
            // stays up.
            run.Do("send ChooseServer 1");
            run.Do("send EnterServer");
            Assert.Equal("服务器未开启", Tip());
            run.Do("send ChooseServer 2");
            run.Do("send EnterServer");
            Assert.Equal("服务器维护中", Tip());
            Assert.True(Shows(run, "serverItem2"));
            CreateCompany(run);
            // With creation result 0, entry uses the new role id 3003 and server id 3. The b:9
            // entry reply then raises a tip and lists the servers again.
            run.Until(() => Tip() == "服务器人数已满" && Shows(run, "serverItem2"));
            Assert.Equal("MyCo", GameRun.Payload(run.Got(10, 3).Single()).ReadString());
            Assert.False(Shows(run, "RegisterCompanyPanel"));
            Read_Cache sent = GameRun.Payload(run.Got(10, 4).Single());
            Assert.Equal("player1", sent.ReadString());
            Assert.Equal(1, sent.ReadInt());
            Assert.Equal(9, sent.ReadInt());
            Assert.Equal("acct", sent.ReadString());
            Assert.Equal(3003, sent.ReadInt());
            Assert.Equal(3, sent.ReadShort());
        }
        // With creation result 1 the taken-name tip shows, the company panel stays, and no entry
        // request is sent.
        using (GameRun run = Saved(NoRole(1))) {
            run.Until(() => Shows(run, "serverItem2"));
            CreateCompany(run);
            run.Until(() => Shows(run, "TipWindow"));
            Assert.Equal("该公司名已被使用", Tip());
            Assert.True(Shows(run, "RegisterCompanyPanel"));
            Assert.Empty(run.Got(10, 4));
        }
    }

    [Fact]
    public void AGameServerThatCannotBeReachedOffersAReconnect() {
        // Nothing listens on 4329, so the entry cannot connect.
        using (GameRun run = new GameRun(GameRun.Login.Replace("i:4322", "i:4329"))) {
            run.Until(() => Shows(run, "serverItem0"));
            run.Do("send EnterServer");
            run.Until(() => Shows(run, "TipWindow"));
            Assert.Equal("与服务器断开连接,是否进行重连", Tip());
        }
    }

    [Fact]
    public void InTheGameTheHeartbeatGoesAndTheNetworkComingBackOffersAReconnectStraightIntoTheGameServer() {
        using (GameRun run = GameRun.EnterGame("")) {
            // Three 61-second frames are enough for one heartbeat 10/6 to reach the game port.
            for (int i = 0; i < 3; i++) EngineLoop.RunFrame(61f);
            run.Until(() => run.Got(10, 6).Length == 1);
            Assert.Equal(4322, run.Got(10, 6)[0].Port);
            // a request that gets no reply before the connection is rebuilt
            run.Do("send AttackCity 601");
            run.Until(() => run.Got(30, 1).Length == 1);
            // Cutting reachability for 1.2 s and restoring it raises the reconnect tip.
            Application.internetReachability = NetworkReachability.NotReachable;
            run.Wait(1.2);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            run.Until(() => Shows(run, "TipWindow"));
            Assert.Equal("与服务器断开连接,是否进行重连", Tip());
            run.Do("send TipOkClick");
            run.Until(() => run.Got(10, 4).Length == 2);
            // On OK the entry frame is resent byte for byte with one 10/5, and the game is back
            // without LinkLoadingPanel. A second AttackCity then reaches the server.
            Assert.Equal(run.Got(10, 4)[0].Frame, run.Got(10, 4)[1].Frame);
            Assert.Single(run.Got(10, 5));
            run.Wait(0.3);
            Assert.True(Shows(run, "Top-Bar") && !Shows(run, "LinkLoadingPanel"));
            run.Do("send AttackCity 601");
            run.Until(() => run.Got(30, 1).Length == 2);
        }
    }

    [Fact]
    public void ADroppedMainSocketLogsInAgain() {
        ScriptServer again = null;
        try {
            using (GameRun run = Saved("listen 4321\n10 1 -> 10 1 b:0\n" + Servers)) {
                run.Until(() => Shows(run, "serverItem1"));
                // The login server stops, and a new listener takes the same port to catch the
                // client's recovery.
                run.Server.Stop();
                again = ScriptServer.FromText("listen 4321");
                run.Until(() => again.Requests.Any(r => r.MainCmd == 10 && r.Cmd == 5) && Shows(run, "PlayerInfo"));
                Assert.Equal("player1", Value(Info + "account/Input"));
            }
        } finally {
            // The extra listener is stopped even when an assertion fails, so it never outlives the
            // test.
            if (again != null) again.Stop();
        }
    }

    [Fact]
    public void TheKeychainMarkReplacesASavedAccountOrRegistersItself() {
        using (GameRun run = Saved("listen 4321\n10 1 -> 10 1 b:0\n10 7 -> 10 7 b:0\n10 20 -> 10 20 b:0")) {
            run.Until(() => run.Got(10, 1).Length == 1);
            // A mark with NO sends 10/7 with the mark, the device string and byte 1, then logs in
            // as the mark.
            run.Do("send @AppStore GetResult NOmark777");
            run.Until(() => run.Got(10, 1).Length == 2);
            Read_Cache change = GameRun.Payload(run.Got(10, 7).Single());
            Assert.Equal("mark777", change.ReadString());
            Assert.Equal(CommonFunction.DeviceStr(), change.ReadString());
            Assert.Equal(1, change.ReadByte());
            Assert.Equal("mark777", GameRun.Payload(run.Got(10, 1)[1]).ReadString());
            // A mark with YES registers it as both account and password with byte 0, then logs in
            // as it.
            run.Do("send @AppStore GetResult YESmark888");
            run.Until(() => run.Got(10, 1).Length == 3);
            Read_Cache register = GameRun.Payload(run.Got(10, 20).Single());
            Assert.Equal("mark888", register.ReadString());
            Assert.Equal(1, register.ReadInt());
            Assert.Equal("mark888", register.ReadString());
            Assert.Equal(0, register.ReadByte());
            Assert.Equal("mark888", GameRun.Payload(run.Got(10, 1)[2]).ReadString());
        }
    }
}
