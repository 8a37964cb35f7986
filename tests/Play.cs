using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the program's scenes as a player would: keys held through frames.
/// </summary>
static class Play
{
    /// <summary>
    /// Starts at the menu, presses Submit and runs the round's first frame.
    /// </summary>
    public static void Round()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Step("return");
        Engine.Step();
    }

    public static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(keys);
        }
    }

    /// <summary>
    /// The prompt shown now, or null.
    /// </summary>
    public static Prompts Shown()
    {
        return Object.FindObjectsOfType<Prompts>().FirstOrDefault(x => x.m_promptUIObject.activeSelf);
    }

    /// <summary>
    /// Runs frames until a prompt is shown, and returns it.
    /// </summary>
    public static Prompts NextPrompt()
    {
        for (int i = 0; i < 120; i++)
        {
            Prompts shown = Shown();
            if (shown != null)
            {
                return shown;
            }
            Engine.Step();
        }
        return null;
    }

    public static string ShownKey(Prompts prompt)
    {
        return prompt.GetComponentInChildren<TextMeshProUGUI>().text.ToLower();
    }

    /// <summary>
    /// Presses the key that answers the prompt rightly, or wrongly, and lets it go.
    /// </summary>
    public static void Answer(Prompts prompt, bool right)
    {
        string shown = ShownKey(prompt);
        string other = new[] { "q", "w", "e", "r" }.First(x => x != shown);
        bool pressShown = prompt is PressKey ? right : !right;
        Engine.Step(prompt is AnyKey || !pressShown ? other : shown);
        Frames(2);
    }
}
