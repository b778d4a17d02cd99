using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the scene as the scene file would, runs it with the stand-in's loop,
/// and passes a player's input to it, a line at a time.
/// </summary>
public class GameScene
{
    // The scripts' objects, in the order that they wake: the analytics first, then GameData.
    static readonly (string name, Type[] scripts)[] ScriptObjects =
    {
        ("GoogleAnalytics", new[] { typeof(GoogleAnalyticsV3) }),
        ("GameData", new[] { typeof(GameData), typeof(Pet) }),
        ("UIManager", new[] { typeof(UIManager), typeof(LanguageManager), typeof(ENUI), typeof(ESUI), typeof(FRUI) }),
        ("PetManager", new[] { typeof(PetManager), typeof(IndicatorManager), typeof(ActionCoroutines) }),
        ("MainGameManager", new[] { typeof(MainGameManager) }),
        ("AdsManager", new[] { typeof(AdsManager) }),
        ("StoreManager", new[] { typeof(Soomla.Store.StoreManager) }),
        ("TouchElements", new[] { typeof(TouchElements) }),
        ("SceneManager", new[] { typeof(SceneManager) }),
        ("SocialMedia", new[] { typeof(SocialMedia) }),
    };

    // What the scene holds inside another object: the first name is the parent.
    static readonly string[][] Children =
    {
        new[] { "UIManager.footerButtons", "UIManager.foodButton", "UIManager.sleepButton", "UIManager.hygieneButton",
            "UIManager.activityButton", "UIManager.inventoryButton", "UIManager.infoButton", "UIManager.nameButton" },
        new[] { "UIManager.infoContainer", "UIManager.roguelikeButton", "UIManager.cartButton", "UIManager.achievementsButton",
            "UIManager.helpButton", "UIManager.populationButton", "UIManager.staticsButton", "UIManager.aboutButton",
            "UIManager.settingsButton", "UIManager.specie", "UIManager.age", "UIManager.stage", "UIManager.weight", "UIManager.favoriteFood" },
        new[] { "UIManager.playBoxContainer", "cardio", "meditation", "muscle", "virus", "game" },
        new[] { "PetManager.petSprite", "PetManager.idle1", "PetManager.idle2" },
    };

    // Objects that the scripts never switch on, so the scene has them on from the start; the other
    // panels, containers and sprites start off.
    static readonly string[] ShownFromStart =
    {
        "PetManager.idle1", "PetManager.idle2", "IndicatorManager.indicatorContainer",
        "IndicatorManager.actionContainer", "IndicatorManager.babyContainer",
    };

    // And what the scene has off until the scripts show it: the bars' warning images and the texts
    // of a bar's change.
    static readonly string[] OffFromStart =
    {
        "UIManager.healthBarContainer", "UIManager.hungerBarContainer", "UIManager.energyBarContainer",
        "UIManager.healthText", "UIManager.energyText", "UIManager.hungerText", "UIManager.weightText", "UIManager.witnessText",
    };

    readonly Dictionary<string, Component> _scripts = new Dictionary<string, Component>();
    readonly Dictionary<string, GameObject> _objects = new Dictionary<string, GameObject>();

    public T Get<T>() where T : Component => (T)_scripts[typeof(T).Name];

    /// <summary>
    /// A new start of the program: a scene of its own, the scripts' singletons cleared, then Awake
    /// and Start.
    /// </summary>
    public static GameScene Start()
    {
        GameData.instance = null;
        Soomla.Store.StoreManager.instance = null;
        AdsManager.instance = null;
        Engine.NewScene();
        var scene = new GameScene();
        Engine.Start();
        return scene;
    }

    GameScene()
    {
        foreach (var (name, scripts) in ScriptObjects)
        {
            var holder = new GameObject(name);
            foreach (Type script in scripts)
                _scripts[script.Name] = holder.AddComponent(script);
        }
        //the first child of VPContainer is the food canvas
        var foodCanvas = Add(new GameObject("VPContainer.foodCanvas"), false);
        foodCanvas.transform.parent = Add(new GameObject("VPContainer"), true).transform;

        foreach (Component script in _scripts.Values.ToArray())
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (!field.IsDefined(typeof(HideInInspector)))
                    field.SetValue(script, Fill(script.GetType().Name + "." + field.Name, field.FieldType) ?? field.GetValue(script));

        foreach (string[] family in Children)
            foreach (string child in family.Skip(1))
                _objects[child].transform.parent = _objects[family[0]].transform;
        //one button holds both purchase labels of the store panel
        foreach (string language in new[] { "ENUI", "ESUI", "FRUI" })
        {
            var button = Add(new GameObject(language + ".purchaseButton", typeof(Button)), true);
            button.transform.parent = _objects[language + ".IAPPanel"].transform;
            _objects[language + ".removeAdsButton"].transform.parent = button.transform;
            _objects[language + ".alreadyPurchasedButtonAds"].transform.parent = button.transform;
        }

        UIManager ui = Get<UIManager>();
        ui.soundsToggle.onValueChanged += isOn => ui.Mute();
        ui.notificationToggle.onValueChanged += isOn => ui.Notifications();
    }

    // What the inspector puts in a field: the scene's own script or object of that name, else an
    // object of its own of the right kind.
    object Fill(string name, Type type)
    {
        if (type == typeof(GameObject))
        {
            string field = name.Substring(name.IndexOf('.') + 1);
            GameObject own = _scripts.Values.Select(s => s.gameObject).FirstOrDefault(o => string.Equals(o.name, field, StringComparison.OrdinalIgnoreCase));
            return own ?? Add(new GameObject(name, typeof(SpriteRenderer)), ShownFromStart.Contains(name));
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (_scripts.TryGetValue(type.Name, out Component script))
                return script;
            var holder = Add(new GameObject(name), true);
            if (type == typeof(Image))
                holder.AddComponent<Button>();
            Component component = holder.AddComponent(type);
            if (OffFromStart.Contains(name) && component is Image image)
                image.enabled = false;
            else if (OffFromStart.Contains(name))
                holder.SetActive(false);
            return component;
        }
        if (type == typeof(Image[]))
            return Enum.GetNames(typeof(ActionCoroutines.enPlayItem)).Select(item => (Image)Fill(item, typeof(Image))).ToArray();
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            return Activator.CreateInstance(type);
        return null;
    }

    GameObject Add(GameObject created, bool active)
    {
        created.SetActive(active);
        _objects[created.name] = created;
        return created;
    }

    /// <summary>
    /// Runs one line of a player's input; false once the application has quit.
    /// </summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "screen": Console.WriteLine(Screen()); break;
            case "wait": Engine.Run(double.Parse(argument, CultureInfo.InvariantCulture)); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(argument)); Engine.Frame(); break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); Engine.Frame(); break;
            case "quit": Engine.Quit(); break;
            case "set": Set(argument); Engine.Frame(); break;
            default: Click(words[0], argument); Engine.Frame(); break;
        }
        return Engine.running;
    }

    // A click on a button whose OnClick calls that method of the scene's component, with that argument.
    void Click(string target, string argument)
    {
        string[] names = target.Split('.');
        MethodInfo method = names.Length == 2 && _scripts.TryGetValue(names[0], out Component script)
            ? script.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == (argument == null ? 0 : 1))
            : null;
        if (method == null)
        {
            Console.WriteLine("No button calls " + target + (argument == null ? "" : " with an argument"));
            return;
        }
        // The start and game-over panels' buttons restart the game and close their own panel.
        if (target == "PetManager.RestartGame")
        {
            Get<LanguageManager>().startGamePanel.SetActive(false);
            Get<LanguageManager>().gameOverPanel.SetActive(false);
        }
        try
        {
            method.Invoke(_scripts[names[0]], method.GetParameters()
                .Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
        catch (FormatException)
        {
            Console.WriteLine(target + " cannot take " + argument);
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
        }
    }

    // Text typed into an InputField, or a Toggle clicked to a value.
    void Set(string argument)
    {
        string[] words = (argument ?? "").Split(' ', 2);
        string[] names = words[0].Split('.');
        object field = names.Length == 2 && _scripts.TryGetValue(names[0], out Component script)
            ? script.GetType().GetField(names[1])?.GetValue(script)
            : null;
        string value = words.Length > 1 ? words[1] : "";
        if (field is InputField input)
            input.text = value;
        else if (field is Toggle toggle)
            toggle.isOn = bool.Parse(value);
        else
            Console.WriteLine("No input field or toggle " + words[0]);
    }

    // What a player sees: each active object whose parents are active too.
    public string Screen()
    {
        var lines = new List<string>();
        foreach (GameObject o in _objects.Values.Where(o => o.activeInHierarchy))
        {
            string line = o.name;
            if (o.GetComponent<Text>() is Text text)
                line += " \"" + text.text + "\"";
            if (o.GetComponent<InputField>() is InputField input)
                line += " input \"" + input.text + "\"";
            if (o.GetComponent<Slider>() is Slider slider)
                line += " " + slider.value;
            if (o.GetComponent<Toggle>() is Toggle toggle)
                line += toggle.isOn ? " on" : " off";
            if (o.GetComponent<Image>() is Image image)
                line += image.enabled ? " image " + image.sprite?.name : " image off";
            if (o.GetComponent<Button>() is Button button)
                line += button.interactable ? " interactable" : " not interactable";
            if (o.GetComponent<Animator>() is Animator animator && animator.state != null)
                line += " playing " + animator.state;
            lines.Add(line);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
