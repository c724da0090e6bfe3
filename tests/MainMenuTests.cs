/*
 * Checks the main menu's buttons. PlayGame reads the level field to pick a scene, Tutotrial loads
 * scene 4, and the level-select panel opens and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void LevelFieldPicksTheSceneAndSelectOpensAndCloses()
    {
        Host.NewScene();
        MainMenu menu = Level1Scene.Add<MainMenu>("menu");
        menu.text = Level1Scene.Add<Text>("level field");
        menu.select = new GameObject("level select");
        menu.select.SetActive(false);
        Host.Frame(0.02f);

        // Expected scene per field text: empty and "x" both give 1, and "25" gives 2.
        foreach ((string field, int scene) in new[] { ("", 1), ("2", 2), ("3", 3), ("x", 1), ("25", 2) })
        {
            menu.text.text = field;
            menu.PlayGame();
            Assert.Equal(scene, Host.LoadedScene);
        }
        menu.Tutotrial();
        Assert.Equal(4, Host.LoadedScene);

        menu.OpenSelect();
        Assert.True(menu.select.activeSelf);
        menu.CloseSelect();
        Assert.False(menu.select.activeSelf);
    }
}
