// The start: it does the engine's part. It registers the scene builders, loads StartScreen, then
// reads one command a line from standard input, runs it and prints the stand-in's screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("StartScreen");
        Console.WriteLine(Status());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Console.WriteLine(Run(words) ?? Status() + (Application.quitRequested ? " quit" : ""));
            }
        }
    }

    // Runs one command; returns a one-line error, and runs nothing, for a line it cannot read.
    static string Run(string[] words)
    {
        KeyCode[] keys = null;
        switch (words[0])
        {
            case "wait" when words.Length == 2 && int.TryParse(words[1], out int steps):
                Steps(steps);
                return null;
            case "hold" when words.Length == 3 && int.TryParse(words[2], out int steps)
                && (keys = Keys(words[1])) != null:
                Input.Hold(keys);
                Steps(steps);
                Input.Hold();
                return null;
            case "mouse" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Input.mousePosition = new Vector3(x, y, 0);
                return null;
            case "click" when words.Length == 2:
                MethodInfo method = typeof(ResetDungeon).GetMethod(words[1], Type.EmptyTypes);
                if (method == null || method.DeclaringType != typeof(ResetDungeon))
                {
                    return "error: ResetDungeon has no button method '" + words[1] + "'";
                }
                method.Invoke(Scenes.menu, null);
                // The click's step, at whose end a scene loads, and the next scene's first step.
                Steps(2);
                return null;
        }
        return "error: cannot read '" + string.Join(" ", words) + "' (wait N | hold KEYS N | mouse X Y | click NAME)";
    }

    static KeyCode[] Keys(string names)
    {
        string[] parts = names.Split(',');
        var keys = new KeyCode[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            if (!Enum.TryParse(parts[i], out keys[i]) || !Enum.IsDefined(keys[i]))
            {
                return null;
            }
        }
        return keys;
    }

    static void Steps(int count)
    {
        for (int i = 0; i < count && !Application.quitRequested; i++)
        {
            Engine.Step();
        }
    }

    // One status line: the stand-in's screen.
    public static string Status()
    {
        string status = FormattableString.Invariant($"{Engine.scene} t={Time.time:F2}");
        GameObject player = GameObject.Find("Player");
        if (Engine.scene != "SampleScene" || player == null)
        {
            return status;
        }
        Vector3 facing = player.transform.rotation * Vector3.right;
        LineRenderer line = player.GetComponent<LineRenderer>();
        Vector3 cam = Camera.main.transform.position;
        status += FormattableString.Invariant($" player={(Vector2)player.transform.position} angle={Mathf.Atan2(facing.y, facing.x) * Mathf.Rad2Deg:F0}");
        status += FormattableString.Invariant($" hearts={Scenes.hearts.Count(h => h.gameObject.activeSelf)} dodge={Scenes.dodgeIcon.color.a:F2}");
        status += line.startWidth > 0 ? " line->" + (Vector2)line.GetPosition(1) : "";
        status += " cam=" + (Vector2)cam;
        var rooms = GameObject.Find("RoomManager").GetComponent<RoomTemplates>().rooms;
        GameObject here = rooms.Find(r => r != null && Vector2.Distance(r.transform.position, cam) < 0.5f);
        if (here != null)
        {
            status += FormattableString.Invariant($" light={here.GetComponentInChildren<RoomLightManager>().roomsLight.intensity:F2} doors={Doors(here.GetComponent<DoorManager>())}");
        }
        GameObject boss = rooms.Find(r => r != null && r.CompareTag("BossRoom"));
        status += $" rooms={rooms.Count} boss={(boss == null ? "none" : ((Vector2)boss.transform.position).ToString())}";
        status += " enemies=[" + string.Join(" ", GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.name + (Vector2)e.transform.position)) + "]";
        status += " bullets=" + GameObject.FindGameObjectsWithTag("Bullet").Length;
        return status + (Scenes.pauseScreen.enabled ? " PAUSED" : "") + (Scenes.deathScreen.enabled ? " DEAD" : "");
    }

    static string Doors(DoorManager doors)
    {
        if (doors.oldPos.Count < 4)
        {
            return "open";
        }
        Vector3[] shut = { doors.movePosX[0], doors.movePosX[1], doors.movePosY[0], doors.movePosY[1] };
        bool open = true, closed = true;
        for (int i = 0; i < 4; i++)
        {
            Vector3 at = doors.doors[i].transform.position;
            open &= (at - doors.oldPos[i]).magnitude < 0.01f;
            closed &= (at - shut[i]).magnitude < 0.01f;
        }
        return open ? "open" : closed ? "closed" : "moving";
    }
}
