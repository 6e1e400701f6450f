/*
 * Checks each platform SDK's login path and the in-app purchase callbacks against a fake Android
 * activity and a fake iOS bridge that record calls and can report a signed-in user. A constructor
 * and Dispose pair resets the activity and clears both static SDK users around every test, so a
 * signed-in user never leaks into the next one. Each platform's verify request 10/1 carries the
 * account fields, a platform code (3 for 91, 2 for 360, 4 for PP) and, where used, a session or
 * token. Calls counts recorded calls by name, and Gui reads the last drawn GUI frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SdkTests : IDisposable {
    /// <summary>
    /// Every test gets a new activity, so its calls list starts empty.
    /// </summary>
    public SdkTests() { AndroidActivity.currentActivity = new AndroidActivity(); }

    /// <summary>
    /// Both SDK users are statics read by the fakes, so they must be cleared even when a test
    /// fails.
    /// </summary>
    public void Dispose() { AndroidActivity.SdkUser = null; Bonjour.SdkUser = null; }

    static int Calls(string call) { return AndroidActivity.currentActivity.calls.Count(c => c == call); }

    static string Gui() { return string.Join("\n", GUI.LastFrame); }

    [Fact]
    public void TheNinetyOneSdkSignedInAsATestUserVerifiesWithItsUinAndSession() {
        // Setting SdkUser makes the fake SDK report that user as signed in.
        AndroidActivity.SdkUser = "alice";
        using (GameRun run = new GameRun("listen 4441", PlatformType.Android_91)) {
            // The test SDK component is added on an object named SDK91; its start triggers the
            // login described below.
            run.Do("add Test91SDK SDK91");
            // the login panel's start asks the SDK to log in; its success callback logs in by platform
            run.Until(() => run.Got(10, 1).Length == 1);
            Read_Cache verify = GameRun.Payload(run.Got(10, 1)[0]);
            Assert.Equal("alice", verify.ReadString());
            // The 91 request sends the user as both of its first two strings, then platform code 3
            // and the session.
            Assert.Equal("alice", verify.ReadString());
            Assert.Equal(3, verify.ReadInt());
            Assert.Equal("session-alice", verify.ReadString());
            run.Until(() => Gui().Contains("回调：账号登陆成功alice"));
        }
        // Clean is counted after the run is disposed, so it runs once when a 91 run shuts down.
        Assert.Equal(1, Calls("Clean"));
    }

    [Fact]
    public void On360TheListenersLoginCallbackVerifiesTheSdkUser() {
        AndroidActivity.SdkUser = "bob";
        using (GameRun run = new GameRun("listen 4331", PlatformType.Android_360)) {
            run.Until(() => run.Got(10, 1).Length == 1);
            Read_Cache verify = GameRun.Payload(run.Got(10, 1)[0]);
            Assert.Equal("bob", verify.ReadString());
            Assert.Equal("bob", verify.ReadString());
            Assert.Equal(2, verify.ReadInt());
        }
    }

    [Fact]
    public void OnPpTheSdkUserVerifiesWithItsTokenAndWithoutOneNoLoginIsSent() {
        Bonjour.SdkUser = "pat";
        using (GameRun run = new GameRun("listen 4451", PlatformType.Ios_PP)) {
            run.Until(() => run.Got(10, 1).Length == 1);
            Read_Cache verify = GameRun.Payload(run.Got(10, 1)[0]);
            // PP leaves both account strings empty and carries the user only in its token.
            Assert.Equal("", verify.ReadString());
            Assert.Equal("", verify.ReadString());
            Assert.Equal(4, verify.ReadInt());
            Assert.Equal("token-pat", verify.ReadString());
        }
        Bonjour.SdkUser = null;
        using (GameRun run = new GameRun("listen 4451", PlatformType.Ios_PP)) {
            run.Wait(2);
            // With no user the fake never reports a login, so two seconds pass with no 10/1.
            Assert.Empty(run.Got(10, 1));
        }
    }

    [Fact]
    public void WithoutAnSdkUserNoLoginIsSentAndTheButtonsKeysAndCallbacksReachTheSdk() {
        using (GameRun run = new GameRun("listen 4441", PlatformType.Android_91)) {
            // Each entry adds a component on a named object, so the buttons and @TF or @ppsdk
            // messages below have receivers.
            foreach (string add in new[] { "Test91SDK SDK91", "demo", "testFunction TF", "Main ppsdk" }) run.Do("add " + add);
            // The start's own login call must land first, so the count below can include it.
            run.Until(() => Calls("startLogin") == 1);
            run.Do("press 普通登录");
            run.Do("press 登录");
            run.Do("send @TF Login");
            // A PP callback alone does not log in while the PP SDK's login state is not 1, so no
            // verify is sent.
            run.Do("send @ppsdk U3D_loginCallBack token");  // the PP SDK's login state is not 1
            Input.PressKey(KeyCode.Escape);
            run.Wait(0.3);
            Assert.Equal(1, Calls("LsNdLogin"));
            // The start's call plus two from the buttons or messages give three startLogin calls.
            Assert.Equal(3, Calls("startLogin"));
            // Escape reaches the SDK as a single startExitGame call.
            Assert.Equal(1, Calls("startExitGame"));
            Assert.Contains("回调：账号登陆失败", Gui());
            Assert.Empty(run.Got(10, 1));
        }
    }

    [Fact]
    public void TheStoresSuccessCallbackSendsTheReceiptOnTheGameSocketAndTheKeychainKeyRegisters() {
        using (GameRun run = new GameRun(GameRun.Login)) {
            run.Until(() => run.Do("show").Contains("serverItem0"));
            // The first 10/20 comes from the start; the keychain key adds a second one that
            // carries "key1".
            run.Do("send @AppStore GetResult N:key1");
            run.Until(() => run.Got(10, 20).Length == 2);
            Assert.Equal("key1", GameRun.Payload(run.Got(10, 20)[1]).ReadString());
            run.Do("send ChooseServer 1");
            run.Do("send EnterServer");
            // A purchase callback needs an entered game socket, so the run waits for the 10/4
            // enter request first.
            run.Until(() => run.Got(10, 4).Length == 1);
            run.Do("send @AppStore GoOnFail");
            // The failure sends nothing, so Single below sees only the success's request.
            run.Do("send @AppStore GoOnSuccess receipt-1");
            run.Until(() => run.Got(13, 7).Length > 0);
            ScriptServer.Request buy = run.Got(13, 7).Single();
            // The receipt goes out on port 4322, not on the login connection.
            Assert.Equal(4322, buy.Port);
            Assert.Equal("receipt-1", GameRun.Payload(buy).ReadString());
            Assert.NotNull(GameRun.Anchor.Find("WindWorlds"));
        }
        // On this run's platform nothing calls Clean, unlike the 91 run above.
        Assert.Equal(0, Calls("Clean"));
    }
}
