// The host's part: lays out the level as its scene would and plays it from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Holds the on/off state last reported for each object name and each "object.Behaviour" key.
    /// Note compares against it, so a report lists only what changed.
    /// </summary>
    static readonly Dictionary<string, bool> last = new();

    /// <summary>
    /// Reads commands until input ends and echoes each one with the state report that Run returns.
    /// </summary>
    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(line + ": " + Run(line));
        }
    }

    static GameObject Make(string name, string tag = "Untagged", bool active = true, float x = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        // Make sets the active state before any component is added. Under the engine's
        // AddComponent, a behaviour on an inactive object therefore gets no Awake until the object
        // is switched on, so FinalGameOver.instance stays unset until FinalScript is shown.
        o.SetActive(active);
        return o;
    }

    public static void Load()
    {
        // Reset drops the previous level's objects, coroutines and preferences, so Find,
        // FindWithTag and Report see only this level.
        Engine.Reset();
        var m = Make("Manager").AddComponent<FreeModeGameManager>();
        m.Loader = Make("Loader");
        var v = m.Loader.AddComponent<CameraViewScript>();
        m.Loader.AddComponent<CheckPointCounter>();
        m.Loader.AddComponent<RCC_CarControllerV3>();
        m.Loader.AddComponent<Rigidbody>();
        v.sound = m.Loader.AddComponent<AudioSource>();
        Make("Arrow").AddComponent<ArrowLook>();
        // Only cp1 starts active. Seen from the Arrow at the origin, Transform.LookAt's atan2(x,
        // z) puts cp1 (0,10) at 0 degrees, cp2 (10,10) at 45, cp3 (10,0) at 90 and the finish
        // (0,-10) at 180.
        m.checkpoints = new[] { Make("cp1", "CheckPoint", true, 0, 10), Make("cp2", "CheckPoint", false, 10, 10), Make("cp3", "CheckPoint", false, 10, 0) };
        m.finishoint = Make("finishoint", "EndPoint", false, 0, -10);
        Make("star", "star").AddComponent<Rigidbody>().isKinematic = true;
        v.tri = Make("tri", active: false);
        // Each object is named after its own tag so that Run's FindWithTag can reach it. The
        // lowercase "checkpoint" is a different tag from "CheckPoint".
        foreach (var tag in new[] { "MidPoint", "Sea", "Traffic", "Hill", "checkpoint", "stoptyre" })
        {
            Make(tag, tag);
        }
        Make("Tyre").AddComponent<CheckPointCount>().speed = 5;
        m.parkingimage = Make("parkingimage", active: false).AddComponent<Image>();
        m.controls = Make("controls");
        m.GameOverPanel = Make("GameOverPanel", active: false);
        m.LevelCompletePanel = Make("LevelCompletePanel", active: false);
        v.FinalScript = Make("FinalScript", active: false);
        v.FinalScript.AddComponent<FinalGameOver>().crash = Make("crash", active: false);
        m.OutSideCamera = Make("OutSideCamera");
        v.SideCamre = Make("SideCamre", active: false);
        v.vehicleLuggage = Make("vehicleLuggage", active: false);
        v.myposition = Make("myposition", x: 5);
        v.midpoint = Make("midpoint");
        var crane = Make("Crane").AddComponent<CraneAnima>();
        // Creates one object for each public GameObject field of CraneAnima, named after the
        // field, and stores it in that field. Fade1, Fade2 and LuggageOn start inactive, and every
        // Animator starts disabled.
        foreach (var f in typeof(CraneAnima).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var o = Make(f.Name, active: !new[] { "Fade1", "Fade2", "LuggageOn" }.Contains(f.Name));
            o.AddComponent<Animator>().enabled = false;
            f.SetValue(crane, o);
        }
        // Clearing the map and then reporting records a baseline, so the first command's report
        // lists only changes made by that command.
        last.Clear();
        Report();
    }

    // Plays one command and tells the state after it.
    public static string Run(string line)
    {
        // The format is "wait seconds", or "verb object tag", where a stay also takes a seconds
        // count as its fourth word.
        var w = line.Split(' ');
        if (w[0] == "wait")
        {
            Engine.Play(float.Parse(w[1]));
            return Report();
        }
        var message = w[0] switch { "enter" => "OnTriggerEnter", "stay" => "OnTriggerStay", "exit" => "OnTriggerExit", "hit" => "OnCollisionEnter", _ => null };
        if (message == null)
        {
            return "unknown command";
        }
        // Both lookups skip inactive objects and return the first match in creation order.
        GameObject o = GameObject.Find(w[1]), t = GameObject.FindWithTag(w[2]);
        if (o == null || t == null)
        {
            return "no active " + (o == null ? w[1] : w[2]);
        }
        // A hit passes a Collision that points at the target. The other verbs pass the target's
        // Collider, adding one on first use so that later commands reuse it.
        object c = w[0] == "hit" ? new Collision { gameObject = t } : t.GetComponent<Collider>() ?? t.AddComponent<Collider>();
        // A stay sends one message per frame, so "stay Loader EndPoint 9" gives 9 / 0.02 = 450
        // frames. The other verbs send once after Play(0), which runs no frame. The loop stops as
        // soon as the target goes inactive.
        for (int n = w[0] == "stay" ? (int)Math.Round(float.Parse(w[3]) / Engine.Frame) : 1; n > 0 && t.activeSelf; n--)
        {
            Engine.Play(w[0] == "stay" ? Engine.Frame : 0);
            o.SendMessage(message, c);
        }
        return Report();
    }

    static string Report()
    {
        var m = FreeModeGameManager.instance;
        // The report lists fixed values first and then, after the bar, every key whose state
        // flipped: a plus sign means it was switched on and a minus sign means it was switched
        // off.
        var s = $"count {CameraViewScript.instance.count}, points {m.pointget}, arrow {GameObject.Find("Arrow").transform.eulerAngles.y:0}, fill {m.parkingimage.fillAmount:0.00}, scale {Time.timeScale}, Earning {PlayerPrefs.GetInt("Earning")}, Time {PlayerPrefs.GetInt("Time")}, GameOver {PlayerPrefs.GetString("GameOver")} |";
        foreach (var o in Engine.objects)
        {
            Note(ref s, o.name, o.activeSelf);
            foreach (var b in o.GetComponents<Behaviour>())
            {
                Note(ref s, o.name + "." + b.GetType().Name, b.enabled);
            }
        }
        return s;
    }

    static void Note(ref string s, string key, bool on)
    {
        // A key seen for the first time is only recorded and is not reported.
        if (last.TryGetValue(key, out var was) && was != on)
        {
            s += (on ? " +" : " -") + key;
        }
        last[key] = on;
    }
}
