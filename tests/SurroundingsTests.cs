/*
 * Exercises the smaller scene scripts, one per test: a sign, the piano, water, a moving platform,
 * box pushing and the kid's shock at a hard landing. Each test builds only what its script needs,
 * with trigger areas from Scene.Area and the player from Scene.Player. It then steps frames and
 * checks display objects, manager flags, positions and emotion levels.
 */
using Cainos;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurroundingsTests
{
    [Fact]
    public void SignShowsItsTextOnEOnlyNearIt()
    {
        // A bare scene is enough here, since the sign is not expected to use the manager.
        Host.NewScene();
        NPC npc = Scene.Area<NPC>("sign", 0, 2);
        npc.gameObject.AddComponent<PixelCharacter>();
        npc.dialogBox = Level1Scene.Add<Image>("dialog box");
        npc.dialogBox.gameObject.SetActive(false);
        npc.dialogBoxText = Level1Scene.Add<Text>("dialog box text");
        npc.inputText = "Watch out for the water!";
        Transform player = Scene.Player(10);
        Host.Frame(0.02f);
        // After its first frame the sign's PixelCharacter faces -1.
        Assert.Equal(-1, npc.GetComponent<PixelCharacter>().Facing);

        // E away from the sign does nothing. Near it, E shows the box with inputText, and walking
        // away hides the box again.
        Scene.Press(KeyCode.E);
        Assert.False(npc.dialogBox.gameObject.activeSelf);
        player.position = new Vector2(0, 0);
        Host.Frame(0.02f);
        Scene.Press(KeyCode.E);
        Assert.True(npc.dialogBox.gameObject.activeSelf);
        Assert.Equal("Watch out for the water!", npc.dialogBoxText.text);
        player.position = new Vector2(10, 0);
        Host.Frame(0.02f);
        Assert.False(npc.dialogBox.gameObject.activeSelf);
    }

    [Fact]
    public void PianoPlaysAndTeachesTheSongWhileThePlayerIsThere()
    {
        Level1Scene scene = new Level1Scene("A\nHi");
        // The music plays and learnSong, one of CanDoAction's flags, is set only while the player
        // is in the piano's area; leaving resets both.
        Piano piano = Scene.Area<Piano>("piano", 0, 2);
        piano.music = new GameObject("music");
        piano.music.SetActive(false);
        Transform player = Scene.Player(0);
        Host.Frame(0.02f);
        Assert.True(piano.music.activeSelf);
        Assert.True(scene.manager.learnSong);
        player.position = new Vector2(10, 0);
        Host.Frame(0.02f);
        Assert.False(piano.music.activeSelf);
        Assert.False(scene.manager.learnSong);
    }

    [Fact]
    public void WaterEndsTheGameAndHoldsTheFallerAtItsLine()
    {
        Level1Scene scene = new Level1Scene("A\nHi");
        // The falling object starts at y -6.9, above the water. At y -7.5 it brings up the
        // game-over UI naming the water and is put back at y -6.98.
        Level1Water faller = Level1Scene.Add<Level1Water>("player", 0, -6.9f);
        Host.Frame(0.02f);
        Assert.False(scene.manager.gameOverUI.activeSelf);
        faller.transform.position = new Vector2(0, -7.5f);
        Host.Frame(0.02f);
        Assert.True(scene.manager.gameOverUI.activeSelf);
        Assert.Contains("water", scene.manager.gameOverText.text);
        Assert.Equal(-6.98f, faller.transform.position.y);
    }

    [Fact]
    public void MovingPlatformCarriesThePlayerBetweenItsPointsAndWaits()
    {
        Host.NewScene();
        Transform level = new GameObject("level").transform;
        // The player is parented under level so that reparenting onto the platform and back can
        // both be checked.
        Transform player = Level1Scene.Add<BoxCollider2D>("player", 0, 0.5f, "PlayerController").transform;
        player.parent = level;
        MovingPlatform platform = Scene.Area<MovingPlatform>("platform", 0, 2, 1);
        platform.speed = 5;
        platform.waitTime = 0.5f;
        platform.playerTransform = player;
        // Points A at the origin and B at x 5 are 5 apart, so at speed 5 the platform crosses in a
        // second, carrying the player with it.
        platform.MovePos = new[] { new GameObject("A").transform, new GameObject("B").transform };
        platform.MovePos[1].position = new Vector2(5, 0);
        Scene.Run(1.1f);
        Assert.Equal(platform.transform, player.parent);
        Assert.Equal(5, platform.transform.position.x, 0.01);
        Assert.Equal(5, player.position.x, 0.01);
        // The platform waits 0.5 s at B: still at 5 after 0.3 s, on its way back by 0.6 s, with
        // the player moving along.
        Scene.Run(0.3f);
        Assert.Equal(5, platform.transform.position.x, 0.01);
        Scene.Run(0.3f);
        Assert.InRange(platform.transform.position.x, 3, 4.5f);
        Assert.Equal(platform.transform.position.x, player.position.x, 0.01);

        // Moving the player off the platform returns it to level.
        player.position = new Vector2(20, 0.5f);
        Host.Frame(0.02f);
        Assert.Equal(level, player.parent);
    }

    [Fact]
    public void PlayerCarriesTheBoxItFacesAndReleasesItWhenTurning()
    {
        Host.NewScene();
        PushBox pusher = Level1Scene.Add<PushBox>("player");
        PixelCharacter character = pusher.gameObject.AddComponent<PixelCharacter>();
        // boxMask selects layer 9, the layer the boxes are put on.
        pusher.boxMask = 1 << 9;
        BoxPushed box = Level1Scene.Add<BoxPushed>("box", 1, 1, "pushable");
        box.gameObject.AddComponent<BoxCollider2D>();
        box.gameObject.layer = 9;
        Host.Frame(0.02f);
        Assert.True(box.beingPushed);
        // While pushing, moving the pusher to x 1 carries the box to 2, keeping their one-unit
        // gap.
        pusher.transform.position = new Vector2(1, 0);
        Host.Frame(0.02f);
        Assert.Equal(2, box.transform.position.x, 0.01);

        // Facing away releases the box and unparents it. The check after moving the pusher needs
        // no frame, since only a parented box would move along at once.
        character.Facing = -1;
        Host.Frame(0.02f);
        Assert.False(box.beingPushed);
        Assert.Null(box.transform.parent);
        pusher.transform.position = new Vector2(3, 0);
        Assert.Equal(2, box.transform.position.x, 0.01);

        // Turning straight onto another box lets go of the first.
        BoxPushed other = Level1Scene.Add<BoxPushed>("other box", 4, 1, "pushable");
        other.gameObject.AddComponent<BoxCollider2D>();
        other.gameObject.layer = 9;
        // The pusher at x 3 facing -1 takes the first box at x 2 again; turning to face the second
        // box at x 4 takes it and releases the first.
        Host.Frame(0.02f);
        Assert.True(box.beingPushed);
        character.Facing = 1;
        Host.Frame(0.02f);
        Assert.True(other.beingPushed);
        Assert.False(box.beingPushed);
        Assert.Null(box.transform.parent);
    }

    [Fact]
    public void HardLandingShocksTheKidOnTheSameScreen()
    {
        Level1Scene scene = new Level1Scene("A\nHi");
        // The kid gets a collider so that the screen area can contain it.
        scene.kid.gameObject.AddComponent<CapsuleCollider2D>();
        Animator emote = scene.kid.gameObject.AddComponent<Animator>();
        AltitudeCheck check = Scene.Player(2).gameObject.AddComponent<AltitudeCheck>();
        Rigidbody2D rb = check.gameObject.AddComponent<Rigidbody2D>();
        NewPlayerController pc = check.gameObject.AddComponent<NewPlayerController>();
        check.emote = emote;
        check.emotionControl = scene.kid;
        // The screen area is 20 by 20 around the origin: the kid at 0 is inside, and at 50 it is
        // outside.
        check.screenCheck = Scene.Area<Switch>("screen", 0, 20, 20);
        check.fear = check.anger = check.happiness = 1;
        Host.Frame(0.02f);

        // A frame falling at speed 10 followed by a stop counts as a landing; climbing in the
        // frame in between is expected to cancel it.
        void Land(bool climbing = false)
        {
            rb.velocity = new Vector2(0, -10);
            Host.Frame(0.02f);
            pc.isClimbing = climbing;
            Host.Frame(0.02f);
            pc.isClimbing = false;
            rb.velocity = new Vector2(0, 0);
            Host.Frame(0.02f);
        }

        // A hard landing with the kid on screen fires Shock and moves the levels to (2, 2, 0).
        Land();
        Assert.Equal(new[] { "Shock" }, emote.triggers);
        Assert.Equal((2, 2, 0), Scene.Levels());

        Level1Manager.SetEmotions(1, 1, 1);
        // A landing while climbing adds no trigger.
        Land(climbing: true);
        Assert.Single(emote.triggers);

        // With the kid off screen the landing fires nothing at first. The Shock and the level
        // change come one frame after the kid is back on screen.
        scene.kid.transform.position = new Vector2(50, 0);
        Land();
        Assert.Single(emote.triggers);
        scene.kid.transform.position = new Vector2(0, 0);
        Host.Frame(0.02f);
        Assert.Equal(2, emote.triggers.Count);
        Assert.Equal((2, 2, 0), Scene.Levels());

        Level1Manager.SetEmotions(1, 1, 1);
        // During the final check the Shock still fires, but the levels stay at (1, 1, 1).
        scene.manager.isFinal = true;
        Land();
        Assert.Equal(3, emote.triggers.Count);
        Assert.Equal((1, 1, 1), Scene.Levels());
    }
}
