using UnityEngine;

/// <summary>
/// The kid's emotions: index 0 is fear, 1 anger and 2 happiness, each kept from 0 to 2 in
/// EmotionSliderControl's levels. The sliders are shown only during the final check.
/// </summary>
public class ChildEmotion : MonoBehaviour
{
    public GameObject emotionSliders;
    public bool isFinal;

    void Start()
    {
        SetEmotion(0, 1);
        SetEmotion(1, 1);
        SetEmotion(2, 1);
    }

    void Update()
    {
        emotionSliders.SetActive(isFinal);
    }

    public void SetEmotion(int index, int level)
    {
        level = Mathf.Clamp(level, 0, 2);
        if (index == 0) EmotionSliderControl.fearLevel = level;
        if (index == 1) EmotionSliderControl.angerLevel = level;
        if (index == 2) EmotionSliderControl.happinessLevel = level;
    }

    public void EmotionIncrease(int amount, int index, bool fromFinalCheck)
    {
        int level = EmotionSliderControl.happinessLevel;
        if (index == 0) level = EmotionSliderControl.fearLevel;
        if (index == 1) level = EmotionSliderControl.angerLevel;
        SetEmotion(index, level + amount);
    }
}
