/*
 * Builds the main-screen avatar slots from the avatars picked on the choose screen. ResetAll
 * stores the picked list and calls Restart, which a reset can also call directly. Restart clears
 * old content, instantiates a fresh slot template and places one AvatarScript checkbox per picked
 * avatar, sorted by id.
 */
using UnityEngine;

using UnityEngine.UI;

using System.Collections.Generic;

public class MainScreenController : MonoBehaviour
{
    public GameObject MainScreenAvatarCheckbox;
    public GameObject allAvatarsPrefab;
    public GameObject activeContainer;
    public GameObject content;
    public ToastController toastController;
    private List<GameObject> avatarSlots;
    private int counter = 0;
    private List<GameObject> activeAvatars;
    public void ResetAll(List<GameObject> activeAvatars)
    {
        this.activeAvatars = activeAvatars;
        Restart();
    }

    public bool CheckIfAbleToRestart()
    {
        // A null list means ResetAll has not run yet, so reset stays unavailable.
        if (activeAvatars == null || activeAvatars.Count == 0)
        {
            return false;
        }
        return true;
    }

    public void Restart()
    {
        avatarSlots = new List<GameObject>();
        if (content.transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount and the indices stay
            // stable while this loop runs.
            for (int i = 0; i < content.transform.childCount; i++)
            {
                Destroy(content.transform.GetChild(i).gameObject);
            }
        }

        if (activeContainer.transform.childCount > 0)
        {
            for (int i = 0; i < activeContainer.transform.childCount; i++)
            {
                Destroy(activeContainer.transform.GetChild(i).gameObject);
            }
        }
        GameObject newTemplate = Instantiate(allAvatarsPrefab, content.transform);
        newTemplate.transform.position = Vector3.zero;
        newTemplate.transform.localPosition = Vector3.zero;
        for (int i = 0; i < newTemplate.transform.childCount; i++)
        {
            avatarSlots.Add(newTemplate.transform.GetChild(i).gameObject);
        }

        content = newTemplate.transform.parent.gameObject;
        counter = 0;
        // Sorts the stored list in place by ascending ChooseAvatarScript id.
        activeAvatars.Sort(delegate (GameObject a, GameObject b)
        {
            return a.GetComponent<ChooseAvatarScript>().id.CompareTo(b.GetComponent<ChooseAvatarScript>().id);
        });
        foreach (GameObject ava in activeAvatars)
        {
            GameObject avatar = Instantiate(MainScreenAvatarCheckbox);
            // Each avatar needs its own slot, so the template must have at least as many children
            // as there are picked avatars.
            avatar.transform.SetParent(avatarSlots[counter].transform);
            avatar.transform.position = avatarSlots[counter].FindComponentInChildWithTag<Transform>(Constants.TAG_AVATAR_POSITION).position;
            avatar.transform.localScale = new Vector3(3.0f, 3.0f, 1);
            avatar.GetComponent<AvatarScript>().Init(ava.name, ava.GetComponent<ChooseAvatarScript>(), ava.GetComponent<Image>().sprite, ava.transform.GetChild(0).GetComponent<Image>().sprite, avatarSlots[counter].transform.GetChild(0).gameObject);
            // Only the first, lowest-id avatar gets a select call.
            if (counter == 0)
            {
                avatar.GetComponent<AvatarScript>().OnSelectPressed();
            }
            counter++;
        }
    }

    public void DisplayToast()
    {
        toastController.ShowToast();
    }
}
