/*
 * Drives the per-player avatar checkboxes on the main screen, while ChooseAvatarScript holds plain
 * Inspector data for one selectable avatar. AvatarScript.Init copies that data into a slot, fills
 * the slot's AttributeScript and AdditionalAttributeScript children, and swaps in a portrait-only
 * layout for id 10. OnSelectPressed then parents the pressed avatar under the active container and
 * moves other checked avatars back to the inactive one. The disable flag lets an avatar that is
 * being switched off ignore its next select call.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarScript : MonoBehaviour
{
    public GameObject activeContainer;
    public GameObject unActiveContainer;
    public int morality;
    public int occultism;
    public int kindness;
    public int wealth;
    public int moralitySpecialActivator;
    public int occultismSpecialActivator;
    public int kindnessSpecialActivator;
    public int wealthSpecialActivator;
    /// <summary>
    /// Identifies the avatar when OnSelectPressed compares checkboxes; Init sets it from the source
    /// avatar's name.
    /// </summary>
    public string name;
    /// <summary>
    /// One-shot flag set by DisableAvatar: the next OnSelectPressed on this avatar only clears it
    /// and returns.
    /// </summary>
    private bool disable;


    /// <summary>
    /// Lazily resolves the inactive container as the first child of the object tagged "main" and
    /// caches it. Unity's null test also forces a fresh lookup once the cached object is destroyed.
    /// </summary>
    private GameObject getUnActiveCheckBox()
    {
        if (!unActiveContainer)
        {
            unActiveContainer = GameObject.FindGameObjectWithTag("main").transform.GetChild(0).gameObject;
        }
        return unActiveContainer;
    }

    public void Init(string name, ChooseAvatarScript chooseAvatarScript, Sprite checkboxUnselected, Sprite checkboxImage, GameObject container)
    {
        activeContainer = GameObject.FindGameObjectWithTag(Constants.TAG_MAIN_SCREEN_ACTIVE_CONTENT);
        this.name = name;
        gameObject.GetComponent<Image>().sprite = checkboxUnselected;
        transform.GetChild(0).GetComponent<Image>().sprite = checkboxImage;
        container.transform.GetChild(1).GetComponent<Image>().sprite = chooseAvatarScript.portraite;
        // Avatar id 10 gets no attribute pages. The slot is replaced by a scaled clone of the
        // scene object named NoViewPagerContent that carries only the portrait, and the attribute
        // fields keep their defaults.
        if (chooseAvatarScript.id == 10)
        {
            GameObject newContainer = Instantiate(GameObject.Find("NoViewPagerContent"));
            newContainer.transform.SetParent(container.transform.parent);
            newContainer.transform.position = container.transform.position;
            newContainer.transform.localScale = new Vector3(2.1f, 2.1f, 1);
            Destroy(container);
            newContainer.FindComponentInChildWithTag<Image>(Constants.TAG_MAIN_SCRREN_PORTRAIT).sprite = chooseAvatarScript.portraite;
            return;
        }
        this.morality = chooseAvatarScript.MoralityInitValue;
        this.occultism = chooseAvatarScript.OccultismInitValue;
        this.kindness = chooseAvatarScript.KindnessInitValue;
        this.wealth = chooseAvatarScript.WealthInitValue;
        this.moralitySpecialActivator = chooseAvatarScript.MoralitySpecialValueActivator;
        this.occultismSpecialActivator = chooseAvatarScript.OccultismSpecialValueActivator;
        this.kindnessSpecialActivator = chooseAvatarScript.KindnessSpecialValueActivator;
        this.wealthSpecialActivator = chooseAvatarScript.WealthSpecialValueActivator;
        // The slot hierarchy is positional: child 2 then child 0 holds the page content. Its child
        // 0 lists the attributes and its child 1 their special abilities, both in the order
        // occultism, kindness, morality, wealth, so the prefab order must match these indices.
        GameObject pageContentContainer = container.transform.GetChild(2).GetChild(0).gameObject;
        GameObject ViewPagerContent = pageContentContainer.transform.GetChild(0).gameObject;
        GameObject AdditionalAttributeContainer = pageContentContainer.transform.GetChild(1).gameObject;
        ViewPagerContent.transform.GetChild(0).GetComponent<AttributeScript>().Init(occultism, occultismSpecialActivator);
        AdditionalAttributeContainer.transform.GetChild(0).GetComponent<AdditionalAttributeScript>().Init(chooseAvatarScript.SpecialDescriptionOccultism, occultismSpecialActivator);
        ViewPagerContent.transform.GetChild(1).GetComponent<AttributeScript>().Init(kindness, kindnessSpecialActivator);
        AdditionalAttributeContainer.transform.GetChild(1).GetComponent<AdditionalAttributeScript>().Init(chooseAvatarScript.SpecialDescriptionKindness, kindnessSpecialActivator);
        ViewPagerContent.transform.GetChild(2).GetComponent<AttributeScript>().Init(morality, moralitySpecialActivator);
        AdditionalAttributeContainer.transform.GetChild(2).GetComponent<AdditionalAttributeScript>().Init(chooseAvatarScript.SpecialDescriptionMorality, moralitySpecialActivator);
        ViewPagerContent.transform.GetChild(3).GetComponent<AttributeScript>().Init(wealth, wealthSpecialActivator);
        AdditionalAttributeContainer.transform.GetChild(3).GetComponent<AdditionalAttributeScript>().Init(chooseAvatarScript.SpecialDescriptionWealth, wealthSpecialActivator);
    }

    public void OnSelectPressed()
    {
        // The toggle state is read before any change; if it was off, this call only switches it on
        // and moves nothing.
        bool isOn = GetComponent<Toggle>().isOn;
        if (disable)
        {
            disable = false;
            return;
        }
        if (!isOn)
        {
            GetComponent<Toggle>().isOn = true;
        }
        if (isOn)
        {
            SoundController.Instance.PlayClickSound();
            transform.parent.SetParent(activeContainer.transform);
            GameObject[] checkboxContainers = GameObject.FindGameObjectsWithTag(Constants.AVATAR_CHECKBOX_PANEL);
            foreach (GameObject ch in checkboxContainers)
            {
                // Every other avatar that is still checked is unchecked and reparented under the
                // inactive container.
                if (!ch.GetComponent<AvatarScript>().name.Equals(name) && ch.GetComponent<Toggle>().isOn)
                {
                    ch.GetComponent<AvatarScript>().DisableAvatar();
                    ch.transform.parent.SetParent(getUnActiveCheckBox().transform);
                }
            }
        }
    }

    private void DisableAvatar()
    {
        disable = true;
        GetComponent<Toggle>().isOn = false;
    }
}

/// <summary>
/// Inspector data for one selectable avatar. The Space attributes only add gaps in the Inspector,
/// and id sets the main-screen order and the id 10 layout.
/// </summary>
public class ChooseAvatarScript : MonoBehaviour
{
    public int id;
    [Space(30)]
    public string SpecialDescriptionWealth;
    public string SpecialDescriptionOccultism;
    public string SpecialDescriptionMorality;
    public string SpecialDescriptionKindness;
    [Space(10)]
    public Sprite portraite;
    [Space(10)]
    public int WealthSpecialValueActivator;
    public int OccultismSpecialValueActivator;
    public int MoralitySpecialValueActivator;
    public int KindnessSpecialValueActivator;
    [Space(10)]
    public int WealthInitValue;
    public int OccultismInitValue;
    public int MoralityInitValue;
    public int KindnessInitValue;
}
