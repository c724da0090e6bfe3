/*
 * Plays the level scripts built from switches, wheels, routes, platform switches, the rino and the
 * exits. Each test builds a Level1Scene for its manager and dialog and adds objects with
 * Level1Scene.Add and the Scene helpers. It then drives frames with Scene.Run and Scene.Press and
 * checks positions, flags and Host.LoadedScene. Kid builds the route-following kid with ground
 * beneath it. Switch and Wheel wire a player-operated switch to a wheel that unlocks one stop of a
 * Level2Movement.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    // The kid as the level scenes hold it: its capsule, its rigidbody, its AI and its route, and
    // ground under it on layer 8.
    private static T Kid<T>(Transform player) where T : Component, new()
    {
        // The ground is centred at (20, -0.55) with height 1, so its top is at y -0.05, just under
        // the kid at 0; being 100 wide, it spans x -30 to 70.
        BoxCollider2D ground = Level1Scene.Add<BoxCollider2D>("ground", 20, -0.55f);
        ground.size = new Vector2(100, 1);
        ground.gameObject.layer = 8;
        // The ChildController tag is what lets a kid trip switches, as the kid placed at x 10 in
        // the first test does.
        CapsuleCollider2D kid = Level1Scene.Add<CapsuleCollider2D>("kid", 0, 0, "ChildController");
        kid.gameObject.AddComponent<Rigidbody2D>();
        AILevel2 ai = kid.gameObject.AddComponent<AILevel2>();
        ai.playerTrans = player;
        // The mask selects layer 8, the ground's layer set above.
        ai.groundMask = 1 << 8;
        return kid.gameObject.AddComponent<T>();
    }

    private static SwitchController Switch(float x, Wheel wheel)
    {
        SwitchController sc = Scene.Area<SwitchController>("switch", x, 1);
        sc.on = new GameObject("on");
        sc.off = new GameObject("off");
        sc.controlledDevice = wheel;
        return sc;
    }

    private static Wheel Wheel(Level2Movement l2m, int index, bool end = false)
    {
        Wheel wheel = Level1Scene.Add<Wheel>("wheel");
        // The wheel turns 90 degrees per second toward 90 degrees, so one turn takes a second. The
        // first test expects about 45 degrees at 0.5 s and nearly 90 after 1.2 s.
        wheel.rotateSpeed = 90;
        wheel.degree = 90;
        wheel.direction = 1;
        wheel.l2m = l2m;
        wheel.index = index;
        wheel.end = end;
        return wheel;
    }

    [Fact]
    public void SwitchesTurnWheelsThatAllowTheRoute()
    {
        new Level1Scene("A\nHi");
        Level2Movement route = Scene.Hidden<Level2Movement>("route");
        route.canMove = new bool[5];
        route.waitIndex = 4;
        Level2Movement other = Scene.Hidden<Level2Movement>("other route");
        other.canMove = new bool[5];
        Wheel first = Wheel(route, 2);
        // byPlayer at x 0 turns wheel 2 of route. byKid at x 10 turns wheel 0 of other, which is
        // marked as an end wheel.
        SwitchController byPlayer = Switch(0, first);
        SwitchController byKid = Switch(10, Wheel(other, 0, true));
        TriggersDetection detection = Level1Scene.Add<TriggersDetection>("detection");
        detection.sc = new[] { byPlayer, byKid };
        detection.l2m = route;
        Scene.Player(0);
        Scene.Run(0.1f);
        Assert.True(byPlayer.off.activeSelf);

        // E inside a switch's area turns it on and swaps its off object for its on object.
        Scene.Press(KeyCode.E);
        Assert.True(byPlayer.isOn);
        Assert.True(byPlayer.on.activeSelf);
        Assert.False(byPlayer.off.activeSelf);
        Scene.Run(0.5f);
        Assert.InRange(first.transform.eulerAngles.z, 40, 50);
        // Stop 2 of the route stays locked while the wheel turns and unlocks only once the 90
        // degrees are done.
        Assert.False(route.canMove[2]);
        Scene.Run(0.7f);
        Assert.InRange(first.transform.eulerAngles.z, 88, 90);
        Assert.True(route.canMove[2]);
        Assert.False(route.end);

        // A kid entering byKid's area turns it on. Its end wheel sets end on both other and the
        // detection's route, while other's stop 0 stays locked.
        Level1Scene.Add<CapsuleCollider2D>("kid", 10, 0, "ChildController");
        Scene.Run(1.2f);
        Assert.True(byKid.isOn);
        Assert.True(other.end);
        Assert.False(other.canMove[0]);
        Assert.True(route.end);

        // A player-tagged collider under the rock makes it unlock stop 1 on the next frame; the
        // rock is then destroyed and compares equal to null.
        Rock rock = Scene.Area<Rock>("rock", 30, 1);
        rock.l2m = route;
        Level1Scene.Add<BoxCollider2D>("falling", 30, 0, "Player");
        Host.Frame(0.02f);
        Assert.True(route.canMove[1]);
        Assert.True(rock == null);
    }

    [Fact]
    public void LevelTwoRouteFollowsWaitsWalksAndStartsTheFinalCheck()
    {
        Level1Scene scene = new Level1Scene("A\nHi");
        // The player at x 6 is the transform the kid's AI is given.
        Transform player = Scene.Player(6);
        Level2Movement route = Kid<Level2Movement>(player);
        // The route has five stops, at x 2, 14.2, 23.4789, 24.4 and 40.55; the kid waits at each
        // one until StartMove.
        route.waitPositions = new[] { new Vector2(2, 0), new Vector2(14.2f, 1), new Vector2(23.4789f, 1), new Vector2(24.4f, 1), new Vector2(40.55f, 1) };
        route.canMove = new bool[5];
        route.move0 = new bool[4];
        route.move0Wait = new[] { 0.5f, 0.5f };
        route.move1 = new bool[1];
        route.move2 = new bool[2];
        route.move2Wait = new[] { 0.5f };
        route.move3 = new bool[2];
        route.move3Wait = new[] { 0.5f };
        route.checkText = new TextAsset("B\nHow do I feel?");
        // After 2 s and an R press, the kid is waiting within 0.25 of the first stop at x 2.
        Scene.Run(2);
        Scene.Press(KeyCode.R);
        Assert.True(route.wait);
        Assert.InRange(route.transform.position.x, 1.75f, 2.25f);

        // Six seconds after StartMove the kid waits at stop 1, raised to y 1, and waitIndex reads
        // 1.
        route.StartMove();
        Scene.Run(6);
        Assert.Equal(1, route.waitIndex);
        Assert.True(route.wait);
        Assert.InRange(route.transform.position.x, 14.1f, 14.3f);
        Assert.InRange(route.transform.position.y, 0.9f, 1.1f);
        // Stops 2 to 4 each take one StartMove and up to 12 s. At the last stop the kid waits near
        // x 40.55, and the final check has not started yet.
        for (int stop = 1; stop < 4; stop++)
        {
            route.StartMove();
            Scene.Run(12);
            Assert.Equal(stop + 1, route.waitIndex);
            Assert.True(route.wait);
        }
        Assert.InRange(route.transform.position.x, 40.45f, 40.65f);
        Assert.False(scene.manager.isFinal);

        // Leaving the last stop starts the final check. isFinal is set and checkText's line is
        // shown, and the levels become one of three states, each a single step away from (1, 1,
        // 1).
        route.StartMove();
        Scene.Run(2);
        Assert.True(scene.manager.isFinal);
        Assert.Equal("How do I feel?", scene.dialog.textLabel.text);
        Assert.Contains(Scene.Levels(), new[] { (2, 1, 1), (1, 2, 1), (1, 1, 0) });

        // Once the level is finished the kid follows the player: with the player at x 50 it stops
        // between 47 and 49, short of the player.
        scene.manager.isFinished = true;
        player.position = new Vector2(50, 0);
        Scene.Run(3);
        Assert.InRange(route.transform.position.x, 47, 49);
    }

    [Fact]
    public void PlatformSwitchesFlipPlatformsAndUnlockTheRoute()
    {
        new Level1Scene("A\nHi");
        FallingPlatform first = Level1Scene.Add<FallingPlatform>("platform");
        FallingPlatform second = Level1Scene.Add<FallingPlatform>("platform");
        // first starts on and second starts off.
        first.isOn = true;
        NewSwitch both = Scene.Area<NewSwitch>("switch", 0, 1);
        both.fp = new[] { first, second };
        NewSwitch one = Scene.Area<NewSwitch>("switch", 10, 1);
        one.fp = new[] { first };
        foreach (NewSwitch ns in new[] { both, one })
        {
            ns.on = new GameObject("on");
            ns.off = new GameObject("off");
            // Each switch has a 1 s cooldown and the detection 0.5 s. The second E, pressed 0.5 s
            // after the first, changes nothing.
            ns.triggerCD = 1;
        }
        PlateformDetection detection = Level1Scene.Add<PlateformDetection>("detection");
        detection.fps = new[] { first, second };
        detection.nss = new[] { both, one };
        detection.triggerCD = 0.5f;
        detection.l3m = Scene.Hidden<Level3Movement>("route");
        detection.l3m.canMove = new bool[2];
        Transform player = Scene.Player(0);
        Scene.Run(0.1f);

        // E at the switch named both flips each of its platforms: first from on to off, second
        // from off to on.
        Scene.Press(KeyCode.E);
        Assert.False(first.isOn);
        Assert.True(second.isOn);
        Assert.True(both.on.activeSelf);
        Assert.False(both.off.activeSelf);
        Scene.Run(0.5f);
        Scene.Press(KeyCode.E);
        Assert.True(second.isOn);
        Assert.True(both.isOn);

        // The switch named one flips first back on; with both platforms on, both switches report
        // finished on the next frame.
        player.position = new Vector2(10, 0);
        Host.Frame(0.02f);
        Scene.Press(KeyCode.E);
        Assert.True(first.isOn);
        Host.Frame(0.02f);
        Assert.True(both.isFinished && one.isFinished);
        // Stop 0 of the level-three route unlocks between 0.4 and 0.6 s later, close to the
        // detection's 0.5 s triggerCD.
        Scene.Run(0.4f);
        Assert.False(detection.l3m.canMove[0]);
        Scene.Run(0.2f);
        Assert.True(detection.l3m.canMove[0]);
        Scene.Run(1);
        // After finishing, E at the switch named one no longer flips first.
        Scene.Press(KeyCode.E);
        Assert.True(first.isOn);
    }

    [Fact]
    public void RinoChasesThePlayerAfterItsDelayAndEndsTheGame()
    {
        Level1Scene scene = new Level1Scene("A\nHi");
        Rino rino = Scene.Area<Rino>("rino", 20, 1);
        Animator anim = rino.gameObject.AddComponent<Animator>();
        // The detection area is 30 wide and centred at x 18, covering x 3 to 33. The player starts
        // outside it at x 40 and then steps inside at 25.
        rino.pd = Scene.Area<PlayerDetection>("rino area", 18, 30);
        rino.chaseSpeed = 2;
        rino.chaseCd = 1;
        rino.l3m = Scene.Hidden<Level3Movement>("route");
        rino.l3m.canMove = new bool[2];
        Transform player = Scene.Player(40);
        rino.playerTrans = player;
        Scene.Run(0.5f);
        // With chaseCd at 1, the rino stands still for 0.9 s after the player enters. By 1.2 s it
        // is running toward greater x with a y rotation of 180.
        player.position = new Vector2(25, 0);
        Scene.Run(0.9f);
        Assert.False(anim.GetBool("Run"));
        Assert.Equal(20, rino.transform.position.x);
        Scene.Run(0.3f);
        Assert.True(anim.GetBool("Run"));
        Assert.True(rino.transform.position.x > 20);
        Assert.Equal(180, rino.transform.eulerAngles.y);

        // Leaving the area stops the rino within a frame or so. Returning at x 10 does not move it
        // again within 0.9 s.
        player.position = new Vector2(40, 0);
        Scene.Run(0.1f);
        float stoppedAt = rino.transform.position.x;
        Assert.False(anim.GetBool("Run"));
        player.position = new Vector2(10, 0);
        Scene.Run(0.9f);
        Assert.Equal(stoppedAt, rino.transform.position.x);
        Assert.False(rino.l3m.canMove[1]);

        // Within 3.5 s more the rino has set showLeft and unlocked stop 1 without ending the game;
        // 2 s later the game-over text names the rino.
        Scene.Run(3.5f);
        Assert.True(rino.showLeft);
        Assert.True(rino.l3m.canMove[1]);
        Assert.False(scene.manager.gameOverUI.activeSelf);
        Scene.Run(2);
        Assert.True(scene.manager.gameOverUI.activeSelf);
        Assert.Contains("rino", scene.manager.gameOverText.text);
    }

    [Fact]
    public void LevelThreeRouteNeedsItsHeightKeepsItsLimitAndStartsTheFinalCheck()
    {
        Level1Scene scene = new Level1Scene("A\nHi");
        Transform player = Scene.Player(11);
        Level3Movement route = Kid<Level3Movement>(player);
        // Stop 1 is at (10.94, 5), higher than the kid stands on the ground; canMove lets leg 0
        // run from the start.
        route.waitPositions = new[] { new Vector2(0, 0), new Vector2(10.94f, 5) };
        route.canMove = new[] { true, false };
        route.move0 = new bool[3];
        route.move0Wait = new[] { 0.5f };
        route.move1 = new bool[4];
        route.move1Wait = new[] { 0.5f };
        route.checkText = new TextAsset("B\nHow do I feel now?");
        // After 6 s and R the kid stands near x 10.94 with its y near 1. waitIndex is 1, but it is
        // not waiting, because it is short of the stop's height.
        Scene.Run(6);
        Scene.Press(KeyCode.R);
        Assert.Equal(1, route.waitIndex);
        Assert.False(route.wait);
        Vector2 kid = route.transform.position;
        Assert.InRange(kid.x, 10.84f, 11.04f);
        Assert.InRange(kid.y, 0.9f, 1.1f);

        // Lowering the stop to the kid's own height makes it wait on the next frame, so height is
        // what held it back.
        route.waitPositions[1].y = kid.y;
        Host.Frame(0.02f);
        Assert.True(route.wait);
        route.waitPositions[1].y = 5;
        // With the player moved to x 0, the kid follows back only as far as x 4.05 to 6, its
        // limit.
        player.position = new Vector2(0, 0);
        Scene.Run(3);
        Assert.InRange(route.transform.position.x, 4.05f, 6);

        // Leaving stop 1 takes the kid to about x 30 and starts the final check; unlike level two,
        // the levels stay (1, 1, 1).
        route.StartMove();
        Scene.Run(12);
        Assert.True(scene.manager.isFinal);
        Assert.Equal("How do I feel now?", scene.dialog.textLabel.text);
        Assert.Equal((1, 1, 1), Scene.Levels());
        Assert.InRange(route.transform.position.x, 30, 30.2f);
    }

    [Fact]
    public void LevelExitsNeedTheirAreaTheKeyAndAFinishedLevel()
    {
        Level1Scene scene = new Level1Scene("A\nHi");
        LevelTrigger exit = Scene.Area<LevelTrigger>("exit", 0, 1);
        exit.nextLevelBox = new GameObject("box");
        // The exit loads scene 2 and the door scene 5; the key at x 30 sets FinalLevel's static
        // hasKey.
        exit.scenceIndex = 2;
        FinalLevel door = Scene.Area<FinalLevel>("door", 20, 1);
        door.nextLevelBox = new GameObject("door box");
        door.boxText = Level1Scene.Add<UnityEngine.UI.Text>("door text");
        door.scenceIndex = 5;
        Scene.Area<Key>("key", 30, 1);
        // hasKey is static, so it is reset here.
        FinalLevel.hasKey = false;
        Transform player = Scene.Player(10);
        Scene.Run(0.1f);

        player.position = new Vector2(0, 0);
        Host.Frame(0.02f);
        // Entering the exit shows its box, but Up does nothing while the level is unfinished;
        // Host.LoadedScene stays -1, meaning nothing has loaded.
        Assert.True(exit.nextLevelBox.activeSelf);
        Scene.Press(KeyCode.UpArrow);
        Assert.Equal(-1, Host.LoadedScene);
        player.position = new Vector2(10, 0);
        Host.Frame(0.02f);
        Assert.False(exit.nextLevelBox.activeSelf);

        // The door's text follows its state: it asks for the key first, then, with the key, asks
        // to make the kid happy. It offers Up only once the level is finished.
        player.position = new Vector2(20, 0);
        Host.Frame(0.02f);
        Assert.True(door.nextLevelBox.activeSelf);
        Assert.Equal("You should get the key first!", door.boxText.text);
        player.position = new Vector2(30, 0);
        Host.Frame(0.02f);
        Assert.True(FinalLevel.hasKey);
        player.position = new Vector2(20, 0);
        Host.Frame(0.02f);
        Assert.Equal("Try to make your kid happy first?", door.boxText.text);
        Scene.Press(KeyCode.UpArrow);
        Assert.Equal(-1, Host.LoadedScene);

        // Up away from any area loads nothing, even with the level finished.
        player.position = new Vector2(10, 0);
        scene.manager.isFinished = true;
        Scene.Press(KeyCode.UpArrow);
        Assert.Equal(-1, Host.LoadedScene);
        player.position = new Vector2(20, 0);
        Host.Frame(0.02f);
        Assert.Equal("Press \"Up\" to pass this game!", door.boxText.text);
        Scene.Press(KeyCode.UpArrow);
        Assert.Equal(5, Host.LoadedScene);

        // A fresh finished scene with the player inside the exit: Up loads scene 2.
        new Level1Scene("A\nHi").manager.isFinished = true;
        exit = Scene.Area<LevelTrigger>("exit", 0, 1);
        exit.nextLevelBox = new GameObject("box");
        exit.scenceIndex = 2;
        Scene.Player(0);
        Host.Frame(0.02f);
        Scene.Press(KeyCode.UpArrow);
        Assert.Equal(2, Host.LoadedScene);
    }
}
