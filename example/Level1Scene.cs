using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first level's emotion puzzle, built from the game's own classes and wired as its scene
/// wires them: the manager, the dialog, the kid's emotions and sliders, the hearts, the skill menu
/// with the seven actions, the tip box and the game-over screen. Engine scenes are not shipped, so
/// the example and the tests build it here.
/// </summary>
public class Level1Scene
{
    public Level1Manager manager;
    public DialogSystem dialog;
    public ChildEmotion kid;
    public EmotionSliderControl sliders;
    public HeartControl hearts;
    public ActionManager actions;

    public static T Add<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new()
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector2(x, y);
        return go.AddComponent<T>();
    }

    private static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public Level1Scene(string dialogText)
    {
        Host.NewScene();
        dialog = Add<DialogSystem>("dialog");
        dialog.textLabel = Add<Text>("dialog text");
        dialog.faceImage = Add<RawImage>("portrait");
        dialog.selectionBox = Hidden("selection menu");
        dialog.skilMenu = Hidden("skill menu");
        dialog.button = Hidden("confirm button");
        dialog.face01 = new RenderTexture();
        dialog.face02 = new RenderTexture();
        dialog.textFile = new TextAsset(dialogText);
        dialog.textSpeed = 0.05f;

        sliders = Add<EmotionSliderControl>("emotion sliders");
        sliders.fearSlider = Add<Slider>("fear");
        sliders.angerSlider = Add<Slider>("anger");
        sliders.happinessSlider = Add<Slider>("happiness");
        kid = Add<ChildEmotion>("kid", tag: "ChildController");
        kid.emotionSliders = sliders.gameObject;

        hearts = Add<HeartControl>("hearts");
        hearts.hearts = new[] { Add<Image>("heart"), Add<Image>("heart"), Add<Image>("heart") };

        actions = dialog.skilMenu.AddComponent<ActionManager>();
        actions.actions = new[]
        {
            new Action { actionName = "Dance", index = 0, targetFear = 0, targetAnger = 0, targetHappiness = 2 },
            new Action { actionName = "Hug", index = 1, targetFear = 1, targetAnger = 1, targetHappiness = 1 },
            new Action { actionName = "Gift", index = 2, targetFear = 1, targetAnger = 1, targetHappiness = 2 },
            new Action { actionName = "Toy", index = 3, targetFear = 1, targetAnger = 1, targetHappiness = 2 },
            new Action { actionName = "Shake hand", index = 4, targetFear = 1, targetAnger = 1, targetHappiness = 1 },
            new Action { actionName = "Laugh", index = 5, targetFear = 0, targetAnger = 0, targetHappiness = 2 },
            new Action { actionName = "Song", index = 6, targetFear = 0, targetAnger = 0, targetHappiness = 2 },
        };

        manager = Add<Level1Manager>("manager");
        manager.dialogSystem = dialog;
        manager.kidEmotion = kid;
        manager.tipBox = Add<Image>("tip box");
        manager.tipBox.gameObject.SetActive(false);
        manager.tipText = Add<Text>("tip text");
        manager.gameOverUI = Hidden("game over");
        manager.gameOverText = manager.gameOverUI.AddComponent<Text>();
        manager.passedText = new TextAsset("A\nThank you, I feel much better now!\nB\nLet's go on together.");
        manager.dancePros = new[] { 0.5f, 0.2f };
        manager.embracePro = new[] { 0.5f, 0.2f };
        manager.laughPro = new[] { 0.5f, 0.2f };
        manager.songPro = new[] { 0.5f, 0.2f };
        manager.giftPro = 0.2f;
        manager.toyPro = 0.2f;
        manager.hugPro = 0.2f;
    }
}
