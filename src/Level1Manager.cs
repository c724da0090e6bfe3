/*
 * Runs the first level's action puzzle around a child's fear, anger and happiness levels, exposing
 * it through static methods that all go through the single instance kept in Awake. TakeAction is
 * the entry point. CanDoAction checks the precondition flags, and IsCorrectAction grades the
 * action against the current levels read from EmotionSliderControl. ExeccuteAction then rolls
 * against the probability fields, and DoWrongAction pushes the levels toward a worse state when
 * the action or the roll fails. Results reach the player through ShowTip, the HeartControl
 * counter, and SetDialog once the level is solved. The other static getters and setters let other
 * scripts read and change the flags, and GameOver freezes time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level1Manager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Every static method below dereferences it, so a manager must exist
    /// and have awakened before any of them is called.
    /// </summary>
    private static Level1Manager instance;

    /// <summary>
    /// The editor range 0 to 6 matches the action indices that CanDoAction and IsCorrectAction
    /// handle. This class itself only hands the value out through GetActionIndex.
    /// </summary>
    [Range(0, 6)]
    public int actionIndex;

    public GameObject gameOverUI;
    public Text gameOverText;
    public DialogSystem dialogSystem;
    public ChildEmotion kidEmotion;
    public Image tipBox;
    public Text tipText;

    /// <summary>
    /// CanDoAction reads these flags: withinMusic gates action 0, hasGift action 2, hasToy action 3
    /// and learnSong action 6. isFinal is mirrored to kidEmotion every frame, and isFinished is
    /// raised when the level is solved.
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
    /// These default to true and are only stored and returned by SetMove, SetMove2, SetMove3 and
    /// their getters; nothing in this class reads them.
    /// </summary>
    public bool canMove = true;
    public bool canMove2 = true;
    public bool canMove3 = true;

    /// <summary>
    /// Dialog that TakeAction loads through SetDialog when a successful action reaches the winning
    /// targets.
    /// </summary>
    public TextAsset passedText;

    private void Awake()
    {
        // A duplicate has only this component destroyed, and the first stays the instance.
        if (instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    /// <summary>
    /// These are failure thresholds for ExeccuteAction: an action fails when a uniform roll in [0,
    /// 1] is at or below its value. The array fields are indexed by the grade 0 or 1 from
    /// IsCorrectAction, so each needs at least two entries. The single floats apply whatever the
    /// grade.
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
        // Copied every frame so that a SetFinal call from another script reaches the emotion
        // component within one frame.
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
    /// Indices 0, 1 and 2 are fear, anger and happiness, the same order ExeccuteAction and
    /// DoWrongAction use.
    /// </summary>
    public static void SetEmotions(int level1, int level2, int level3)
    {
        instance.kidEmotion.SetEmotion(0, level1);
        instance.kidEmotion.SetEmotion(1, level2);
        instance.kidEmotion.SetEmotion(2, level3);
    }

    /// <summary>
    /// Penalties depend on the outcome. A blocked action costs one heart and changes no level. An
    /// incorrect one costs two and worsens the levels. A correct action whose roll fails costs
    /// nothing but still worsens the levels. Example: gift with hasGift true at levels (1, 1, 1)
    /// grades 1, and if the roll lands above giftPro the action's targets are applied and the tip
    /// reports a better emotion.
    /// </summary>
    public static void TakeAction(Action action)
    {
        string tip = action.actionName;
        // check whether current action is able to take.
        if (!CanDoAction(action))
        {
            // Returns before grading, so a refused action never reaches IsCorrectAction or the
            // emotion setters.
            tip = "You can't do action: " + tip + ", since you can't satisfy its precondition, think about if this action is reasonable!";
            ShowTip(tip, 5);
            HeartControl.currentNun -= 1;
            return;
        }
        // result is -1, 0 or 1, and the two non-negative values double as indices into the
        // probability arrays inside ExeccuteAction.
        int result = IsCorrectAction(action);
        if (result == -1)
        {
            tip = "Action: " + tip + " is not the correct action you should take, kid's emotion get worse!";
            instance.DoWrongAction();
            HeartControl.currentNun -= 2;
        }
        else
        {
            tip = "Action: " + tip + " is the correct action you should take";
            if (instance.ExeccuteAction(action, result))
            {
                tip += ", kid's emotion now is better!";
                // Checked only after a successful roll, so the level can finish only when the
                // action's targets were actually applied.
                if (instance.IsLevelFinished(action))
                {
                    tip += "\n Congratulation, all puzzels are solved, please go to next level!";
                    SetDialog(instance.passedText);
                    instance.isFinished = true;
                }
            }
            else
            {
                // The grade picks the explanation: grade 0 points to a better action, while grade
                // 1 tells the player the choice was right and only the roll failed.
                if (result == 0) {
                    tip += ", however, this is not the most correct one, and it has a higher probability of achieving the opposite effect like now, think about the most correct one?";
                }
                if (result == 1)
                {
                    tip += ", however, correct action does not always get correct result as in the real life. Don't be discouraged, your choice is correct!";
                }
                // The failed roll falls back to the same worsening as a wrong action, only without
                // the heart loss.
                instance.DoWrongAction();
            }
        }
        // Every outcome that got past the precondition check ends here, so the tip shows the fully
        // appended text for 5 seconds.
        ShowTip(tip, 5);
    }

    /// <summary>
    /// Judges the action's target levels rather than the sliders; ExeccuteAction has just applied
    /// those targets, so they match the new state. Only targets of fear 0, anger 0 and happiness 2
    /// count as solved.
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
    /// Draws one roll and compares it with the threshold for the action's index; at or below it,
    /// the action fails and no level changes. For example, with dancePros[1] at 0.2, a roll of 0.15
    /// fails a grade-1 dance, while a roll of 0.6 sets all three targets. isCorrect must be 0 or 1,
    /// which TakeAction ensures by handling -1 first. An index outside 0 to 6 never fails.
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
    /// Chooses a worse state from the one it starts in, testing (1, 1, 1) before the broad range so
    /// that state gets the random treatment. From (1, 1, 1) it either jumps to (2, 2, 0) or moves
    /// one or two levels by one. Any other state with fear and anger at least 1 and happiness at
    /// most 1 is set to (2, 2, 0), and (1, 1, 2) drops to (1, 1, 1). (2, 2, 0) is left as it is,
    /// and states outside these cases, such as fear 0, are not changed.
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
                // Three independent rolls each move their level by one with chance one half.
                // Example: rolls of 0.3, 0.8 and 0.6 move only fear, giving (2, 1, 1).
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
                // True only when no roll moved anything. One level is then picked by
                // Random.Range(0, 3), whose integer upper bound is exclusive, and moved, so the
                // state always changes.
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

                // True only when all three rolls fired, which would equal the full jump; one level
                // is moved back, so this branch ends with one or two levels changed.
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
        // Tests inside each branch run top to bottom and return on the first match. The exact (2,
        // 2, 0) and (1, 1, 1) checks must therefore stay above the broad range check that would
        // also match them.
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
            // Reached only after (2, 2, 0) and (1, 1, 1) have returned, so this gives grade 0 to
            // states such as (2, 1, 1) or (1, 2, 0).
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
            // The same in-between states grade 1 here, above the 0 that action 1 gets for them.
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
        // Any index outside 0 to 6 grades as incorrect.
        return -1;
    }

    /// <summary>
    /// Actions 1, 4 and 5 have no precondition, and an unknown index is refused, which makes
    /// TakeAction show the blocked tip.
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
    /// Used for the level-passed text here and for the movement scripts' check text. The dialog
    /// object is activated only after the text is loaded.
    /// </summary>
    public static void SetDialog(TextAsset text)
    {
        instance.dialogSystem.textFile = text;
        instance.dialogSystem.GetTextFromFile(text);
        instance.dialogSystem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Handle to the pending CloseTipBox coroutine, kept so the next ShowTip can cancel it.
    /// </summary>
    private Coroutine closeTip;

    /// <summary>
    /// Every call stops the earlier close timer, so each tip stays its full time.
    /// </summary>
    public static void ShowTip(string input, float time = 5)
    {
        instance.tipText.text = input;
        instance.tipBox.gameObject.SetActive(true);
        if (instance.closeTip != null) instance.StopCoroutine(instance.closeTip);
        instance.closeTip = instance.StartCoroutine(instance.CloseTipBox(time));
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so after GameOver sets timeScale to 0, an open tip stays
    /// visible.
    /// </summary>
    private IEnumerator CloseTipBox(float time)
    {
        yield return new WaitForSeconds(time);
        instance.tipBox.gameObject.SetActive(false);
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
    /// Called by the movement scripts at their end point; Update then copies the value to
    /// kidEmotion.
    /// </summary>
    public static void SetFinal(bool result)
    {
        instance.isFinal = result;
    }
    /// <summary>
    /// Setting timeScale to 0 also halts scaled-time waits such as the tip timer, and nothing in
    /// this class sets it back.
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

    public static void SetBow(bool canShoot)
    {
        instance.canShoot = canShoot;
    }

    public static void SetAttack(bool canAttack)
    {
        instance.canAttack = canAttack;
    }

    /// <summary>
    /// hasGift gates action 2 in CanDoAction.
    /// </summary>
    public static void SetGift(bool hasGift)
    {
        instance.hasGift = hasGift;
    }

    /// <summary>
    /// hasToy gates action 3 in CanDoAction.
    /// </summary>
    public static void SetToy(bool hasToy)
    {
        instance.hasToy = hasToy;
    }

    /// <summary>
    /// Writes learnSong, the flag that gates action 6, not withinMusic.
    /// </summary>
    public static void SetMusic(bool hasMusic)
    {
        instance.learnSong = hasMusic;
    }

    public static void SetMove(bool can)
    {
        instance.canMove = can;
    }
    public static bool CanMove()
    {
        return instance.canMove;
    }

    public static void SetMove2(bool can)
    {
        instance.canMove2 = can;
    }
    public static bool CanMove2()
    {
        return instance.canMove2;
    }

    public static void SetMove3(bool can)
    {
        instance.canMove3 = can;
    }
    public static bool CanMove3()
    {
        return instance.canMove3;
    }
}
