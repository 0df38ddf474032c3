/*
 * Shows one saved score counter. Start loads the stored count, falling back to baseValue. Each
 * increase or decrease plays a click, saves the new count under id and redraws the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SourceContainerScript : MonoBehaviour
{
    public int baseValue;
    public int id;

    private Text valueText;
    private int value;

    void Start()
    {
        // valueText is set only here, so UpdateDisplay needs Start to have run first.
        valueText = GetComponentInChildren<Text>();
        SetValue();
    }

    private void UpdateDisplay()
    {
        valueText.text = value.ToString();
    }

    public void IncreasePoints()
    {
        SoundController.Instance.PlayClickSound();
        value++;
        SharedPreferencesHelper.Instance.SetScoreContainer(id, value);
        UpdateDisplay();
    }

    internal void SetValue()
    {
        value = SharedPreferencesHelper.Instance.GetScoreContainerValue(id, baseValue);
        UpdateDisplay();
    }

    public void DecreasePoints()
    {
        SoundController.Instance.PlayClickSound();

        // The click still plays at zero, but the count stays put, so it never goes below zero.
        if (value == 0) return;

        value--;
        SharedPreferencesHelper.Instance.SetScoreContainer(id, value);
        UpdateDisplay();
    }

    public void ResetValue()
    {
        // Saves baseValue and redraws it at once.
        value = baseValue;
        SharedPreferencesHelper.Instance.SetScoreContainer(id, value);
        UpdateDisplay();
    }
}
