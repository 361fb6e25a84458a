/*
 * Runs typed commands against the engine and advances frames after each input. Run splits a line
 * and dispatches on its first word to a wait, a button press, a mouse tap or drag, a key, a dump
 * of the visible UI, or a pause or quit message. Press looks up an active, uncovered button by
 * name with FindButton and Covered. It then invokes the button's onClick actions and any
 * UIEventListener, sending handler errors to Engine.Error. Show walks the hierarchy and prints
 * visible UI objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Host
{
    /// <summary>The player's typed input: each command runs at least one frame.</summary>
    public static class Commands
    {
        /// <summary>
        /// The invariant culture makes "0.5" parse the same under any locale. Bad text throws
        /// FormatException.
        /// </summary>
        static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        /// <summary>Runs one command line; false once the game quits.</summary>
        public static bool Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing and runs no frame.
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "wait":
                    // A missing number after wait throws IndexOutOfRangeException.
                    Engine.Run(Number(words[1]));
                    break;
                case "press":
                    // Substring(6) drops "press " from the trimmed line, so names keep inner
                    // spaces; "press  BeginBtn" yields "BeginBtn" after the second Trim.
                    Press(line.Trim().Substring(6).Trim());
                    Engine.Frame();
                    break;
                case "tap":
                case "drag":
                    // A tap releases where it pressed, a drag at its second point, one frame later.
                    int release = words[0] == "tap" ? 1 : 3;
                    Engine.Mouse(Number(words[1]), Number(words[2]), true);
                    Engine.Frame();
                    Engine.Mouse(Number(words[release]), Number(words[release + 1]), false);
                    Engine.Frame();
                    break;
                case "key":
                    // The key name must match a KeyCode member, case included; otherwise
                    // Enum.Parse throws.
                    Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    Engine.Frame();
                    break;
                case "show":
                    foreach (GameObject root in Engine.Roots)
                        foreach (string shown in Show(root.transform, 0)) Console.WriteLine(shown);
                    Engine.Frame();
                    break;
                case "pause":
                    Engine.Send("OnApplicationPause");
                    Engine.Frame();
                    break;
                case "quit":
                    Engine.Send("OnApplicationQuit");
                    // Quit sends its message and returns false without a further frame.
                    return false;
                default:
                    // An unknown command prints a message and advances no frame.
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>Runs what the scene wires to the active button of that name, as NGUI's onClick would.</summary>
        static void Press(string name)
        {
            GameObject button = FindButton(name);
            if (button == null)
            {
                Console.WriteLine("no active button " + name);
                return;
            }
            try
            {
                // The onClick actions run in the order the builders added them, and then the
                // listener runs.
                foreach (Action click in button.GetComponent<UIButton>().onClick.ToArray()) click();
                UIEventListener listener = button.GetComponent<UIEventListener>();
                if (listener != null && listener.onClick != null) listener.onClick(button);
            }
            catch (Exception e)
            {
                // A throwing handler is reported to Engine.Error and does not end the command
                // loop.
                Engine.Error(e);
            }
        }

        public static GameObject FindButton(string name)
        {
            // A depth-first walk from every root. An inactive object cuts off its whole subtree,
            // and the first match found is returned.
            Stack<Transform> todo = new Stack<Transform>();
            foreach (GameObject root in Engine.Roots) todo.Push(root.transform);
            while (todo.Count > 0)
            {
                Transform t = todo.Pop();
                if (!t.gameObject.activeInHierarchy) continue;
                if (t.name == name && t.GetComponent<UIButton>() != null && !Covered(t)) return t.gameObject;
                foreach (Transform child in t) todo.Push(child);
            }
            return null;
        }

        /// <summary>An active later sibling button at the same place is on top and takes the click, as NGUI's depth gives it.</summary>
        static bool Covered(Transform button)
        {
            Transform parent = button.parent;
            // Only siblings after the button are checked, walking back from the last one. For
            // example, a shown prop "Empty" button at its prop button's position covers that
            // button.
            for (int i = parent.childCount - 1; i >= 0 && parent.GetChild(i) != button; i--)
            {
                Transform later = parent.GetChild(i);
                if (later.gameObject.activeSelf && later.GetComponent<UIButton>() != null && later.localPosition == button.localPosition)
                {
                    return true;
                }
            }
            return false;
        }

        static bool IsUi(Transform t)
        {
            return t.GetComponent<UIWidget>() != null || t.GetComponent<UIButton>() != null || t.GetComponent<UIPanel>() != null;
        }

        /// <summary>Every active UI object with its label text, buttons marked, indented by depth.</summary>
        static List<string> Show(Transform t, int depth)
        {
            List<string> lines = new List<string>();
            UIWidget widget = t.GetComponent<UIWidget>();
            UIPanel panel = t.GetComponent<UIPanel>();
            // An inactive object, or a widget or panel with alpha at or below 0, hides its whole
            // subtree.
            if (!t.gameObject.activeSelf || (widget != null && widget.alpha <= 0) || (panel != null && panel.alpha <= 0)) return lines;
            foreach (Transform child in t) lines.AddRange(Show(child, depth + 1));
            // A non-UI object is printed only when a UI descendant was printed, to show the path
            // to it.
            if (lines.Count == 0 && !IsUi(t)) return lines;
            UILabel label = t.GetComponent<UILabel>();
            UISprite sprite = t.GetComponent<UISprite>();
            // Shown only below full, with up to three decimals: 0.25 prints " fill 0.25".
            string fill = sprite != null && sprite.fillAmount < 1 ? " fill " + sprite.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) : "";
            lines.Insert(0, new string(' ', depth * 2) + t.name + (t.GetComponent<UIButton>() != null ? " [button]" : "") + fill + (label != null ? ": " + label.text : ""));
            return lines;
        }
    }
}
