// The host's part, as Unity would play it: builds in code the scene that the scripts expect (no Unity
// scene can be loaded here), runs the frame loop and delivers the clicks typed by the user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code, runs it frame by frame and turns typed lines into clicks,
/// toggles, waits and printouts. Load first clears the engine, then creates the controllers, the
/// menu under presenter, the chooser and main screen under hide, and inactive slot and checkbox
/// templates under Prefabs. It wires each button to a script method, then runs one frame to start
/// everything. Main loads, prints the scene and feeds each console line to Command until end of
/// input or quit. Command resolves its argument with Find, which searches only presenter's active
/// subtree, so an object under hide is reachable only once something moves it there. Every command
/// ends with one more frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// Load joins these names into ChooseAvatarScript field names such as OccultismInitValue and
    /// uses them as child names in every slot; the index k also feeds the start-value formulas.
    /// </summary>
    private static readonly string[] Attributes = { "Occultism", "Kindness", "Morality", "Wealth" };
    /// <summary>
    /// Root of the subtree that Find and show search; each Load sets it again.
    /// </summary>
    private static Transform presenter;

    public static void Main()
    {
        Load();
        Command("show");
        // Stops at end of input as well as on quit; the line is trimmed first, so spaces around
        // quit still stop the loop.
        for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
        {
            Command(line);
        }
    }

    public static void Load()
    {
        // Wipes every object, routine and record of started scripts left by an earlier Load, so
        // tests can call Load repeatedly and get a fresh scene.
        Engine.Clear();
        GameController game = Make("GameController", null).AddComponent<GameController>();
        GameObject sound = Make("Sound", null);
        sound.AddComponent<SoundController>();
        sound.AddComponent<AudioSource>();
        presenter = Make("Presenter", null).transform;
        Transform hide = Make("Hide", null).transform;
        Transform prefabs = Make("Prefabs", null).transform;
        // Inactive, so this subtree only serves as templates: Find and show skip it, and its
        // scripts get no Start or Update while they stay here.
        prefabs.gameObject.SetActive(false);

        GameObject menu = Make("Menu", presenter);
        MenuController menuController = menu.AddComponent<MenuController>();
        menu.AddComponent<CanvasGroup>();
        AddButton(menu, "NewGame", menuController.StartNewGameButtonClick);
        AddButton(menu, "Materials", menuController.YourMaterialsButtonClick);
        // The controller keeps this button; at first launch a click on Reset is refused, because
        // Command accepts only interactable buttons.
        menuController.resetButton = AddButton(menu, "Reset", menuController.OnResetButtonClick);
        // Stored as a GameObject and deactivated at once, so Find cannot reach Close until it is
        // switched on again; a test expects it to be clickable once the menu is opened over a
        // game.
        menuController.closeButton = AddButton(menu, "Close", game.SetMainScreenInstantly).gameObject;
        menuController.closeButton.SetActive(false);
        AddButton(menu, "Shop", menuController.OnBuyPennyClick);
        AddButton(menu, "Social", menuController.OnPennyFacebookClick);
        AddButton(menu, "Studio", menuController.OnDralenorFacebookClick);
        AddButton(menu, "Mail", menuController.OnSendMailClick);

        GameObject chooser = Make("ChooseAvatar", hide);
        chooser.AddComponent<ChooseAvatarController>();
        game.playerSelectedText = AddText(chooser, "Players", "");
        // Avatar 10 is created first and is therefore the chooser's first child.
        foreach (int id in new[] { 10, 1, 2, 3, 4, 5, 6 })
        {
            GameObject avatar = Make("Avatar" + id, chooser.transform, Constants.TAG_AVATAR);
            // Each avatar's toggle calls game.ToggleClick on every change of isOn.
            avatar.AddComponent<Toggle>().onValueChanged.AddListener(game.ToggleClick);
            avatar.AddComponent<Image>().sprite = new Sprite { name = "Checkbox" + id };
            Make("Icon", avatar.transform).AddComponent<Image>().sprite = new Sprite { name = "Icon" + id };
            ChooseAvatarScript data = avatar.AddComponent<ChooseAvatarScript>();
            data.id = id;
            data.portraite = new Sprite { name = "Portrait" + id };
            // Worked example for avatar 3: Occultism (k 0) starts at 3 with activator 3+2+0 = 5,
            // and Kindness (k 1) starts at (3+1)%5 = 4 with activator 4+2+1 = 7, which a test
            // reads as +7. Start values always lie between 0 and 4.
            for (int k = 0; k < Attributes.Length; k++)
            {
                // Fields are looked up by name; if ChooseAvatarScript lacks one, GetField returns
                // null and SetValue throws, which stops Load.
                typeof(ChooseAvatarScript).GetField(Attributes[k] + "InitValue").SetValue(data, (id + k) % 5);
                typeof(ChooseAvatarScript).GetField(Attributes[k] + "SpecialValueActivator").SetValue(data, (id + k) % 5 + 2 + k);
                typeof(ChooseAvatarScript).GetField("SpecialDescription" + Attributes[k]).SetValue(data, "Postać " + id + ": umiejętność " + Attributes[k]);
            }
        }
        AddButton(chooser, "Start", game.onChooseAvatarScreenStartNewGameButtonClick);

        // Tagged main and placed under hide, as the chooser is, so Find sees neither at start,
        // although their scripts still run.
        GameObject main = Make("Main", hide, "main");
        MainScreenController screen = main.AddComponent<MainScreenController>();
        screen.content = Make("Content", main.transform);
        screen.activeContainer = Make("Active", main.transform, Constants.TAG_MAIN_SCREEN_ACTIVE_CONTENT);
        Make("Portrait", Make("NoViewPagerContent", main.transform).transform, Constants.TAG_MAIN_SCRREN_PORTRAIT).AddComponent<Image>();
        AddButton(main, "MenuButton", game.OnMainScreenMenuButtonClick);
        GameObject popUp = Make("NewGamePopUp", main.transform);
        NewGamePopUpController popUpController = popUp.AddComponent<NewGamePopUpController>();
        // The button that opens the popup sits on main itself, outside the popup object.
        AddButton(main, "AskNewGame", popUpController.ShowPopUp);
        // Starts inactive; tests find it only while the popup is shown.
        Make("Overlay", popUp.transform).SetActive(false);
        GameObject panel = Make("Panel", popUp.transform);
        panel.AddComponent<SceneController>();
        // Start position, off centre; tests expect the panel at y 0 a second after ShowPopUp, and
        // back at 1500 a second after No.
        panel.transform.localPosition = new Vector3(0, 1500, 0);
        AddButton(panel, "Yes", popUpController.StartNewGame);
        AddButton(panel, "No", popUpController.HidePopUp);
        GameObject counters = Make("Counters", main.transform);
        SceneController slider = counters.AddComponent<SceneController>();
        // Start position; tests expect x 0 a second after ShowCounters and 1300 again a second
        // after HideCounters.
        counters.transform.localPosition = new Vector3(1300, 0, 0);
        AddButton(counters, "ShowCounters", slider.MoveHorizontally);
        AddButton(counters, "HideCounters", () => slider.MoveOutHorizontally());
        for (int i = 1; i <= 3; i++)
        {
            GameObject counter = Make("Counter" + i, counters.transform);
            SourceContainerScript score = counter.AddComponent<SourceContainerScript>();
            score.id = i;
            // Counter i gets base value 10 i, so Counter2 has 20, the value its Reset button gives
            // back in the tests.
            score.baseValue = 10 * i;
            AddText(counter, "Value", "");
            AddButton(counter, "Plus", score.IncreasePoints);
            AddButton(counter, "Minus", score.DecreasePoints);
            AddButton(counter, "Reset", score.ResetValue);
        }
        GameObject toast = Make("Toast", main.transform);
        // Waits below the screen at y -1300; tests see it at -555 right after a Reset and back
        // here four seconds later.
        toast.transform.localPosition = new Vector3(0, -1300, 0);
        screen.toastController = toast.AddComponent<ToastController>();
        screen.toastController.background = toast.AddComponent<Image>();
        screen.toastController.text = AddText(toast, "Message", "Nowa gra z tymi samymi postaciami");

        // Six slot templates, one for each possible player, all under the inactive Prefabs root.
        GameObject slots = Make("AllAvatars", prefabs);
        for (int i = 1; i <= 6; i++)
        {
            Transform slot = Make("Slot" + i, slots.transform).transform;
            Transform container = Make("Container", slot).transform;
            Make("Background", container).AddComponent<Image>();
            Make("Portrait", container).AddComponent<Image>();
            Transform page = Make("Page", Make("Pager", container).transform).transform;
            // Attributes is created before Additional, so in Find's depth-first order a path like
            // Slot1/Occultism/Value reaches the attribute's value first; reaching the skill's
            // value needs Additional in the path.
            Transform values = Make("Attributes", page).transform;
            Transform additional = Make("Additional", page).transform;
            foreach (string name in Attributes)
            {
                // Each attribute gets a twin of the same name under Additional that holds its
                // skill checkbox, value and description; the AttributeScript made below keeps a
                // reference to that twin.
                GameObject skill = Make(name, additional);
                AdditionalAttributeScript skillScript = skill.AddComponent<AdditionalAttributeScript>();
                skillScript.Checkbox = Make("Checkbox", skill.transform).AddComponent<Toggle>();
                skillScript.Value = AddText(skill, "Value", "");
                skillScript.Description = AddText(skill, "Description", "");
                GameObject attribute = Make(name, values);
                AttributeScript attributeScript = attribute.AddComponent<AttributeScript>();
                attributeScript.AdditionalAttribute = skill;
                attributeScript.ValueText = AddText(attribute, "Value", "");
                AddButton(attribute, "Plus", attributeScript.IncreaseValue);
                AddButton(attribute, "Minus", attributeScript.DecreaseValue);
                // Starting prefix for the unlock level; tests expect it replaced by the unlocked
                // message once the value reaches the activator.
                attributeScript.AddiationalAttributteText = AddText(attribute, "Unlock", "Odblokowanie przy ");
                Make("Special", attribute.transform).AddComponent<Toggle>();
            }
            // Tagged marker, placed 400 units left of its slot's origin.
            Make("Position", slot, Constants.TAG_AVATAR_POSITION).transform.localPosition = new Vector3(-400, 0, 0);
        }
        // Checkbox template tagged avatarCheckboxPanel; its toggle calls the AvatarScript on the
        // same object whenever its value changes.
        GameObject checkbox = Make("AvatarCheckbox", prefabs, "avatarCheckboxPanel");
        AvatarScript avatarScript = checkbox.AddComponent<AvatarScript>();
        checkbox.AddComponent<Toggle>().onValueChanged.AddListener(avatarScript.OnSelectPressed);
        checkbox.AddComponent<Image>();
        Make("Icon", checkbox.transform).AddComponent<Image>();
        // Both templates go to the main screen controller, so any copy of them is made from these
        // inactive objects.
        screen.allAvatarsPrefab = slots;
        screen.MainScreenAvatarCheckbox = checkbox;

        game.mainScreenController = main;
        game.menuScreenController = menu;
        game.chooseAvatorScreenController = chooser;
        game.presenter = presenter.gameObject;
        game.hide = hide.gameObject;
        // This frame runs Start on the scripts of every active object, including those under hide;
        // only the Prefabs subtree is left out.
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Splits at the first space only, so the argument may contain spaces: click
        // Slot1/Occultism/Plus gives the verb click and the argument Slot1/Occultism/Plus.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : null;
        // Null when there is no argument or when Find reaches nothing active under presenter.
        GameObject target = argument == null ? null : Find(argument);
        // Object's bool conversion is false for null and destroyed objects, so a missing target
        // leaves both button and toggle null.
        Button button = target ? target.GetComponent<Button>() : null;
        Toggle toggle = target ? target.GetComponent<Toggle>() : null;
        // A button that is not interactable falls through to the nothing-done message.
        if (words[0] == "click" && button && button.interactable)
        {
            button.onClick.Invoke();
        }
        else if (words[0] == "toggle" && toggle)
        {
            // Setting isOn to its opposite always changes it, so onValueChanged fires with the new
            // value.
            toggle.isOn = !toggle.isOn;
        }
        else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Runs frames of Time.deltaTime each until the given seconds have passed, about 60
            // frames for wait 1.
            Engine.Run(seconds);
        }
        else if (words[0] == "show" && (argument == null || target))
        {
            Print(argument == null ? presenter : target.transform, "");
        }
        else
        {
            Console.WriteLine("nothing done: " + line.Trim() + (target ? " (no interactable button or toggle there)" : ""));
        }
        // Every command, even a refused one, advances the scene by one frame, so newly shown
        // objects get Start and running coroutines get a step before the next command.
        Engine.Frame();
    }

    /// <summary>
    /// Returns the first active object, in depth-first order from presenter, whose name is the
    /// path's last segment and whose ancestors contain the earlier segments in order, with gaps
    /// allowed; returns null if there is none.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        return Tree(presenter).FirstOrDefault(t => Matches(t, names))?.gameObject;
    }

    private static IEnumerable<Transform> Tree(Transform t)
    {
        // An inactive object hides its whole subtree, so a child of a deactivated object is never
        // matched, even if it is active itself.
        return t.gameObject.activeSelf ? new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree)) : Enumerable.Empty<Transform>();
    }

    private static bool Matches(Transform t, string[] names)
    {
        // Example: names Slot2, Occultism, Value against a chain ending
        // Slot2/Container/Pager/Page/Attributes/Occultism/Value. Value matches and i is 2; walking
        // up, Occultism brings i to 1, the four unrelated parents are skipped, and Slot2 brings i
        // to 0, which is a match.
        int i = names.Length - 1;
        if (t.gameObject.name != names[i])
        {
            return false;
        }
        // Stops at the root or once every segment is found; each segment is taken by the nearest
        // ancestor with that name.
        for (t = t.parent; t != null && i > 0; t = t.parent)
        {
            if (t.gameObject.name == names[i - 1])
            {
                i--;
            }
        }
        return i == 0;
    }

    /// <summary>
    /// Writes one line per object, then recurses into its children two spaces deeper; an inactive
    /// object is printed and marked inactive, but its children are not.
    /// </summary>
    private static void Print(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        var parts = new List<string> { indent + g.name };
        if (g.tag != "Untagged")
        {
            parts.Add("tag " + g.tag);
        }
        if (!g.activeSelf)
        {
            parts.Add("inactive");
        }
        // Any nonzero local position is shown.
        if (Vector3.Distance(t.localPosition, Vector3.zero) > 0)
        {
            parts.Add("at " + t.localPosition);
        }
        Component[] shown = { g.GetComponent<Text>(), g.GetComponent<Toggle>(), g.GetComponent<Button>(), g.GetComponent<Image>(), g.GetComponent<CanvasGroup>() };
        // The bool conversion drops components the object lacks, which are null, and any that were
        // destroyed.
        parts.AddRange(shown.Where(c => c).Select(c => c.ToString()));
        Console.WriteLine(string.Join(", ", parts));
        foreach (Transform child in g.activeSelf ? t.Cast<Transform>() : Enumerable.Empty<Transform>())
        {
            Print(child, indent + "  ");
        }
    }

    /// <summary>
    /// A new object starts as a root, and SetParent keeps its world position. Resetting
    /// localPosition afterwards puts the object at its parent's origin instead of at the offset
    /// that would keep it at world zero.
    /// </summary>
    private static GameObject Make(string name, Transform parent, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent);
        made.transform.localPosition = Vector3.zero;
        return made;
    }

    /// <summary>
    /// Returns the Button so that Load can keep it on a controller.
    /// </summary>
    private static Button AddButton(GameObject parent, string name, UnityAction call)
    {
        Button button = Make(name, parent.transform).AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    private static Text AddText(GameObject parent, string name, string text)
    {
        Text made = Make(name, parent.transform).AddComponent<Text>();
        made.text = text;
        return made;
    }
}
