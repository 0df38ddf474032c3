/*
 * Switches which screen is shown and counts the players picked on the avatar screen. Only one
 * screen sits under presenter at a time: each Set...Screen method reparents the current screen,
 * held in actual, under hide and places the requested one under presenter. ToggleClick changes the
 * player count, which drives the label text and decides whether a game can start. The checked
 * avatars of a started game go to MainScreenController as a fresh list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : Singleton<GameController>
{
    public GameObject mainScreenController;
    public GameObject menuScreenController;
    public GameObject chooseAvatorScreenController;
    public GameObject presenter;
    public GameObject hide;
    public Text playerSelectedText;
    /// <summary>
    /// Screen currently parented under presenter; Start sets it to the menu.
    /// </summary>
    private GameObject actual;
    /// <summary>
    /// Changed only by ToggleClick, with no clamping, so unbalanced calls can make it negative.
    /// </summary>
    private int playersSelected;
    private static readonly int CHOOSE_AVATAR_MAX_NUMBER = 6;
    private List<GameObject> selectedAvatars;

    public bool CheckIfResetAvaible()
    {
        return mainScreenController.GetComponent<MainScreenController>().CheckIfAbleToRestart();
    }

    internal void ResetMainScreen()
    {
        // Rebuilds only when the main screen already holds avatars. Restart reuses that list, then
        // the main screen is shown without ResetAll and a toast appears.
        if (CheckIfResetAvaible())
        {
            mainScreenController.GetComponent<MainScreenController>().Restart();
            SetMainScreenInstantly();
            mainScreenController.GetComponent<MainScreenController>().DisplayToast();
        }
    }

    void Start()
    {
        selectedAvatars = new List<GameObject>();
        actual = menuScreenController;
        UpdatePlayerInfoText();
    }

    internal void SetMainScreen(List<GameObject> avatars)
    {
        SoundController.Instance.PlayClickSound();
        actual.transform.SetParent(hide.transform);
        actual = mainScreenController;
        actual.transform.SetParent(presenter.transform);
        actual.GetComponent<MainScreenController>().ResetAll(avatars);

    }
    public void SetMainScreenInstantly()
    {
        SoundController.Instance.PlayClickSound();
        actual.transform.SetParent(hide.transform);
        actual = mainScreenController;
        actual.transform.SetParent(presenter.transform);
    }
    internal void SetChooseAvatarScreen()
    {
        actual.transform.SetParent(hide.transform);
        actual = chooseAvatorScreenController;
        actual.transform.SetParent(presenter.transform);
        selectedAvatars.Clear();
    }
    public void SetMenuScreen(bool resume = false)
    {
        SoundController.Instance.PlayClickSound();
        actual.transform.SetParent(hide.transform);
        actual = menuScreenController;
        // The menu fades in and updates its close and reset buttons before it becomes visible
        // under presenter.
        actual.GetComponent<MenuController>().Fade();
        actual.GetComponent<MenuController>().changeCloseButton(resume);
        actual.GetComponent<MenuController>().SetResetButtonState();
        actual.transform.SetParent(presenter.transform);
    }
    public void ResetAllPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
    public void ToggleClick(bool isSelected)
    {
        SoundController.Instance.PlayClickSound();
        if (isSelected)
            playersSelected++;
        else
            playersSelected--;
        UpdatePlayerInfoText();
    }

    private void UpdatePlayerInfoText()
    {
        // One player takes the singular suffix. Above six, for example seven picks, the label
        // turns red and shows the limit message ending in 6. Zero, two to six and any negative
        // count take the plural suffix.
        if (playersSelected == 1)
        {
            Color32 gray = new Color32(222, 174, 135, 255);
            playerSelectedText.color = gray;
            playerSelectedText.text = playersSelected + Constants.CHOOSE_AVATAR_PLAYER;
        }
        else if (playersSelected > CHOOSE_AVATAR_MAX_NUMBER)
        {
            Color32 red = new Color32(209, 37, 40, 216);
            playerSelectedText.color = red;
            playerSelectedText.text = Constants.CHOOSE_AVATAR_MAX_NUMBER_INFO + CHOOSE_AVATAR_MAX_NUMBER;
        }
        else
        {
            Color32 gray = new Color32(222, 174, 135, 255);
            playerSelectedText.color = gray;
            playerSelectedText.text = playersSelected + Constants.CHOOSE_AVATAR_PLAYERS;
        }
    }

    public void onChooseAvatarScreenStartNewGameButtonClick()
    {
        // Starting needs between one and six players.
        if (playersSelected < 1 || playersSelected > CHOOSE_AVATAR_MAX_NUMBER)
        {
            return;
        }

        GameObject[] avatars = GameObject.FindGameObjectsWithTag(Constants.TAG_AVATAR);
        selectedAvatars.Clear();
        foreach (GameObject avatar in avatars)
        {
            if (avatar.GetComponent<Toggle>().isOn)
                selectedAvatars.Add(avatar);
        }
        // Checked avatars are collected first and unchecked only afterwards, because the
        // collection depends on isOn.
        foreach (GameObject avatar in selectedAvatars)
        {
            avatar.GetComponent<Toggle>().isOn = false;
        }
        // A copy is passed because MainScreenController keeps the list for later restarts, while
        // SetChooseAvatarScreen clears selectedAvatars.
        SetMainScreen(new List<GameObject>(selectedAvatars));
    }

    public void OnMainScreenMenuButtonClick()
    {
        SetMenuScreen(true);
        SoundController.Instance.PlayClickSound();
    }

}
