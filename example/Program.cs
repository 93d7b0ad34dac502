/*
 * Drives the game from the console. It registers the scenes, loads the first one and runs one
 * frame, so that the scene's Start methods run before any command. After that, each input line is
 * one command. Every line that is neither blank nor quit is followed by one more frame, so a mouse
 * press or key given through Host lasts exactly that frame. Click skips the pointer and calls a
 * button's listeners directly. Show prints each active object depth first, one line per object,
 * with the text, sprite, animation flags and placement that the scripts set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part in place of the Unity engine: builds the scenes, runs the frames and turns typed commands
/// into the player's taps. The first argument names the scene to start in; a second argument TimeAttackMode puts that
/// script in the ComboMode scenes.
/// </summary>
public static class Program
{
    /// <summary>
    /// Thirty frames make one second of game time while Time.timeScale is 1, because Host.Frame
    /// scales each step by it.
    /// </summary>
    public const float Step = 1f / 30f;

    // The parameters of the animator controllers that the scripts set.
    static readonly string[] animations =
    {
        "PlayerCard", "EnemyCard", "PlayerCardGotoGameCard", "Touch",
        "ServivalEnemyCardAni_1", "ServivalEnemyCardAni_2", "ServivalEnemyCardAni_3",
        "ServivalEnemyGotoGameCardAni_1", "ServivalEnemyGotoGameCardAni_2", "ServivalEnemyGotoGameCardAni_3"
    };

    public static void Main(string[] args)
    {
        PlayerPrefs.KeepIn("PlayerPrefs.txt");
        // Only a second argument that is exactly TimeAttackMode turns that mode on; any other
        // second argument is ignored.
        Scenes.Register(args.Length > 1 && args[1] == "TimeAttackMode");
        Host.LoadScene(args.Length > 0 ? args[0] : "Title");
        // This first frame lets the starting scene's scripts get Start before the first command is
        // read.
        Host.Frame(Step);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, so a blank line or a line of only spaces is
            // skipped without running a frame.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                return;
            if (words[0] == "show")
                Show();
            else if (words[0] == "click" && words.Length == 2)
                Click(words[1]);
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                // The loop runs one frame fewer than the rounded count, because the frame after
                // every command supplies the last one. For example, wait 1 rounds 1/Step to 30,
                // runs 29 frames here and one below, 30 in all; wait 0.01 rounds to 0 and still
                // gets that one frame.
                for (int i = (int)Math.Round(seconds / Step); i > 1; i--)
                    Host.Frame(Step);
            }
            else if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                Host.Click(x, y);
            else if (words[0] == "key" && words.Length == 2 && (words[1] == "left" || words[1] == "right"))
                Host.Press(words[1] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
            else
                Console.WriteLine("commands: show, click NAME, wait SECONDS, mouse X Y, key left|right, quit");
            // Even show and unknown commands advance the game by one frame, and this is the frame
            // in which a pending mouse press or key is seen before Host clears it.
            Host.Frame(Step);
        }
    }

    // Invokes the onClick of the active button with that name.
    static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        // A name that is not found and an object without a Button both leave button null, so both
        // print the same message.
        Button button = target?.GetComponent<Button>();
        if (button == null)
            Console.WriteLine("no active button " + name);
        else
            button.onClick.Invoke();
    }

    static void Show()
    {
        Console.WriteLine("== " + Host.sceneName);
        foreach (GameObject root in Host.Roots.ToList())
            Show(root, "");
    }

    static void Show(GameObject gameObject, string parent)
    {
        // An inactive object hides its whole subtree, because the children are listed only below.
        if (!gameObject.activeSelf)
            return;
        string path = parent + gameObject.name;
        List<string> parts = new List<string> { path };
        // The first of Text, TextMeshProUGUI and GUIText whose text is not null is shown; a Text
        // with null text falls through to the next kind.
        string text = gameObject.GetComponent<Text>()?.text ?? gameObject.GetComponent<TextMeshProUGUI>()?.text ?? gameObject.GetComponent<GUIText>()?.text;
        if (text != null)
            parts.Add("\"" + text + "\"");
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        // A SpriteRenderer takes precedence over an Image even when the renderer's sprite is null,
        // so that object then shows no sprite.
        Sprite sprite = renderer != null ? renderer.sprite : gameObject.GetComponent<Image>()?.sprite;
        if (sprite != null)
            parts.Add("sprite:" + sprite.name);
        if (renderer != null && renderer.sortingOrder != 0)
            parts.Add("order:" + renderer.sortingOrder);
        Animator animator = gameObject.GetComponent<Animator>();
        // Only the listed parameters that are true are printed, in the order of the animations
        // array, so an Animator with none set adds nothing.
        if (animator != null && animations.Any(animator.GetBool))
            parts.Add("anim:" + string.Join(",", animations.Where(animator.GetBool)));
        if (gameObject.GetComponent<Button>() != null)
            parts.Add("button");
        Slider slider = gameObject.GetComponent<Slider>();
        if (slider != null)
            parts.Add("slider:" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        // A turn that is a multiple of 360 prints nothing; otherwise it prints with at most one
        // decimal, so 90 shows as rot:90 and 45.5 as rot:45.5.
        float turn = gameObject.transform.eulerAngles.z % 360f;
        if (turn != 0f)
            parts.Add("rot:" + turn.ToString("0.#", CultureInfo.InvariantCulture));
        Vector3 position = gameObject.transform.position;
        // The origin is left out to keep lines short; any other world position is printed in full.
        if (position.x != 0f || position.y != 0f || position.z != 0f)
            parts.Add("at:" + position);
        Console.WriteLine(string.Join("  ", parts));
        for (int i = 0; i < gameObject.transform.childCount; i++)
            Show(gameObject.transform.GetChild(i).gameObject, path + "/");
    }
}
