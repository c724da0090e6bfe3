using UnityEngine;
using UnityEngine.UI;

// Runs the first level's emotion puzzle. Each line of standard input is one thing the player does:
// R (the dialog key), menu (the selection menu's skill button), or an action's number, 0 to 6, to
// choose it in the skill menu and confirm it. After each, two seconds of frames run and what the
// UI shows is printed.
Level1Scene scene = new Level1Scene("A\nYou look upset, what happened?\nB\nI don't know, I just feel bad...\nA\nLet me think about what could help.");
scene.manager.isFinal = true;
scene.manager.hasGift = true;
scene.manager.hasToy = true;
Run();
Show("start");
string line;
while ((line = System.Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line == "R") Host.Press(KeyCode.R);
    else if (line == "menu") scene.dialog.OpenActionMenu();
    else if (int.TryParse(line, out int index) && index >= 0 && index < scene.actions.actions.Length)
    {
        scene.actions.ChooseAction(index);
        scene.actions.ConfirmAction();
    }
    Run();
    Show(line);
}

void Run()
{
    for (int frame = 0; frame < 40; frame++) Host.Frame(0.05f);
}

void Show(string input)
{
    System.Console.WriteLine("> " + input);
    if (scene.dialog.gameObject.activeSelf) System.Console.WriteLine("Dialog: " + scene.dialog.textLabel.text.Trim());
    if (scene.dialog.selectionBox.activeSelf) System.Console.WriteLine("Selection menu: type menu to choose an action");
    if (scene.dialog.skilMenu.activeSelf)
    {
        foreach (Action action in scene.actions.actions) System.Console.WriteLine("  " + action.index + " " + action.actionName);
    }
    if (scene.manager.tipBox.gameObject.activeSelf) System.Console.WriteLine("Tip: " + scene.manager.tipText.text);
    int shown = 0;
    foreach (Image heart in scene.hearts.hearts) if (heart.gameObject.activeSelf) shown++;
    System.Console.WriteLine("Hearts: " + shown);
    if (scene.sliders.gameObject.activeSelf)
    {
        System.Console.WriteLine("Kid: fear " + scene.sliders.fearSlider.value + ", anger " + scene.sliders.angerSlider.value + ", happiness " + scene.sliders.happinessSlider.value);
    }
    if (scene.manager.gameOverUI.activeSelf) System.Console.WriteLine("Game over: " + scene.manager.gameOverText.text);
}
