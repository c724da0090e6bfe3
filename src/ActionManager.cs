using UnityEngine;

/// <summary>
/// Handler of the skill menu: each action's button chooses its action, and the confirm button
/// takes the chosen one.
/// </summary>
public class ActionManager : MonoBehaviour
{
    private static ActionManager instance;

    public Action[] actions;

    private Action chosenAction;

    private void Awake()
    {
        instance = this;
    }

    // Called each time the skill menu opens.
    public static void Reset()
    {
        instance.chosenAction = null;
    }

    public void ChooseAction(int index)
    {
        chosenAction = actions[index];
    }

    public void ConfirmAction()
    {
        if (chosenAction == null)
        {
            return;
        }
        // Cleared first, so one choice is taken once.
        Action action = chosenAction;
        chosenAction = null;
        Level1Manager.TakeAction(action);
    }
}
