/*
 * Runs the menu screen: buttons play a click and then hand off to GameController or open external
 * links. The reset button is enabled only when the main screen has avatars, and Fade raises the
 * canvas alpha from 0 in steps.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject closeButton;
    public Button resetButton;
    public CanvasGroup canvasGroup;
    private bool fade;
    float timeToFade = 1;
    [Range(0.001f, 0.2f)]
    public float fadeSpeed = 0.01f;

    public void Start()
    {
        // At startup no game has begun, so the main screen has no avatar list and reset stays
        // disabled.
        SetResetButtonState();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void SetResetButtonState()
    {
        resetButton.interactable = GameController.Instance.CheckIfResetAvaible();
    }

    public void StartNewGameButtonClick()
    {
        SoundController.Instance.PlayClickSound();
        // Clears every PlayerPrefs key before the avatar choice screen opens.
        GameController.Instance.ResetAllPrefs();
        GameController.Instance.SetChooseAvatarScreen();
    }

    public void OnResetButtonClick()
    {
        GameController.Instance.ResetMainScreen();
    }
    public void YourMaterialsButtonClick()
    {
        SoundController.Instance.PlayClickSound();
        GameController.Instance.SetChooseAvatarScreen();
    }

    public void OnBuyPennyClick()
    {
        SoundController.Instance.PlayClickSound();
        Application.OpenURL("https://shop.example/boardgame");
    }

    public void OnPennyFacebookClick()
    {
        SoundController.Instance.PlayClickSound();
        Application.OpenURL("https://social.example/boardgame/");
    }

    public void OnDralenorFacebookClick()
    {
        SoundController.Instance.PlayClickSound();
        Application.OpenURL("https://social.example/studio/");
    }

    public void OnSendMailClick()
    {
        SoundController.Instance.PlayClickSound();
        Application.OpenURL("mailto:contact@studio.example");
    }

    internal void changeCloseButton(bool resume)
    {
        // The close button shows only when GameController opens the menu with resume true.
        closeButton.SetActive(resume);
    }

    internal void Fade()
    {
        StartCoroutine(FadeInWithTime());
    }

    private IEnumerator FadeInWithTime()
    {
        float step = 0.05f;
        float alpha = 0;
        canvasGroup.alpha = alpha;
        // Steps of 0.05 take about 20 passes, each waiting fadeSpeed seconds and at least one
        // frame; float rounding may add one more step.
        while (alpha <= 1)
        {
            alpha += step;
            canvasGroup.alpha = alpha;
            yield return new WaitForSeconds(fadeSpeed);
        }
    }
}
