/// <summary>
/// One thing the parent can do for the kid. index is read by Level1Manager: 0 dance, 1 hug, 2 gift,
/// 3 toy, 4 shake hand, 5 laugh, 6 song. A successful action sets the kid's levels to its targets.
/// </summary>
[System.Serializable]
public class Action
{
    public string actionName;
    public int index;
    public int targetFear;
    public int targetAnger;
    public int targetHappiness;
}
