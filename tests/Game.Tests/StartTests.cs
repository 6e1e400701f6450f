/*
 * Covers startup order and how login replies are routed. The start loads the tables, asks for the
 * version with 10/5 as the first request, registers with 10/20, and shows the login panel. A
 * registration result of 0 is stored in loginData and leads to a verify request carrying the same
 * account, while an unknown 99/1 reply is ignored.
 */
using UnityEngine;
using Xunit;

public class StartTests {
    [Fact]
    public void TheStartLoadsTablesConnectsAsksVersionThenRegistersAndShowsLogin() {
        using (GameRun run = new GameRun("listen 4321")) {
            run.Until(() => run.Got(10, 20).Length == 1);
            Assert.NotEmpty(MainScripts.GetDataBase.staff);
            Assert.Single(run.Got(10, 5));
            // The version request must be the very first one the server receives.
            Assert.True(run.Server.Requests[0].MainCmd == 10 && run.Server.Requests[0].Cmd == 5);
            Assert.Contains("LoginPanel", run.Do("show"));
        }
    }

    [Fact]
    public void ALoginReplyIsReadIntoLoginDataAndReachesItsHandlerUnknownOnesAreIgnored() {
        // a machine account registered (10/20 result 0) is verified next (10/1); 99/1 is unknown
        using (GameRun run = new GameRun("listen 4321\n10 20 -> 99 1 i:5\n10 20 -> 10 20 b:0")) {
            run.Until(() => run.Got(10, 1).Length == 1);
            Assert.Equal(0, ClientSocketData.loginData.readLoginDataRegisterAccount.resoult);
            Read_Cache verify = GameRun.Payload(run.Got(10, 1)[0]);
            // Verify reuses the account string that registration sent.
            Assert.Equal(verify.ReadString(), GameRun.Payload(run.Got(10, 20)[0]).ReadString());
        }
    }
}
