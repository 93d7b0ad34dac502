/*
 * Builds every scene of the game in code and registers it with Host under the name that the
 * scripts load. Each builder creates its objects with Make and attaches scripts through Script, so
 * their fields are filled before Awake runs. Buttons are wired straight to the scripts' public
 * methods, and each scene gathers its translatable labels with their locale IDs into one
 * SetLocaleUI. Register must run before Host.LoadScene, because a scene name that is not
 * registered is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in plain code, as the editor would have saved it, and registers it with the engine stand-in.
/// </summary>
public static class Scenes
{
    // The prefixes that the scripts give the game scenes, and the locale ID of each mode's name.
    public static readonly string[] Modes = { "ClassicMode", "ComboMode", "ServivalMode", "FirstMode" };
    /// <summary>
    /// Each ID belongs to the mode at the same index of Modes, so both arrays must keep the same
    /// length and order.
    /// </summary>
    static readonly int[] modeNames = { 100, 101, 102, 103 };

    /// <summary>
    /// This one clip is shared by the ButtonSound of every button built with sound.
    /// </summary>
    static readonly AudioClip buttonClip = new AudioClip { name = "button" };

    // Words that a monster says on a wrong tap.
    static readonly string[] monsterWords =
    {
        "Nope!", "Missed!", "Not me!", "Try again!", "Wrong one!", "Ha ha!", "Look closer!", "Too slow!", "Oops!", "Hey!",
        "Not this!", "Guess again!", "Ouch!", "No way!", "Almost!", "Wrong!", "Tickles!", "Over here?", "Nah!", "Careful!"
    };

    // The particle effects of the sample scene; the last two lie on the ground. Null where an effect goes on by itself.
    static readonly string[] effects =
    {
        "Fire", "Smoke", "Sparks", "Explosion", "Lightning", "Snow", "Rain", "Heal",
        "Poison", "MagicCircle", "Portal", "Shield", "Tornado", "WaterSplash", "GroundCrack", "DustRing"
    };
    /// <summary>
    /// Each lifetime belongs to the effect at the same index, for example Sparks at index 2 ends
    /// after 1 second and GroundCrack at index 14 after 3; both arrays must stay the same length.
    /// </summary>
    static readonly float?[] effectTimes = { null, null, 1f, 2f, 1f, null, null, 2f, null, null, null, null, null, 1f, 3f, 2f };

    // With timeAttack, the ComboMode scenes hold TimeAttackMode in place of ComboGameMode.
    public static void Register(bool timeAttack = false)
    {
        Host.Register("Title", Title);
        for (int i = 0; i < Modes.Length; i++)
        {
            // The copy gives each lambda its own mode. The for variable i is shared by all the
            // lambdas, so without the copy they would all see its final value 4, which is past the
            // end of Modes.
            int mode = i;
            Host.Register(Modes[mode] + "_Select", () => Select(mode));
            foreach (Card.GameLevel level in Enum.GetValues(typeof(Card.GameLevel)))
                Host.Register(Modes[mode] + "_" + level, () => Game(mode, level, timeAttack));
        }
        Host.Register("SampleScene", Sample);
        // Winning and losing load the same result page, so the scene name alone tells them apart
        // to GameResultManager, if at all.
        Host.Register("GameWin", Result);
        Host.Register("GameLose", Result);
    }

    /// <summary>
    /// With a null parent the object is a scene root, the kind that Program lists from Host.Roots.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    // Adds a script to an inactive object and sets its fields before its Awake runs, as a loaded scene does.
    static T Script<T>(GameObject gameObject, Action<T> set, bool active = true) where T : MonoBehaviour, new()
    {
        // An inactive object does not wake the script that AddComponent adds. The script's Awake
        // and OnEnable therefore run only when the object is set active again, after set has
        // filled the fields. With active false, they wait until the game shows the object.
        gameObject.SetActive(false);
        T script = gameObject.AddComponent<T>();
        set(script);
        gameObject.SetActive(active);
        return script;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The sound flag is false for game and result buttons, which get no ButtonSound.
    /// </summary>
    static Button Button(string name, GameObject parent, Action onClick, bool sound = true)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        if (sound)
            button.gameObject.AddComponent<ButtonSound>().sound = buttonClip;
        return button;
    }

    // Gives every Text and Slider field of a script that the scene has not set yet an object of the same name.
    static void Labels(MonoBehaviour script, GameObject parent)
    {
        // Only public instance fields are seen, and fields that already hold a value are skipped.
        // Call this after setting fields by hand, as RecordPopup does with its tabs, so that they
        // are not given new objects.
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(Text))
                field.SetValue(script, Label(field.Name, parent));
            else if (field.FieldType == typeof(Slider))
                field.SetValue(script, Make(field.Name, parent).AddComponent<Slider>());
        }
    }

    // A card: one child a symbol, each with a SpriteRenderer, and with an Animator where the card moves.
    static GameObject CardObject(GameObject card, int symbols, bool animated)
    {
        // The symbols count decides the children Symbol0, Symbol1 and so on. Animated cards and
        // symbols carry an Animator, so Program's show can list their animation flags.
        card.AddComponent<SpriteRenderer>();
        if (animated)
            card.AddComponent<Animator>();
        for (int i = 0; i < symbols; i++)
        {
            GameObject symbol = Make("Symbol" + i, card);
            symbol.AddComponent<SpriteRenderer>();
            if (animated)
                symbol.AddComponent<Animator>();
        }
        return card;
    }

    // The scene's NextScenes with its loading page, which the scene's other loading script shares.
    static NextScenes Next(GameObject parent)
    {
        NextScenes next = Make("NextScenes", parent).AddComponent<NextScenes>();
        // The loading page starts hidden and holds the slider; SelectGameLevel reuses both, so its
        // loading shows the same objects.
        next.loadingPage = Make("Loading", parent, false);
        next.loadingSlider = Make("Slider", next.loadingPage).AddComponent<Slider>();
        return next;
    }

    // The scene's SetLocaleUI, under the name that GameOption looks for.
    static void LocaleUI(Dictionary<Text, int> labels)
    {
        // Keys and Values enumerate a Dictionary in the same order, so each label keeps its locale
        // ID at the same index of the two arrays.
        SetLocaleUI locale = Make("SetGameUIText", null).AddComponent<SetLocaleUI>();
        locale.gameTextUI = labels.Keys.ToArray();
        locale.localeID = labels.Values.ToArray();
    }

    static void Title()
    {
        // The locale data must be loaded here because the field is set before LocaleXML's Awake
        // runs.
        Script<LocaleXML>(Make("LocaleXML", null), locale => locale.textXMLData = Resources.Load<TextAsset>("Locale"));
        Make("SoundManager", null).AddComponent<SoundManager>();
        Script<ScreenSize>(Make("ScreenSize", null), screen => { screen.sizeX = 720; screen.sizeY = 1280; });
        GameObject canvas = Make("Canvas", null);
        NextScenes next = Next(canvas);
        Dictionary<Text, int> labels = new Dictionary<Text, int>();

        for (int i = 0; i < Modes.Length; i++)
        {
            string scene = Modes[i] + "_Select";
            // The button's own object also carries the label, so its text is the mode name for the
            // current language. A new scene variable is declared on each pass, so each button
            // loads its own mode's select scene.
            labels[Button(Modes[i], canvas, () => next.LoadingNextScene(scene)).gameObject.AddComponent<Text>()] = modeNames[i];
        }

        next.comboModeGuide = Make("ComboModeGuide", canvas, false);
        next.servivalModeGuide = Make("ServivalModeGuide", canvas, false);
        labels[Label("Text", next.comboModeGuide)] = 106;
        labels[Label("Text", next.servivalModeGuide)] = 107;
        // Both guides are built hidden with a 3-second hideTime, so their ObjectHide wakes only
        // when the guide is shown.
        Script<ObjectHide>(next.comboModeGuide, hide => hide.hideTime = 3f, false);
        Script<ObjectHide>(next.servivalModeGuide, hide => hide.hideTime = 3f, false);
        Button("ComboGuide", canvas, next.CheckComboModeBuy);
        Button("ServivalGuide", canvas, next.CheckServivalModeBuy);

        next.freeAndBuy = Make("FreeAndBuy", canvas, false);
        labels[Label("Text", next.freeAndBuy)] = 109;
        labels[Button("FullVersion", canvas, () => next.OpenPurchasePopup(next.freeAndBuy)).gameObject.AddComponent<Text>()] = 108;
        labels[Button("Store", next.freeAndBuy, next.GoToPlayStore).gameObject.AddComponent<Text>()] = 110;
        labels[Button("Close", next.freeAndBuy, () => next.freeAndBuy.SetActive(false)).gameObject.AddComponent<Text>()] = 111;

        GameObject records = Make("RecordPopup", canvas, false);
        labels[Button("Records", canvas, () => records.SetActive(true)).gameObject.AddComponent<Text>()] = 104;
        Script<RecordPopup>(records, popup =>
        {
            // The tab buttons are built inside set so that RecordPopup's fields already hold them
            // when its Awake runs; each tab calls SetRecord with its own number from 1 to 3.
            popup.btn1 = Button("Tab1", records, () => popup.SetRecord(1)).gameObject.AddComponent<Text>();
            popup.btn2 = Button("Tab2", records, () => popup.SetRecord(2)).gameObject.AddComponent<Text>();
            popup.btn3 = Button("Tab3", records, () => popup.SetRecord(3)).gameObject.AddComponent<Text>();
            Labels(popup, records);
            // The Close button is added after Labels, because it is no field of RecordPopup and
            // takes only a locale ID.
            labels[Button("Close", records, () => records.SetActive(false)).gameObject.AddComponent<Text>()] = 111;
        }, false);

        GameObject options = Make("GameOption", canvas, false);
        labels[Button("Option", canvas, () => options.SetActive(true)).gameObject.AddComponent<Text>()] = 105;
        Script<GameOption>(options, option =>
        {
            option.soundOpt = true;
            option.soundOn = new Sprite { name = "soundOn" };
            option.soundOff = new Sprite { name = "soundOff" };
            // The language buttons keep fixed texts, written in their own language, and are not in
            // labels, so switching the language leaves them as they are.
            Button("Korean", options, () => option.SelectLanguage(1)).gameObject.AddComponent<Text>().text = "한국어";
            Button("English", options, () => option.SelectLanguage(2)).gameObject.AddComponent<Text>().text = "English";
            Button("Japanese", options, () => option.SelectLanguage(3)).gameObject.AddComponent<Text>().text = "日本語";
            labels[Button("Save", options, option.LanguageSaveOption).gameObject.AddComponent<Text>()] = 112;
            Button sound = Button("Sound", options, option.SetSoundOnOff);
            labels[sound.gameObject.AddComponent<Text>()] = 113;
            // The Image on the Sound button is where GameOption can show its soundOn or soundOff
            // sprite.
            option.sound = sound.gameObject.AddComponent<Image>();
        });
        LocaleUI(labels);
    }

    static void Select(int mode)
    {
        GameObject canvas = Make("Canvas", null);
        NextScenes next = Next(canvas);
        Dictionary<Text, int> labels = new Dictionary<Text, int> { [Label("Mode", canvas)] = modeNames[mode] };
        SelectGameLevel select = Make("SelectGameLevel", canvas).AddComponent<SelectGameLevel>();
        // The three IDs of each array go with the levels in the order Easy, Normal, Hard, the same
        // order as the scene names below.
        select.levelString = new[] { 120, 121, 122 };
        select.levelCardString = new[] { 140, 141, 142 };
        select.levelMonsterString = new[] { 150, 151, 152 };
        // For example, mode 1 gives ComboMode_Easy, ComboMode_Normal and ComboMode_Hard, which are
        // names Register gave to game scenes.
        select.gameSceneName = new[] { "_Easy", "_Normal", "_Hard" }.Select(level => Modes[mode] + level).ToArray();
        select.loadingPage = next.loadingPage;
        select.loadingSlider = next.loadingSlider;
        select.levelText = Label("Level", canvas);
        select.levelCardDesc = Label("Cards", canvas);
        select.levelMonsterDesc = Label("Monsters", canvas);
        select.leftBtn = Button("Left", canvas, select.SelectLeftButton).gameObject;
        select.rightBtn = Button("Right", canvas, select.SelectRightButton).gameObject;
        select.leftBtn.AddComponent<Text>().text = "<";
        select.rightBtn.AddComponent<Text>().text = ">";
        labels[Button("Start", canvas, select.StartGame).gameObject.AddComponent<Text>()] = 114;
        labels[Button("Home", canvas, () => next.NextScene("Title")).gameObject.AddComponent<Text>()] = 403;
        LocaleUI(labels);
    }

    static void Result()
    {
        GameObject canvas = Make("Canvas", null);
        NextScenes next = Next(canvas);
        GameResultManager result = Make("GameResultManager", canvas).AddComponent<GameResultManager>();
        // The result buttons are built without sound, and GameResultManager gets their labels as
        // btn1 and btn2 before Labels fills its other Text fields.
        result.btn1 = Button("Retry", canvas, next.RetryScene, false).gameObject.AddComponent<Text>();
        result.btn2 = Button("Home", canvas, () => next.NextScene("Title"), false).gameObject.AddComponent<Text>();
        Labels(result, canvas);
        Make("WinImage", canvas).AddComponent<RotationWinImage>().speed = 90f;
    }

    static void Game(int mode, Card.GameLevel level, bool timeAttack)
    {
        // Easy gives 5 symbols, Normal 6, and any other level 8, which sets the number of symbols
        // per card, monster labels, animators and slot buttons.
        int symbols = level == Card.GameLevel.Easy ? 5 : level == Card.GameLevel.Normal ? 6 : 8;
        GameObject canvas = Make("Canvas", null);
        NextScenes next = Next(canvas);
        GameObject manager = Make("GameManager", null);
        // Only ServivalMode gets an AudioSource, with a clip named card.
        if (mode == 2)
            manager.AddComponent<AudioSource>().clip = new AudioClip { name = "card" };

        // The slot buttons are built after the script, but their lambdas read game when they are
        // clicked, by which time Setup has set it.
        Card game = null;
        void Setup(Card script)
        {
            // Only the fields that the script has; the value is made for those alone.
            void Set(string field, Func<object> value) => script.GetType().GetField(field)?.SetValue(script, value());
            script.level = level;
            // The GameCard is a root object without animators, while the card prefab below is
            // animated.
            Set("gameCardObj", () => CardObject(Make("GameCard", null), symbols, false));
            // Host.Prefab keeps the card out of the scene, so its scripts get no messages and
            // nothing of it is shown until it is copied with Instantiate.
            Set("cardObj", () => CardObject(Host.Prefab("Card"), symbols, true));
            Set("touchEffect", () =>
            {
                // Each touch effect gets a DestroyTime of 1 second, so its copies remove
                // themselves.
                GameObject effect = Host.Prefab("TouchEffect");
                effect.AddComponent<DestroyTime>().deadTime = 1f;
                return effect;
            });
            Set("guideEffect", () => Make("GuideEffect", null, false));
            Set("comboText", () => Make("ComboText", canvas, false).AddComponent<TMPro.TextMeshProUGUI>().gameObject);
            Set("gameFinishText", () => Make("GameFinish", canvas, false));
            // The array holds one empty slot per symbol and no Animator yet.
            Set("anim", () => new Animator[symbols]);
            Set("touchGuideTime", () => 5f);
            Set("comMinTime", () => 3);
            Set("comMaxTime", () => 6);
            // Time attack starts with 60 and the other modes with 10.
            Set("setGameTime", () => timeAttack ? 60 : 10);
            Set("addTime", () => 5f);
            Set("addTimeCount", () => 4);
            Set("monsterText", () => Enumerable.Range(0, symbols).Select(i => Make("Monster" + i, canvas, false).AddComponent<Text>()).ToArray());
            // Time attack gets only the first 9 monster words, the other modes all 20.
            Set("monsterStr", () => monsterWords.Take(timeAttack ? 9 : 20).ToArray());
            // Labels runs last, so any Text or Slider field that Setup did not fill gets an object
            // named after the field.
            Labels(script, canvas);
            game = script;
        }
        // Mode 0 is Classic, 1 is Combo or TimeAttack, 2 is Servival with SecondGameMode, and 3,
        // FirstMode, uses ThirdGameMode.
        if (mode == 0)
            Script<ClassicGameMode>(manager, Setup);
        else if (mode == 1 && timeAttack)
            Script<TimeAttackMode>(manager, Setup).addTimeSlider.value = 1f;
        else if (mode == 1)
            Script<ComboGameMode>(manager, Setup);
        else if (mode == 2)
            Script<SecondGameMode>(manager, Setup);
        else
            Script<ThirdGameMode>(manager, Setup);

        for (int i = 0; i < symbols; i++)
        {
            // Each button captures its own slot number from 0 to symbols - 1 and passes it to
            // TouchToCheck.
            int slot = i;
            Button("Slot" + slot, canvas, () => game.TouchToCheck(slot), false);
        }
        // The menu panel starts hidden; the buttons hand it to NextScenes to open and close.
        GameObject menu = Make("MenuPanel", canvas, false);
        Button("Menu", canvas, () => next.OpenMenu(menu), false);
        Button("Resume", menu, () => next.CloseMenu(menu), false);
        Button("Retry", menu, next.RetryScene, false);
        Button("Home", menu, () => next.NextScene("Title"), false);
    }

    // Placeholders for the particle effects: empty objects named after them, ending by themselves where the effect does.
    static void Sample()
    {
        // The camera sits 10 units above the ground plane, so mouse positions cast from it land on
        // y = 0.
        Make("Main Camera", null).AddComponent<Camera>().transform.position = new Vector3(0f, 10f, 0f);
        SampleSceneUI sample = Make("SampleSceneUI", null).AddComponent<SampleSceneUI>();
        sample.prefabName = Make("PrefabName", null).AddComponent<GUIText>();
        // The index i links each effect to its lifetime in effectTimes.
        sample.particlePrefab = effects.Select((name, i) =>
        {
            GameObject effect = Host.Prefab(name);
            if (effectTimes[i] != null)
                effect.AddComponent<DestroyTime>().deadTime = effectTimes[i].Value;
            return effect;
        }).ToArray();
    }
}
