// The start: plays the game's scenes as Unity would, driven by commands on standard input, one a line:
// wait SECONDS | tap | key NAME | click NAME | state. An optional argument names the scene to start in.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Returns 0 when no exception was logged during the run and 1 when at least one was. It
    /// returns 2 as soon as a line is not a known command, and that early return skips the quit
    /// message.
    /// </summary>
    public static int Main(string[] args)
    {
        int exceptions = 0;
        // Only LogType.Exception messages are counted, so errors and warnings do not change the
        // exit code.
        Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) exceptions++; };
        // With no argument, the boot scene gets null and routes to its default scenes.
        Scenes.RegisterAll(args.Length > 0 ? args[0] : null);
        EngineHost.LoadFirstScene("Boot");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Lines are trimmed first, so blank lines and lines starting with # are skipped
            // without being echoed or followed by a state line.
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (!Command(line))
            {
                Console.WriteLine("unknown command: " + line);
                return 2;
            }
            // A state line follows every known command. For the state command this print is its
            // only effect.
            Console.WriteLine(State());
        }
        EngineHost.SendApplicationQuit();
        return exceptions == 0 ? 0 : 1;
    }

    public static bool Command(string line)
    {
        // Splits at the first space only: "key Space" gives "key" and "Space", while "tap" alone
        // leaves an empty argument.
        string[] parts = line.Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse with a dot, whatever the machine's
                // locale.
                EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return true;
            case "tap":
                EngineHost.PressMouseButton(0);
                EngineHost.Step();
                return true;
            case "key":
                // Key names match KeyCode members ignoring case, so "space" and "Space" both give
                // KeyCode.Space.
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                EngineHost.Step();
                return true;
            case "click":
                // The click's result is not checked. A missing or non-interactable button prints a
                // message, but the line still counts as a known command.
                Click(arg);
                return true;
            case "state":
                return true;
        }
        return false;
    }

    /// <summary>What the EventSystem does on a click: the active, interactable Button of that name invokes onClick.</summary>
    public static bool Click(string name)
    {
        // FindObjectsOfType returns only active objects, so buttons under an inactive panel are
        // not found. When several buttons share the name, the first one found is used.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null || !button.interactable)
        {
            Console.WriteLine(button == null ? "no active button " + name : "button " + name + " is not interactable");
            return false;
        }
        button.onClick.Invoke();
        EngineHost.Step();
        return true;
    }

    public static string State()
    {
        string state = "[state] scene=" + SceneManager.GetActiveScene().name;
        if (SaveManager.instance != null)
        {
            state += " lives=" + SaveManager.instance.saveData.currentLives + " collectables=" + SaveManager.instance.saveData.currency.collectables;
        }
        if (ScoringManager.instance != null && LevelUIManager.instance != null)
        {
            state += " jumps=" + LevelUIManager.instance.jumpScoreText.text + " coins=" + LevelUIManager.instance.coinScoreText.text
                + " snake=" + (Vector2)PlayerController.instance.transform.position + " dead=" + PlayerController.instance.isDead + " win=" + ScoringManager.instance.isWin
                + " camera=" + (Vector2)Camera.main.transform.position;
        }
        if (AudioManager.instance != null)
        {
            AudioSource sfx = AudioManager.instance.sfxSource;
            state += " pitch=" + AudioManager.instance.musicSource.pitch + " muted=" + sfx.mute + " sound=" + (sfx.lastPlayedClip == null ? "" : sfx.lastPlayedClip.name);
        }
        // Only active objects are found, so a panel created inactive appears in this list only
        // while it is shown.
        string[] panels = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name.EndsWith("Panel")).Select(g => g.name).ToArray();
        return state + " panels=[" + string.Join(", ", panels) + "]";
    }
}
