/*
 * Drives the account-binding, user-center and contact-us panels through GameRun, which enters the
 * game with a reply script, takes typed text and sent messages, and lets a test wait for a
 * condition. Each test then checks the labels and sprites shown, the messages recorded by Got
 * under two numbers, their payloads as decoded by Payload, and the values saved in PlayerPrefs.
 * The constructor resets the static reply holders so that no test sees replies left by another.
 * Bind fills the three register fields in a fixed order and then sends the confirm message.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AccountTests {
    const string Register = "ChangeAccountPanel/Register/registerInfo/";

    // the replies and the making of a game are kept in statics; a run starts with none
    public AccountTests() {
        ClientSocketData.companyData = new Company_Data();
        ClientSocketData.mail_Data = new Mail_Data();
        ClientSocketData.createGameData = new CreateGame_Data();
    }

    /// <summary>
    /// Types into the account, password and confirm fields in that order, then confirms, so the
    /// confirm step reads all three values.
    /// </summary>
    static void Bind(GameRun run, string account, string password, string affirm) {
        run.Do("type " + Register + "account/Input " + account);
        run.Do("type " + Register + "password/Input " + password);
        run.Do("type " + Register + "affirmPassword/Input " + affirm);
        run.Do("send ConfirmChangeAccount");
    }

    static bool Gone(string path) { return GameRun.Anchor.Find(path) == null; }

    [Fact]
    public void BindingSendsOnlyMatchingPasswordsSavesTheAccountAndBackToLoginReconnects() {
        using (GameRun run = GameRun.EnterGame("13 6 -> 13 6 b:0")) {
            run.Do("send OpenUserCenterPanel");
            run.Do("send OpenChangeAccount");
            Bind(run, "newacct1", "secret11", "secret12");
            // A mismatch is caught before sending. The 0.3 second wait gives a late send time to
            // appear before the check that none went out.
            Assert.Equal("密码不一致", GameRun.Label("TipWindow/text"));
            run.Wait(0.3);
            Assert.Empty(run.Got(13, 6));

            Bind(run, "newacct1", "secret11", "secret11");
            run.Until(() => PlayerPrefs.GetString(SaveName.PlayAccount) == "newacct1");
            // Single fails unless exactly one message went out. The payload holds the account
            // first and then the password.
            Read_Cache sent = GameRun.Payload(run.Got(13, 6).Single());
            Assert.Equal("newacct1", sent.ReadString());
            Assert.Equal("secret11", sent.ReadString());
            Assert.Equal("secret11", PlayerPrefs.GetString(SaveName.PlayPassWord));
            run.Wait(0.1);
            Assert.True(Gone("ChangeAccountPanel") && Gone("UserCenterPanel"));

            run.Do("send OpenUserCenterPanel");
            Assert.Equal("newacct1(已绑定)", GameRun.Label("UserCenterPanel/contents/contentTxt"));
            Assert.False(GameRun.Anchor.Find("UserCenterPanel/contents/BindingBtn").gameObject.activeSelf);

            run.Do("send ChangeAccountBtn");
            // Returning to login is done once two messages have been recorded under 10 and 5 and
            // the login panel exists. The socket must then be unlinked and the bound flag cleared.
            run.Until(() => run.Got(10, 5).Length == 2 && !Gone("LoginPanel"));
            run.Wait(0.1);
            Assert.Equal(Enum_SocketLinkState.Nothing, ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState);
            Assert.True(Gone("MainPane") && Gone("UserCenterPanel"));
            Assert.Equal(0, MainScripts.playDataManage.company.companyInfo.isBand);
        }
    }

    [Fact]
    public void BadBindingsGivePromptsAndSendNothingAFailedReplyKeepsThePanel() {
        using (GameRun run = GameRun.EnterGame("13 6 -> 13 6 b:1")) {
            run.Do("send OpenChangeAccount");
            // Each of these fails a different check: an empty account, an account containing a
            // character the format rejects, and a password too short. Each has its own tip text.
            Bind(run, "", "secret11", "secret11");
            Assert.Equal("请填写完整账号信息", GameRun.Label("TipWindow/text"));
            Bind(run, "ab#cd12", "secret11", "secret11");
            Assert.Equal("账号格式不对", GameRun.Label("TipWindow/text"));
            Bind(run, "newacct1", "short", "short");
            Assert.Equal("密码格式不对", GameRun.Label("TipWindow/text"));
            run.Wait(0.3);
            Assert.Empty(run.Got(13, 6));

            // Fields 1 and 2 are judged as they stand after the last Bind, which left "newacct1"
            // and "short". The account flag therefore shows right and the password flag shows
            // wrong.
            run.Do("send RegisterJudge_Band 1");
            run.Do("send RegisterJudge_Band 2");
            Assert.Equal("right", GameRun.Anchor.Find(Register + "account/flag").GetComponent<UISprite>().spriteName);
            Assert.Equal("wrong", GameRun.Anchor.Find(Register + "password/flag").GetComponent<UISprite>().spriteName);

            Bind(run, "newacct1", "secret11", "secret11");
            // With this script, the reply reads as result 1. The panel stays open, the account is
            // not saved and the bound flag stays 0.
            run.Until(() => run.Got(13, 6).Length == 1 && ClientSocketData.companyData.changePlayAccount_Read.result == 1);
            run.Wait(0.1);
            Assert.False(Gone("ChangeAccountPanel"));
            Assert.NotEqual("newacct1", PlayerPrefs.GetString(SaveName.PlayAccount));
            Assert.Equal(0, MainScripts.playDataManage.company.companyInfo.isBand);

            run.Do("send CancleChangeAccount");
            run.Wait(0.1);
            Assert.True(Gone("ChangeAccountPanel"));
        }
    }

    [Fact]
    public void ContactUsTypingDrivesTheButtonAFailedSendKeepsTheDraftASentOneCloses() {
        using (GameRun run = GameRun.EnterGame("25 5 -> 25 5 b:1")) {
            const string Input = "ContactUsPanel/contents/Panel/InputTxt";
            run.Do("send ContactUsButtonClickHandle");
            run.Do("type " + Input + " hello");
            // Text in the box gives the active button sprite. Typing nothing gives the other
            // sprite and disables the button's collider, so it cannot be clicked.
            Assert.Equal("g_Button1", GameRun.Anchor.Find("ContactUsPanel/contents/okBtn/bg").GetComponent<UISprite>().spriteName);
            run.Do("type " + Input + " ");
            Assert.Equal("g_Button2", GameRun.Anchor.Find("ContactUsPanel/contents/okBtn/bg").GetComponent<UISprite>().spriteName);
            Assert.False(GameRun.Anchor.Find("ContactUsPanel/contents/okBtn").GetComponent<BoxCollider>().enabled);
            run.Do("type " + Input + " hello");

            run.Do("send SendToContactUsClickHandle");
            run.Until(() => ClientSocketData.mail_Data.contactUs_Read.result == 1);
            run.Wait(0.1);
            Assert.Equal("hello", GameRun.Payload(run.Got(25, 5).Single()).ReadString());
            Assert.True(GameRun.Anchor.Find("ContactUsPanel/contents/okBtn").GetComponent<BoxCollider>().enabled);

            run.Do("send ContactUsCloseClickHandle");
            run.Wait(0.1);
            run.Do("send ContactUsButtonClickHandle");
            // Closing after a send that did not succeed keeps the typed draft, and it shows again
            // when the panel reopens.
            Assert.Equal("hello", GameRun.Label(Input + "/contentTxt"));
            Assert.False(GameRun.Anchor.Find("ContactUsPanel/contents/TextBg").gameObject.activeSelf);

            ClientSocketData.mail_Data.contactUs_Read.result = 0;   // what a 25/5 reply of 0 reads
            // Calling the reply handler directly with result 0 closes the panel, unlike the result
            // 1 case above.
            GameRun.Anchor.GetComponent<UserCenterPanelHandle>().SentToUseReturn();
            run.Wait(0.1);
            Assert.True(Gone("ContactUsPanel"));
        }
    }

    [Fact]
    public void TheUserCenterStaysShutWhileAGameIsMadeAndOnPpChangeAccountKeepsIt() {
        // Starts without EnterGame, on the PP platform, so the user center can be opened directly.
        using (GameRun run = new GameRun("listen 4321", PlatformType.Ios_PP)) {
            run.Wait(0.2);
            ClientSocketData.createGameData.newGameDataManager.isMakeGame = true;
            run.Do("send OpenUserCenterPanel");
            // While a game is being made, opening the user center is refused.
            Assert.True(Gone("UserCenterPanel"));
            ClientSocketData.createGameData.newGameDataManager.isMakeGame = false;
            run.Do("send OpenUserCenterPanel");
            run.Do("send ChangeAccountBtn");
            run.Wait(0.2);
            // On this platform, the change-account button leaves the user center open.
            Assert.False(Gone("UserCenterPanel"));
        }
    }
}
