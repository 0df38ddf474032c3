/*
 * Shows and hides a pop-up by activating child 0 and sliding child 1's SceneController in at speed
 * 2 and out at speed 3.
 */
using UnityEngine;

using UnityEngine.UI;

public class NewGamePopUpController : MonoBehaviour
{
    public void ShowPopUp()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        SoundController.Instance.PlayClickSound();
        transform.GetChild(1).GetComponent<SceneController>().MoveVertically(2);
    }

    public void HidePopUp()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        SoundController.Instance.PlayClickSound();
        transform.GetChild(1).GetComponent<SceneController>().MoveOutVertically(3);
    }

    public void StartNewGame()
    {
        SoundController.Instance.PlayClickSound();
        // Hiding first means the click sound plays twice before the prefs are cleared and the
        // choose screen opens.
        HidePopUp();
        GameController.Instance.ResetAllPrefs();
        GameController.Instance.SetChooseAvatarScreen();
    }
}
