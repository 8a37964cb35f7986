using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: loads the menu, then reads lines of a frame count and the keys held through those
/// frames, runs them and prints what the screen would show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Console.WriteLine(Status());
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || !int.TryParse(words[0], out int frames))
            {
                Console.WriteLine("type a count of frames and the keys held through them, e.g. 20 right space");
                continue;
            }
            try
            {
                for (int i = 0; i < frames && !Engine.HasQuit; i++)
                {
                    Engine.Step(words.Skip(1).ToArray());
                }
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine(Engine.HasQuit ? "quit" : Status());
        }
    }

    static string Status()
    {
        var parts = new List<string> { "scene " + Engine.SceneIndex, string.Format("time {0:0.00}", Time.time) };
        if (Engine.SceneIndex == 1)
        {
            Prompts prompt = Object.FindObjectsOfType<Prompts>().FirstOrDefault(x => x.m_promptUIObject.activeSelf);
            parts.Add("timer " + Scenes.TimerText.text);
            parts.Add(string.Format("player {0} health {1} bits {2}", Position(Scenes.Player.transform), Scenes.Player.ShipHealth, Scenes.HealthBits.Count(x => x.activeSelf)));
            parts.Add(prompt == null ? "prompt none" : string.Format("prompt {0} \"{1}\"", prompt.GetType().Name, prompt.GetComponentInChildren<TextMeshProUGUI>().text));
            parts.Add(string.Format("points {0}/{1} bar {2:0.00}", Scenes.PromptSystem.Points, Scenes.PromptSystem.MaxPoints, Scenes.PointsBar.fillAmount));
            parts.Add("ships" + string.Concat(Object.FindObjectsOfType<Enemy_Move>().Select(Ship)));
            parts.Add("bullets " + Object.FindObjectsOfType<Bullet>().Length);
            parts.Add("pickups" + string.Concat(Object.FindObjectsOfType<HealthPickUp>().Select(x => " " + Position(x.transform))));
            parts.Add("camera " + Position(Scenes.MainCamera.transform));
            parts.Add("background" + string.Concat(Object.FindObjectsOfType<BoundsRetreiver>().Select(x => string.Format(" {0:0.00}", x.transform.position.x))));
            parts.Add("end " + (Scenes.GameOverScreen.activeSelf ? "game over" : Scenes.GameWinScreen.activeSelf ? "win" : "none"));
        }
        return string.Join(" | ", parts);
    }

    static string Ship(Enemy_Move ship)
    {
        string laser = ship.GetComponent<ShipLaser>() == null ? ""
            : ship.transform.Find("Beam").gameObject.activeSelf ? " firing"
            : ship.transform.Find("Warning").gameObject.activeSelf ? " warning" : "";
        return string.Format(" {0} {1}{2}", ship.gameObject.name.Replace("(Clone)", ""), Position(ship.transform), laser);
    }

    static string Position(Transform transform)
    {
        return string.Format("({0:0.00}, {1:0.00})", transform.position.x, transform.position.y);
    }
}
