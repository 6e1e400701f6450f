/*
 * xUnit tests that start a game run listening on port 4321 and add scene components through text
 * commands. They step the engine loop by fixed time steps and check sprite names, states,
 * positions and camera settings. Frames records one reading after each 0.04 s frame. Step sends a
 * command and then runs one 0.05 s frame. Objects are found by name with GameObject.Find right
 * after they are added, and Resources.Folder is engine-wide state, so the first test swaps it only
 * around the commands that load the star images and restores it in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests {
    /// <summary>
    /// Entry i of the result is the reading after i + 1 frames, that is (i + 1) x 0.04 s after the
    /// call; index 18 is therefore 0.76 s in.
    /// </summary>
    static List<string> Frames(int n, Func<string> shown) {
        List<string> seen = new List<string>();
        for (int i = 0; i < n; i++) { EngineLoop.RunFrame(0.04f); seen.Add(shown()); }
        return seen;
    }

    [Fact]
    public void AThreeFrameAnimationShowsFrames123AndWrapsAtItsSpeedStopEndsTheSpriteLoop() {
        // The "N" format gives 32 hex digits with no hyphens, so each run gets its own folder;
        // folder keeps the current Resources.Folder for restoring.
        string dir = Path.Combine(Path.GetTempPath(), "scenetests-" + Guid.NewGuid().ToString("N")), folder = Resources.Folder;
        Directory.CreateDirectory(Path.Combine(dir, "Effect"));
        Directory.CreateDirectory(Path.Combine(dir, "Scene"));
        // The image files are empty; the test only checks the texture names that the star shows.
        for (int i = 1; i <= 3; i++) File.WriteAllBytes(Path.Combine(dir, "Effect", "star_" + i + ".png"), new byte[0]);
        File.WriteAllText(Path.Combine(dir, "Scene", "star.prefab"), "UITexture");   // the star prefab: a texture, no sprite
        using (GameRun run = new GameRun("listen 4321")) {
            run.Wait(0.1);
            // the clips as the scene holds them: 0.3 s for 3 frames
            run.Do("add FramesAnimationHandle coin AnimationName=coin MaxFrame=3 time=0.3");
            UISprite sprite = GameObject.Find("coin").GetComponent<UISprite>();
            Resources.Folder = dir;
            // The finally block puts Resources.Folder back even if the command throws, so later
            // loads use the usual folder.
            try { run.Do("add FramesAnimationHandle star AnimationName=star MaxFrame=3 time=0.3 path=Effect"); } finally { Resources.Folder = folder; }
            UITexture texture = GameObject.Find("star").GetComponent<UITexture>();
            texture.material = new Material();   // the prefab's
            EngineLoop.RunFrame(0.04f);   // the coin starts
            Resources.Folder = dir;
            // Play reads the star frames from the temporary folder, so the swap is repeated around
            // this command.
            try { run.Do("send @star Play"); } finally { Resources.Folder = folder; }

            // the coin's frame and the star's at 0.04 s steps: 0.1 s a frame, so three steps each
            Assert.Equal("coin_1", sprite.spriteName);
            // Substring(5) drops the five-character "coin_" and "star_" prefixes, so each pair is
            // the coin's frame digit followed by the star's; "22" means both show frame 2.
            Assert.Equal("11 11 22 22 22 33 33 33 11 11 11 22", string.Join(" ",
                Frames(12, () => sprite.spriteName.Substring(5) + texture.material.mainTexture.name.Substring(5))));

            // After Stop, the sprite name must not change over ten more frames.
            run.Do("send @coin Stop");
            string stopped = sprite.spriteName;
            Assert.All(Frames(10, () => sprite.spriteName), s => Assert.Equal(stopped, s));
        }
        // Runs after the GameRun is disposed and removes the folder and its files recursively.
        Directory.Delete(dir, true);
    }

    [Fact]
    public void AFanActsWithItsHeadsHoldTimesBecomesSpecialAndWalksToANeighbourSeatThenStands() {
        using (GameRun run = new GameRun("listen 4321")) {
            run.Wait(0.1);
            run.Do("add FanType fan");
            GameObject fan = GameObject.Find("fan");
            FanType fanType = fan.GetComponent<FanType>();
            UISprite head = new GameObject("head").AddComponent<UISprite>();   // the prefab's head
            head.transform.parent = fan.transform;
            // The seat number and the local position are set to agree, so the neighbour seats
            // checked below are 2 and 4.
            fanType.pos = 3;
            fan.transform.localPosition = UIBattleHandle.FunsPosToPos(3);

            run.Do("send @fan Init 0");
            // Init 0 gives the head the role1001_1 atlas and its first standing frame.
            Assert.Equal(new[] { "role1001_1_stand (1)", "role1001_1" }, new[] { head.spriteName, head.atlas.name });
            // hiding ends its coroutines (the engine's rule), so the random auto-walk cannot cut in below
            fan.SetActive(false);
            fan.SetActive(true);

            run.Do("send @fan SetFansType 3");
            Assert.Equal("role4003_1_stand (1)", head.spriteName);
            run.Do("send @fan SetFansType 1");
            Assert.Equal(FanType.FanState.special, fanType.state);
            // role3001_4 stands 26 x 0.03 s on its first frame, then 5 x 0.03 s
            List<string> seen = Frames(24, () => head.spriteName);
            Assert.Equal(new[] { "role3001_4_stand (1)", "role3001_4_stand (2)", "role3001_4_stand (3)" }, new[] { seen[18], seen[19], seen[23] });

            run.Do("send @fan MoveAuto");
            Vector3 seat = fanType.targetPos;
            Assert.Contains(seat, new[] { UIBattleHandle.FunsPosToPos(2), UIBattleHandle.FunsPosToPos(4) });
            // The fan faces 180 degrees when its target x is below -150, and 0 degrees otherwise.
            Assert.Equal(seat.x < -150 ? 180 : 0, Math.Round(fan.transform.localEulerAngles.y));
            Assert.Equal("role3001_4_walk (1)", head.spriteName);
            run.Wait(2.5);   // 100 units take 5 s
            Assert.Equal(FanType.FanActType.move, fanType.actType);
            // The fan arrives at 5.3 s in all, past the 5 s walk, and goes back to standing.
            run.Wait(2.8);
            Assert.Equal(seat, fan.transform.localPosition);
            Assert.Equal(FanType.FanActType.stand, fanType.actType);
            Assert.StartsWith("role3001_4_stand (", head.spriteName);
        }
    }

    // one finger drags by (4, 2): true when the view and its pivot turn with it, false when the view goes back to its angle
    static bool DragTurns(GameRun run) {
        // Resetting to identity makes each call measure a single drag from the same starting
        // angle.
        GameObject.Find("SceneCamera").transform.localRotation = Quaternion.identity;
        Step(run, "drag 4 2");
        // Keeps only the rotation part of the output, which is the text before the first ']'.
        string angle = run.Do("show @SceneCamera").Split(']')[0];
        Assert.Contains(angle, new[] { "SceneCamera [rotation (1.0, 358.0, 0.0)", "SceneCamera [rotation (27.8, 320.0, 1.5)" });
        if (angle.Contains("358")) Assert.StartsWith("referenceObj [rotation (1.0, 358.0, 0.0)]", run.Do("show @referenceObj"));
        return angle.Contains("358");
    }

    // the command's input is read in the next frame
    static void Step(GameRun run, string command) {
        run.Do(command);
        EngineLoop.RunFrame(0.05f);
    }

    [Fact]
    public void GesturesTurnTheViewOnlyZoomedInZoomWithin13To27AndSwitchToTheCloseUpCamera() {
        using (GameRun run = new GameRun("listen 4321")) {
            run.Wait(0.1);
            // the scene's pivot and close-up camera; the scene camera is the one SceneRoot loaded
            run.Do("add Transform referenceObj");
            run.Do("add Camera FeatureCamera");
            run.Do("add SceneGestureHandle gestures");
            run.Wait(0.05);
            // Zero rotations are removed from the output, so only the far planes are compared.
            Func<string> planes = () => (run.Do("show @SceneCamera") + run.Do("show @FeatureCamera")).Replace("[rotation (0.0, 0.0, 0.0)] ", "");
            Assert.Equal("SceneCamera [camera far 2000]\nFeatureCamera [camera far 0]\n", planes());
            // Each call swaps which camera has the 2000 far plane, so two calls bring back the
            // first setting.
            run.Do("send @gestures changeFeatureCameraHandle");
            Assert.Equal("SceneCamera [camera far 0]\nFeatureCamera [camera far 2000]\n", planes());
            run.Do("send @gestures changeFeatureCameraHandle");
            Assert.Equal("SceneCamera [camera far 2000]\nFeatureCamera [camera far 0]\n", planes());

            Assert.False(DragTurns(run));   // zoomed out at 27
            Step(run, "wheel 1");
            Assert.True(DragTurns(run));    // 26
            Step(run, "wheel -100");
            Step(run, "wheel 1");
            Assert.True(DragTurns(run));    // held at 27, then 26
            Step(run, "wheel 100");
            Step(run, "wheel -14");
            Assert.False(DragTurns(run));   // held at 13, then 27
            Step(run, "pinch 0 0 100 0");   // spreading (measured from nothing): 26
            Step(run, "pinch 0 0 90 0");    // closing: 27
            Assert.False(DragTurns(run));
            // Pinch distances 100, 110 .. 240 keep spreading; the zoom goes from 26 down to 13 and
            // stays at 13 for the last steps.
            for (int i = 1; i <= 15; i++) Step(run, "pinch 0 0 " + (90 + 10 * i) + " 0");    // spreading: 26 .. 13, held at 13
            // Distances 230 down to 110 close the pinch in 13 steps, raising the zoom from 14 to
            // 26.
            for (int i = 1; i <= 13; i++) Step(run, "pinch 0 0 " + (240 - 10 * i) + " 0");   // closing: 14 .. 26
            Assert.True(DragTurns(run));
            Step(run, "pinch 0 0 100 0");   // 27
            Assert.False(DragTurns(run));
        }
    }
}
