/*
 * Parses one typed command and plays it into the scene. The command can advance engine frames,
 * print the screen as text, send a named message to an object, feed pointer events to the car's
 * touch panel, or deliver trigger and collision messages. Run splits the line and dispatches on
 * its first word. Each helper looks objects up by name and returns either an error text or an
 * empty string when the command went through, so a caller can print whatever comes back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs one typed command against the scene, as the engine, the touch screen or physics would, and
/// answers with what to print.
/// </summary>
public static class Host
{
    /// <summary>
    /// A finger's pointer id is its area's index in this array: LEFT 0, RIGHT 1, DOWN 2, UP 3. The
    /// names must match the children that Scene places under panelCarInput.
    /// </summary>
    private static readonly string[] touchAreas = { "LEFT", "RIGHT", "DOWN", "UP" };

    public static string Run(string line)
    {
        // Splitting on whitespace into at most four words leaves the rest of the line in the
        // fourth word. So "click Menu SetName Red Car" passes the argument "Red Car" with its
        // space.
        string[] words = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return string.Empty;
        switch (words[0])
        {
            case "wait":
                float seconds;
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    return "wait takes a number of seconds";
                // Runs a whole number of frames. With a deltaTime of 0.02, "wait 1" runs 50
                // frames, "wait 0.005" rounds to none, and a negative time runs none.
                for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--)
                    EngineLoop.RunFrame();
                return string.Empty;
            case "show":
                return Show();
            case "click":
                return words.Length < 3 ? "click takes OBJECT METHOD [ARG]" : Click(words[1], words[2], words.Length > 3 ? words[3] : null);
            case "press":
            case "release":
                // press and release keep the finger on the area it names, so the area is passed as
                // both FROM and TO.
                return words.Length < 2 ? words[0] + " takes a touch area" : Touch(words[0], words[1], words[1]);
            case "slide":
                return words.Length < 3 ? "slide takes FROM TO" : Touch(words[0], words[1], words[2]);
            case "enter":
            case "exit":
            case "hit":
                return words.Length < 3 ? words[0] + " takes OBJECT OTHER" : Contact(words[0], words[1], words[2]);
        }
        return "unknown command: " + words[0];
    }

    private static string Click(string name, string method, string arg)
    {
        GameObject target = GameObject.Find(name);
        if (!target)
            return "no object named " + name;
        // The argument's type is tried in the order int, bool, string. "3" arrives as an int,
        // "True" as a bool, and "2.5" as the string "2.5", since there is no float case.
        int number;
        bool flag;
        if (arg == null)
            target.SendMessage(method);
        else if (int.TryParse(arg, out number))
            target.SendMessage(method, number);
        else if (bool.TryParse(arg, out flag))
            target.SendMessage(method, flag);
        else
            target.SendMessage(method, arg);
        return string.Empty;
    }

    /// <summary>
    /// The finger that went down on FROM goes down on, lifts from, or slides onto the touch area TO.
    /// </summary>
    private static string Touch(string kind, string from, string to)
    {
        int finger = Array.IndexOf(touchAreas, from);
        GameObject area = GameObject.Find(to);
        // FROM picks the finger, and TO must be both a touch area and an existing object. The
        // error names FROM when FROM is unknown, and TO otherwise.
        if (finger < 0 || !area || !touchAreas.Contains(to))
            return "no touch area named " + (finger < 0 ? from : to);
        // The handler sits on the area's parent. The raycast result carries the area, so the
        // handler can tell which area the finger is over.
        MultiTouchUI touch = area.transform.parent.GetComponent<MultiTouchUI>();
        PointerEventData pointer = new PointerEventData { pointerId = finger, pointerCurrentRaycast = new RaycastResult { gameObject = area } };
        if (kind == "press")
            touch.OnPointerDown(pointer);
        else if (kind == "release")
            touch.OnPointerUp(pointer);
        else
            touch.OnDrag(pointer);
        return string.Empty;
    }

    private static string Contact(string kind, string name, string otherName)
    {
        GameObject target = GameObject.Find(name), other = GameObject.Find(otherName);
        if (!target || !other)
            return "no object named " + (!target ? name : otherName);
        if (kind == "hit")
        {
            // A collision needs no collider on OTHER, unlike enter and exit, which pass on OTHER's
            // Collider.
            target.SendMessage("OnCollisionEnter", new Collision(other));
            return string.Empty;
        }
        Collider collider = other.GetComponent<Collider>();
        if (!collider)
            return otherName + " has no collider";
        target.SendMessage(kind == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
        return string.Empty;
    }

    /// <summary>
    /// The screen as text: Main's active panels, then every visible Text on an active object.
    /// </summary>
    public static string Show()
    {
        List<string> lines = new List<string>();
        // Lists the indices of the active panels, for example "panels: 0 12", read straight from
        // Main's panel array.
        lines.Add("panels: " + string.Join(" ", Enumerable.Range(0, Scene.main.panel.Length).Where(i => Scene.main.panel[i].activeSelf)));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.color.a > 0))
            lines.Add(text.gameObject.name + ": " + text.text.Replace("\n", "\\n"));
        return string.Join("\n", lines);
    }
}
