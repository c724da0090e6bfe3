using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The kid's emotion levels, 0 to 2 with 1 neutral, and the sliders that show them.
/// </summary>
public class EmotionSliderControl : MonoBehaviour
{
    public static int fearLevel = 1;
    public static int angerLevel = 1;
    public static int happinessLevel = 1;

    public Slider fearSlider;
    public Slider angerSlider;
    public Slider happinessSlider;

    void Update()
    {
        fearSlider.value = fearLevel;
        angerSlider.value = angerLevel;
        happinessSlider.value = happinessLevel;
    }
}
