using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests {
    static List<string> Frames(int n, Func<string> shown) {
        List<string> seen = new List<string>();
        for (int i = 0; i < n; i++) { EngineLoop.RunFrame(0.04f); seen.Add(shown()); }
        return seen;
    }

    [Fact]
    public void AThreeFrameAnimationShowsFrames123AndWrapsAtItsSpeedStopEndsTheSpriteLoop() {
        string dir = Path.Combine(Path.GetTempPath(), "scenetests-" + Guid.NewGuid().ToString("N")), folder = Resources.Folder;
        Directory.CreateDirectory(Path.Combine(dir, "Effect"));
        for (int i = 1; i <= 3; i++) File.WriteAllBytes(Path.Combine(dir, "Effect", "star_" + i + ".png"), new byte[0]);
        using (GameRun run = new GameRun("listen 4321")) {
            run.Wait(0.1);
            run.Do("add FramesAnimationHandle coin");
            // what their prefabs hold: a sprite (the placeholder makes it) or a texture only, and the clip (0.3 s for 3 frames)
            UISprite sprite = GameObject.Find("coin").GetComponent<UISprite>();
            UITexture texture = new GameObject("star").AddComponent<UITexture>();
            texture.gameObject.AddComponent<FramesAnimationHandle>();
            texture.material = new Material();
            foreach (FramesAnimationHandle clip in new[] { sprite.GetComponent<FramesAnimationHandle>(), texture.GetComponent<FramesAnimationHandle>() }) {
                clip.AnimationName = clip.name;
                clip.MaxFrame = 3;
                clip.time = 0.3f;
                clip.path = "Effect";
            }
            EngineLoop.RunFrame(0.04f);   // the coin starts
            Resources.Folder = dir;
            try { run.Do("send @star Play"); } finally { Resources.Folder = folder; }

            // the coin's frame and the star's at 0.04 s steps: 0.1 s a frame, so three steps each
            Assert.Equal("coin_1", sprite.spriteName);
            Assert.Equal("11 11 22 22 22 33 33 33 11 11 11 22", string.Join(" ",
                Frames(12, () => sprite.spriteName.Substring(5) + texture.material.mainTexture.name.Substring(5))));

            run.Do("send @coin Stop");
            string stopped = sprite.spriteName;
            Assert.All(Frames(10, () => sprite.spriteName), s => Assert.Equal(stopped, s));
        }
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
            fanType.pos = 3;
            fan.transform.localPosition = UIBattleHandle.FunsPosToPos(3);

            run.Do("send @fan Init 0");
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
            Assert.Equal(seat.x < -150 ? 180 : 0, Math.Round(fan.transform.localEulerAngles.y));
            Assert.Equal("role3001_4_walk (1)", head.spriteName);
            run.Wait(2.5);   // 100 units take 5 s
            Assert.Equal(FanType.FanActType.move, fanType.actType);
            run.Wait(2.8);
            Assert.Equal(seat, fan.transform.localPosition);
            Assert.Equal(FanType.FanActType.stand, fanType.actType);
            Assert.StartsWith("role3001_4_stand (", head.spriteName);
        }
    }

    // one finger drags by (4, 2): true when the view turns with it, false when it goes back to its angle
    static bool DragTurns(Transform camera, Transform reference) {
        camera.localRotation = Quaternion.identity;
        Input.PutTouches(new Touch { phase = TouchPhase.Moved });
        Input.SetAxis("Mouse X", 4);
        Input.SetAxis("Mouse Y", 2);
        EngineLoop.RunFrame(0.05f);
        Quaternion turned = Quaternion.Euler(1, -2, 0);
        Assert.Contains(camera.localRotation, new[] { turned, Quaternion.Euler(27.75f, -40, 1.5f) });
        if (camera.localRotation.Equals(turned)) Assert.Equal(turned, reference.localRotation);
        return camera.localRotation.Equals(turned);
    }

    static void Pinch(float spread) {
        Input.PutTouches(new Touch { phase = TouchPhase.Moved }, new Touch { position = new Vector2(spread, 0), phase = TouchPhase.Moved });
        EngineLoop.RunFrame(0.05f);
    }

    static void Wheel(float turn) {
        Input.SetAxis("Mouse ScrollWheel", turn);
        EngineLoop.RunFrame(0.05f);
    }

    [Fact]
    public void GesturesTurnTheViewOnlyZoomedInZoomWithin13To27AndSwitchToTheCloseUpCamera() {
        using (GameRun run = new GameRun("listen 4321")) {
            run.Wait(0.1);
            // the scene's pivot and close-up camera; the scene camera is the one SceneRoot loaded
            Transform reference = new GameObject("referenceObj").transform;
            Camera feature = new GameObject("FeatureCamera").AddComponent<Camera>();
            Camera scene = GameObject.Find("SceneCamera").GetComponent<Camera>();
            run.Do("add SceneGestureHandle gestures");
            run.Wait(0.05);
            Assert.Equal(new[] { 0f, 2000f }, new[] { feature.farClipPlane, scene.farClipPlane });
            run.Do("send @gestures changeFeatureCameraHandle");
            Assert.Equal(new[] { 2000f, 0f }, new[] { feature.farClipPlane, scene.farClipPlane });
            run.Do("send @gestures changeFeatureCameraHandle");
            Assert.Equal(new[] { 0f, 2000f }, new[] { feature.farClipPlane, scene.farClipPlane });

            Assert.False(DragTurns(scene.transform, reference));   // zoomed out at 27
            Wheel(1);
            Assert.True(DragTurns(scene.transform, reference));    // 26
            Wheel(-100);
            Wheel(1);
            Assert.True(DragTurns(scene.transform, reference));    // held at 27, then 26
            Wheel(100);
            Wheel(-14);
            Assert.False(DragTurns(scene.transform, reference));   // held at 13, then 27
            Pinch(100);                                             // spreading (measured from nothing): 26
            Pinch(90);                                              // closing: 27
            Assert.False(DragTurns(scene.transform, reference));
            for (int i = 1; i <= 15; i++) Pinch(90 + 10 * i);       // spreading: 26 .. 13, held at 13
            for (int i = 1; i <= 13; i++) Pinch(240 - 10 * i);      // closing: 14 .. 26
            Assert.True(DragTurns(scene.transform, reference));
            Pinch(100);                                             // 27
            Assert.False(DragTurns(scene.transform, reference));
        }
    }
}
