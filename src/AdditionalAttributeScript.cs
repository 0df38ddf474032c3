/*
 * Shows one special ability row: Init writes the plus-prefixed threshold and the description, and
 * ActivateSpecialAttribute ticks its toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdditionalAttributeScript : MonoBehaviour
{
    public Toggle Checkbox;

    public Text Value;

    public Text Description;

    internal void ActivateSpecialAttribute()
    {
        Checkbox.isOn = true;
    }

    public void Init(string description, int valueActivator)
    {
        Value.text = "+" + valueActivator;
        Description.text = description;
    }
}
