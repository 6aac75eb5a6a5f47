// The host's commands: the player's input as typed lines (wait, click, drag, key, send, look).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        /// <summary>
        /// Runs one command line; returns what it prints.
        /// </summary>
        public static string Do(string line)
        {
            // Splitting on spaces with empty entries removed lets runs of spaces count as one, so
            // a blank line prints nothing and no argument can itself hold a space.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }
            // Arguments are read by index without a length check, so a command that lacks a word
            // throws IndexOutOfRangeException instead of printing a message.
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "wait 0.5" parse the same whatever the machine's
                    // locale.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "click":
                    return Click(Find(words[1]));
                case "drag":
                    return Drag(Find(words[1]), Find(words[2]));
                case "key":
                    // The key name is matched against KeyCode ignoring case, so "space" and
                    // "Space" both work; a name that is not a KeyCode throws.
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Engine.Frame();
                    return "";
                case "send":
                    // The optional fourth word is the argument; when it is absent, null sends Send
                    // down its no-argument path.
                    return Send(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                case "look":
                    return Look();
                default:
                    return "unknown command: " + words[0] + "\n";
            }
        }

        /// <summary>
        /// Yields the nodes depth-first, each node before its children and the children in sibling
        /// order; this order decides which match Find returns first.
        /// </summary>
        static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            for (int i = 0; i < t.childCount; i++)
            {
                foreach (Transform c in Walk(t.GetChild(i)))
                {
                    yield return c;
                }
            }
        }

        static IEnumerable<Transform> Active()
        {
            // Inactive objects are walked too and then filtered out, so a node under an inactive
            // parent is never yielded even if it is itself active.
            return Engine.Roots().SelectMany(root => Walk(root.transform)).Where(t => t.gameObject.activeInHierarchy);
        }

        static string PathOf(Transform t)
        {
            // Builds the path from the root down, e.g. Slot1 under SlotPanel under Canvas under
            // Scene gives "Scene/Canvas/SlotPanel/Slot1".
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>
        /// The first active object whose path is NAME or ends with /NAME.
        /// </summary>
        public static GameObject Find(string name)
        {
            // The match has to be the whole path or a suffix that starts at a slash, so "Slot1"
            // finds ".../SlotPanel/Slot1" but not "MySlot1"; when names repeat, the first one in
            // walk order wins.
            Transform found = Active().FirstOrDefault(t => PathOf(t) == name || PathOf(t).EndsWith("/" + name));
            if (found == null)
            {
                throw new ArgumentException("no active object " + name);
            }
            return found.gameObject;
        }

        /// <summary>
        /// Only components on the object itself are called, not those on its children.
        /// </summary>
        static void Each<T>(GameObject go, Action<T> act)
        {
            foreach (T handler in go.GetComponents<T>())
            {
                act(handler);
            }
        }

        /// <summary>
        /// A Button is pressed through onClick, a Toggle is flipped, and anything else gets a
        /// pointer-down and then a pointer-up.
        /// </summary>
        static string Click(GameObject go)
        {
            if (Blocked(go.transform))
            {
                // A blocked target gives a printed message rather than an exception, so a script
                // can go on after it.
                return "no active object " + go.name + ": its canvas is hidden\n";
            }
            PointerEventData data = new PointerEventData();
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            if (button != null)
            {
                // A Button that is not interactable is skipped silently, but the mouse-up and
                // frame below still run.
                if (button.interactable)
                {
                    button.onClick.Invoke();
                }
            }
            else if (toggle != null)
            {
                // The Toggle flips without a check on interactable, and setting isOn fires its
                // onValueChanged listeners.
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                Each<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                Each<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            }
            Engine.MouseUp();
            Engine.Frame();
            return "";
        }

        static string Drag(GameObject from, GameObject to)
        {
            // One PointerEventData is shared by every handler in the drag, and its position is
            // never set; only Engine.mousePosition moves.
            PointerEventData data = new PointerEventData();
            Engine.mousePosition = from.transform.position;
            Each<IPointerDownHandler>(from, h => h.OnPointerDown(data));
            Each<IBeginDragHandler>(from, h => h.OnBeginDrag(data));
            Engine.Frame();
            Engine.mousePosition = to.transform.position;
            // OnDrag goes to the source, not the target, and comes after one frame at the start
            // position.
            Each<IDragHandler>(from, h => h.OnDrag(data));
            Engine.Frame();
            Each<IPointerUpHandler>(from, h => h.OnPointerUp(data));
            // The target gets the drop after the source's pointer-up and before the source's
            // end-drag.
            Each<IDropHandler>(to, h => h.OnDrop(data));
            Each<IEndDragHandler>(from, h => h.OnEndDrag(data));
            Engine.MouseUp();
            Engine.Frame();
            return "";
        }

        static string Send(GameObject go, string method, string arg)
        {
            if (arg == null)
            {
                go.SendMessage(method);
                return "";
            }
            // Uses the first component that declares the method, public or not; if none does,
            // First throws InvalidOperationException.
            MethodInfo info = go.GetComponents<MonoBehaviour>()
                .Select(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .First(m => m != null);
            // Only the first parameter's type decides how the text argument is turned into a
            // value.
            Type type = info.GetParameters()[0].ParameterType;
            object value;
            if (typeof(Component).IsAssignableFrom(type))
            {
                // For a component parameter, the argument names an object and that object's
                // component of the parameter type is passed; this is null when the object has no
                // such component.
                value = Find(arg).GetComponent(type);
            }
            else if (type == typeof(GameObject))
            {
                value = Find(arg);
            }
            else
            {
                // Any other type is converted from the text, e.g. "3" becomes int 3 and "1.5"
                // becomes float 1.5.
                value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            }
            go.SendMessage(method, value);
            return "";
        }

        static bool Hidden(Transform t, Func<CanvasGroup, bool> hides)
        {
            // The walk starts at t itself, so a CanvasGroup on the object counts as well as one on
            // any ancestor.
            for (; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && hides(group))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Look uses only alpha, so an interactable-off or raycast-blocking group still shows up on
        /// screen but blocks clicks.
        /// </summary>
        static bool Hidden(Transform t) => Hidden(t, group => group.alpha == 0);

        // As in Unity, nothing under a CanvasGroup that is hidden, blocks no raycasts or is not interactable takes a click.
        static bool Blocked(Transform t) => Hidden(t, group => group.alpha == 0 || !group.blocksRaycasts || !group.interactable);

        /// <summary>
        /// The screen: each shown Text as path: text, each Button as [path], each Slider as path = value.
        /// </summary>
        public static string Look()
        {
            StringBuilder screen = new StringBuilder();
            // Every active, visible node is checked for all three kinds, so one node can give
            // several lines.
            foreach (Transform t in Active().Where(t => !Hidden(t)))
            {
                Text text = t.GetComponent<Text>();
                // A disabled Text is left out even when its object is active.
                if (text != null && text.enabled)
                {
                    screen.Append(PathOf(t)).Append(": ").Append(text.text).Append('\n');
                }
                // Buttons are listed whether or not they are interactable.
                if (t.GetComponent<Button>() != null)
                {
                    screen.Append('[').Append(PathOf(t)).Append("]\n");
                }
                Slider slider = t.GetComponent<Slider>();
                if (slider != null)
                {
                    // "0.###" drops trailing zeros: 0.5 prints "0.5", 1 prints "1", 0.12345 prints
                    // "0.123".
                    screen.Append(PathOf(t)).Append(" = ").Append(slider.value.ToString("0.###", CultureInfo.InvariantCulture)).Append('\n');
                }
            }
            return screen.ToString();
        }
    }
}
