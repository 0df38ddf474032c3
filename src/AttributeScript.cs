/*
 * Keeps one attribute counter between 0 and 999 and shows it in ValueText. When IncreaseValue
 * first brings the counter up to its threshold, it unlocks a special ability once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributeScript : MonoBehaviour
{
    public GameObject AdditionalAttribute;

    public int value;

    public int specialValueActivator;

    public Text ValueText;

    public Text AddiationalAttributteText;

    private bool specialValueActive;

    private static readonly int MAX_VALUE = 999;

    public void Init(int value, int specialValue)
    {
        this.value = value;
        this.specialValueActivator = specialValue;
        // Appends the threshold to whatever text the label already holds, so each further Init
        // call adds the number again.
        AddiationalAttributteText.text += specialValueActivator;
        UpdatePointContainer();
    }

    public void IncreaseValue()
    {
        if (value >= MAX_VALUE)
        {
            return;
        }
        value++;
        SoundController.Instance.PlayClickSound();
        // Activation is one-way. With threshold 5, going from 4 to 5 unlocks it, and later
        // decreases never undo it. Init never checks the threshold, so a start value already at it
        // unlocks on the next increase.
        if (!specialValueActive && value >= specialValueActivator)
        {
            ActivateSpecialValue();
        }
        UpdatePointContainer();
    }

    public void DecreaseValue()
    {
        if (value <= 0)
        {
            return;
        }
        value--;
        SoundController.Instance.PlayClickSound();
        UpdatePointContainer();
    }

    private void UpdatePointContainer()
    {
        ValueText.text = value.ToString();
    }

    private void ActivateSpecialValue()
    {
        specialValueActive = true;
        AdditionalAttribute.GetComponent<AdditionalAttributeScript>().ActivateSpecialAttribute();
        transform.GetChild(4).GetComponent<Toggle>().isOn = true;
        AddiationalAttributteText.text = "Umiejętność specjalna odblokowana";
    }
}
