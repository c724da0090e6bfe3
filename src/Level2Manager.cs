/*
 * Runs the second level's action puzzle in the same way as Level1Manager. TakeAction checks
 * preconditions, grades the action against the slider levels and rolls against the probability
 * fields. On a wrong action or a failed roll, it worsens the levels through DoWrongAction. All
 * static methods go through the single instance kept in Awake. This manager also holds an
 * AIController that FinishLevel1 flags, always shows tips for 5 seconds, and loads dialog text
 * without activating the dialog object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level2Manager : MonoBehaviour
{
    /// <summary>
    /// Assigned by the first Awake and dereferenced by every static method, so a manager must be
    /// awake before any call.
    /// </summary>
    private static Level2Manager instance;

    /// <summary>
    /// The editor range 0 to 6 covers the action indices graded below; the class only returns the
    /// value through GetActionIndex.
    /// </summary>
    [Range(0, 6)]
    public int actionIndex;

    public GameObject gameOverUI;
    public Text gameOverText;
    public DialogSystem dialogSystem;
    public ChildEmotion kidEmotion;
    public AIController aic;
    public Image tipBox;
    public Text tipText;

    /// <summary>
    /// withinMusic, hasGift, hasToy and learnSong gate actions 0, 2, 3 and 6 in CanDoAction, while
    /// isFinal is pushed to kidEmotion each frame.
    /// </summary>
    [Header("Preconditions")]
    public bool isFinal;
    public bool isFinished;
    public bool hasGift;
    public bool hasToy;
    public bool withinMusic;
    public bool learnSong;
    public bool canShoot;
    public bool canAttack;

    /// <summary>
    /// Loaded into the dialog when a successful action reaches the solved targets.
    /// </summary>
    public TextAsset passedText;

    private void Awake()
    {
        // A second manager only has this component destroyed, and the first stays the instance.
        if (instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    /// <summary>
    /// An action fails when a roll in [0, 1] is at or below its threshold. The arrays are indexed
    /// by grade 0 or 1, so they need two entries each; the plain floats ignore the grade.
    /// </summary>
    [Header("Probabilities")]
    public float[] dancePros;
    public float giftPro;
    public float toyPro;
    public float[] songPro;
    public float[] laughPro;
    public float hugPro;
    public float[] embracePro;

    // Update is called once per frame
    void Update()
    {
        // Mirrored every frame so that SetFinal takes effect on the emotion component within one
        // frame.
        if (isFinal)
        {
            kidEmotion.isFinal = true;
        } else
        {
            kidEmotion.isFinal = false;
        }
    }

    public static int GetActionIndex()
    {
        return instance.actionIndex;
    }

    /// <summary>
    /// The arguments map to indices 0, 1 and 2, which are fear, anger and happiness in this class's
    /// use.
    /// </summary>
    public static void SetEmotions(int level1, int level2, int level3)
    {
        instance.kidEmotion.SetEmotion(0, level1);
        instance.kidEmotion.SetEmotion(1, level2);
        instance.kidEmotion.SetEmotion(2, level3);
    }

    /// <summary>
    /// Costs differ by path: one heart for a refused action, two for an incorrect one, and none
    /// when a correct action only fails its roll. The tip text is built by appending to the action
    /// name, except on the refused path.
    /// </summary>
    public static void TakeAction(Action action)
    {
        string tip = action.actionName;
        // check whether current action is able to take.
        if (!CanDoAction(action))
        {
            // This message omits the action's name, and the early return keeps the emotion levels
            // untouched.
            tip = "You can't do this action, since you can't satisfy its precondition, think about if this action is reasonable!";
            ShowTip(tip);
            HeartControl.currentNun -= 1;
            return;
        }
        // The grade 0 or 1 is passed on as the array index ExeccuteAction uses.
        int result = IsCorrectAction(action);
        if (result == -1)
        {
            tip += " is not the correct action you should take, kid's emotion get worse!";
            instance.DoWrongAction();
            HeartControl.currentNun -= 2;
        }
        else
        {
            tip += " is the correct action you should take";
            if (instance.ExeccuteAction(action, result))
            {
                tip += ", kid's emotion now is better!";
                // Only reached after the targets were applied, so finishing reflects the new
                // levels.
                if (instance.IsLevelFinished(action))
                {
                    tip += "\n Congratulation, all puzzels are solved, please go to next level!";
                    SetDialog(instance.passedText);
                    instance.isFinished = true;
                }
            }
            else
            {
                // Grade 0 hints at a better choice, while grade 1 blames only the roll.
                if (result == 0) {
                    tip += ", however, this is not the most correct one, and it has a higher probability of achieving the opposite effect like now, think about the most correct one?";
                }
                if (result == 1)
                {
                    tip += ", however, correct action does not always get correct result as in the real life. Don't be discouraged, your choice is correct!";
                }
                // A failed roll worsens the levels like a wrong action but costs no hearts.
                instance.DoWrongAction();
            }
        }
        ShowTip(tip);
    }

    /// <summary>
    /// Compares the action's target levels with fear 0, anger 0 and happiness 2. Because the
    /// targets were just applied, this describes the current state.
    /// </summary>
    private bool IsLevelFinished(Action action)
    {
        int targetFear = action.targetFear;
        int targetAnger = action.targetAnger;
        int targetHappiness = action.targetHappiness;
        if (targetFear == 0 && targetAnger == 0 && targetHappiness == 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// One roll per call; at or below the index's threshold, nothing is applied and false is
    /// returned. Example: with laughPro[0] at 0.5, a roll of 0.4 fails a grade-0 laugh. TakeAction
    /// never passes -1, so the array lookups stay at index 0 or 1. Indices beyond 6 always succeed.
    /// </summary>
    private bool ExeccuteAction(Action action, int isCorrect)
    {
        bool result = true;
        int index = action.index;
        float prob = Random.Range(0f, 1f);
        if (index == 0 && prob <= dancePros[isCorrect]) result = false;
        if (index == 1 && prob <= embracePro[isCorrect]) result = false;
        if (index == 2 && prob <= giftPro) result = false;
        if (index == 3 && prob <= toyPro) result = false;
        if (index == 4 && prob <= hugPro) result = false;
        if (index == 5 && prob <= laughPro[isCorrect]) result = false;
        if (index == 6 && prob <= songPro[isCorrect]) result = false;

        if (result)
        {
            instance.kidEmotion.SetEmotion(0, action.targetFear);
            instance.kidEmotion.SetEmotion(1, action.targetAnger);
            instance.kidEmotion.SetEmotion(2, action.targetHappiness);
        }
        return result;
    }

    /// <summary>
    /// Starts from the current slider levels. (1, 1, 1) gets a random drift, (2, 2, 0) stays, other
    /// states with fear and anger at least 1 and happiness at most 1 become (2, 2, 0), and (1, 1,
    /// 2) becomes (1, 1, 1). Any other state is left unchanged.
    /// </summary>
    private void DoWrongAction()
    {
        int F = EmotionSliderControl.fearLevel;
        int A = EmotionSliderControl.angerLevel;
        int H = EmotionSliderControl.happinessLevel;
        if (F == 1 && A == 1 && H == 1)
        {
            // prob = 0.3, f, a -> up by 1, h -> down by 1
            if (Random.Range(0f, 1f) <= 0.3)
            {
                instance.kidEmotion.SetEmotion(0, 2);
                instance.kidEmotion.SetEmotion(1, 2);
                instance.kidEmotion.SetEmotion(2, 0);
            }
            // prob = 0.7, randomly f, a -> up by 0 or 1, h -> down by 0 or -1
            else
            {
                // Each level moves independently with chance one half; for instance, rolls of 0.9,
                // 0.2 and 0.4 give (1, 2, 0).
                float fProb = Random.Range(0f, 1f);
                float aProb = Random.Range(0f, 1f);
                float hProb = Random.Range(0f, 1f);
                if (fProb <= 0.5)
                {
                    F++;
                    instance.kidEmotion.SetEmotion(0, F);
                }
                if (aProb <= 0.5)
                {
                    A++;
                    instance.kidEmotion.SetEmotion(1, A);
                }
                if (hProb <= 0.5)
                {
                    H--;
                    instance.kidEmotion.SetEmotion(2, H);
                }
                // No roll fired, so one of the three levels, chosen uniformly by the exclusive
                // integer Random.Range(0, 3), is moved to force a change.
                if (F == 1 && A == 1 && H == 1)
                {
                    // 1/3 randomly choose one to modify its scale, could be -1 or +1
                    int index = Random.Range(0, 3);
                    if (index == 0)
                    {
                        F++;
                        instance.kidEmotion.SetEmotion(index, F);
                    }
                    if (index == 1)
                    {
                        A++;
                        instance.kidEmotion.SetEmotion(index, A);
                    }
                    if (index == 2)
                    {
                        H--;
                        instance.kidEmotion.SetEmotion(index, H);
                    }
                }

                // All three fired and the result equals the full jump, so one level is stepped
                // back, leaving a partial drift.
                if (F == 2 && A == 2 && H == 0)
                {
                    // 1/3 randomly choose one to modify its scale, could be -1 or +1
                    int index = Random.Range(0, 3);
                    if (index == 0)
                    {
                        F--;
                        instance.kidEmotion.SetEmotion(index, F);
                    }
                    if (index == 1)
                    {
                        A--;
                        instance.kidEmotion.SetEmotion(index, A);
                    }
                    if (index == 2)
                    {
                        H++;
                        instance.kidEmotion.SetEmotion(index, H);
                    }
                }
            }
        }
        else if (F == 2 && A == 2 && H == 0)
        {

        }
        else if (F >= 1 && A >= 1 && H <= 1)
        {
            // f, a -> up, h -> down
            instance.kidEmotion.SetEmotion(0, 2);
            instance.kidEmotion.SetEmotion(1, 2);
            instance.kidEmotion.SetEmotion(2, 0);
        }
        else if (F == 1 && A == 1 && H == 2)
        {
            // h -> evenly
            instance.kidEmotion.SetEmotion(0, 1);
            instance.kidEmotion.SetEmotion(1, 1);
            instance.kidEmotion.SetEmotion(2, 1);
        }
    }

    // return -1, 0 or 1. -1 is incorrect action, 0 is wrong action, 1 is correct action
    public static int IsCorrectAction(Action action)
    {
        // Each branch returns on its first matching test, so the exact-state checks must stay
        // above the range checks that also cover them.
        int index = action.index;
        int F = EmotionSliderControl.fearLevel;
        int A = EmotionSliderControl.angerLevel;
        int H = EmotionSliderControl.happinessLevel;
        if (index == 0) // dance
        {
            if (F == 1 && A == 1 && H == 1) // (-1, 0, 1)
            {
                return 0;
            }
            if (F == 1 && A == 1 && H == 2) // (0, -1, 2)
            {
                return 1;
            }
            return -1;
        }
        if (index == 1) // hug
        {
            if (F == 2 && A == 2 && H == 0) // (1, 1, -1)
            {
                return 1;
            }
            if (F == 1 && A == 1 && H == 1) // (-1, 0, 1)
            {
                return -1;
            }
            // After the two exact states are excluded, the remaining range states grade 0 for this
            // action.
            if (F >= 1 && A >= 1 && H <= 1) // (1, 1, L)
            {
                return 0;
            }
            return -1;
        }
        if (index == 2) // gift
        {
            if (F == 1 && A == 1 && H == 1) // (-1, 0, 1)
            {
                return 1;
            }
            return -1;
        }
        if (index == 3) // toy
        {
            if (F == 1 && A == 1 && H == 1) // (-1, 0, 1)
            {
                return 1;
            }
            return -1;
        }
        if (index == 4) // shake hand
        {
            if (F == 2 && A == 2 && H == 0) // (1, 1, -1)
            {
                return -1;
            }
            if (F == 1 && A == 1 && H == 1) // (-1, 0, 1)
            {
                return -1;
            }
            // Those same remaining states grade 1 for action 4.
            if (F >= 1 && A >= 1 && H <= 1) // (1, 1, L)
            {
                return 1;
            }
            return -1;
        }
        if (index == 5) // laugh
        {
            if (F == 1 && A == 1 && H == 1) // (-1, 0, 1)
            {
                return 0;
            }
            if (F == 1 && A == 1 && H == 2) // (0, -1, 2)
            {
                return 1;
            }
            return -1;
        }
        if (index == 6) // song
        {
            if (F == 1 && A == 1 && H == 1) // (-1, 0, 1)
            {
                return 0;
            }
            if (F == 1 && A == 1 && H == 2) // (0, -1, 2)
            {
                return 1;
            }
            return -1;
        }
        return -1;
    }

    /// <summary>
    /// Actions 1, 4 and 5 are always allowed, and an index outside 0 to 6 is refused.
    /// </summary>
    public static bool CanDoAction(Action action)
    {
        switch (action.index)
        {
            case 0:
                return instance.withinMusic;
            case 1:
                return true;
            case 2:
                return instance.hasGift;
            case 3:
                return instance.hasToy;
            case 4:
                return true;
            case 5:
                return true;
            case 6:
                return instance.learnSong;
            default:
                return false;
        }
    }

    /// <summary>
    /// Assigns and loads the text only; whether the dialog object is shown is left to its current
    /// active state.
    /// </summary>
    public static void SetDialog(TextAsset text)
    {
        instance.dialogSystem.textFile = text;
        instance.dialogSystem.GetTextFromFile(text);
    }

    /// <summary>
    /// Pending close coroutine, replaced by each ShowTip after the old one is stopped.
    /// </summary>
    private Coroutine closeTip;

    /// <summary>
    /// Each call stops the earlier close timer, so a newer tip stays its full 5 seconds.
    /// </summary>
    public static void ShowTip(string input)
    {
        instance.tipText.text = input;
        instance.tipBox.gameObject.SetActive(true);
        if (instance.closeTip != null) instance.StopCoroutine(instance.closeTip);
        instance.closeTip = instance.StartCoroutine(instance.CloseTipBox(5f));
    }

    /// <summary>
    /// Runs on scaled time, so a tip shown when GameOver zeroes timeScale does not close.
    /// </summary>
    private IEnumerator CloseTipBox(float time)
    {
        yield return new WaitForSeconds(time);
        instance.tipBox.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets isLevel1 on the AIController assigned in the inspector.
    /// </summary>
    public static void FinishLevel1()
    {
        instance.aic.isLevel1 = true;
    }

    public static bool IsFinal()
    {
        return instance.isFinal;
    }

    public static bool IsFinished()
    {
        return instance.isFinished;
    }

    /// <summary>
    /// Update copies this value into kidEmotion on the next frame.
    /// </summary>
    public static void SetFinal(bool result)
    {
        instance.isFinal = result;
    }
    /// <summary>
    /// Zeroing timeScale pauses scaled-time logic, including the tip timer, and this class never
    /// restores it.
    /// </summary>
    public static void GameOver(string input)
    {
        Time.timeScale = 0;
        instance.gameOverUI.SetActive(true);
        instance.gameOverText.text = input;

    }

    public static bool CanShoot()
    {
        return instance.canShoot;
    }

    public static bool CanAttack()
    {
        return instance.canAttack;
    }

    /// <summary>
    /// canShoot is the value CanShoot reports.
    /// </summary>
    public static void SetBow(bool canShoot)
    {
        instance.canShoot = canShoot;
    }

    public static void SetAttack(bool canAttack)
    {
        instance.canAttack = canAttack;
    }
}
