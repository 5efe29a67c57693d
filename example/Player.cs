// The player's actions, as the start reads them: click NAME, key KEYCODE, drag DX DY,
// drive X Y Z [SPEED], wait SECONDS, show [NAME], slide NAME VALUE. Each is followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public class Player
    {
        /// <summary>
        /// The line is split once at the first space into a verb and the rest. For example, "drive
        /// 0 0 150 30" gives the verb "drive" and the numbers [0, 0, 150, 30]. An empty line gives
        /// the verb "" with no numbers and only runs the closing frame.
        /// </summary>
        public void Do(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            // click, key, show and slide take names, so they skip number parsing. Numbers are read
            // with the invariant culture, so "0.5" parses the same everywhere.
            float[] numbers = words[0] == "click" || words[0] == "key" || words[0] == "show" || words[0] == "slide" ? null
                : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "key": Input.PressKey(Enum.Parse<KeyCode>(rest)); break;
                case "drag": Input.Drag(numbers[0], numbers[1]); break;
                // Without a fourth number the speed is 20.
                case "drive": Drive(new Vector3(numbers[0], numbers[1], numbers[2]), numbers.Length > 3 ? numbers[3] : 20); break;
                case "wait": Wait(numbers[0]); break;
                case "show": Show(rest); break;
                // The split is at the last space, so a slider name may contain spaces. For
                // example, "slide Slider 0.5" gives the name "Slider" and the value 0.5.
                case "slide": Slide(rest.Substring(0, rest.LastIndexOf(' ')), float.Parse(rest.Substring(rest.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture)); break;
                case "": break;
                default: Console.WriteLine("unknown action: " + line); break;
            }
            Host.Frame();
        }

        /// <summary>
        /// Roots are searched in order and the first match wins.
        /// </summary>
        static GameObject FindActive(Func<GameObject, bool> match)
        {
            foreach (GameObject root in Host.Roots)
            {
                GameObject found = FindActive(root.transform, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject FindActive(Transform t, Func<GameObject, bool> match)
        {
            // An inactive object is skipped together with its whole subtree.
            if (!t.gameObject.activeSelf)
                return null;
            if (match(t.gameObject))
                return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject found = FindActive(t.GetChild(i), match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Taps the active button of that name, the finger down for the frame that follows; says so
        /// when there is none, or it can't be tapped.
        /// </summary>
        void Click(string name)
        {
            // The name must match exactly, and the first active button in tree order is the one
            // tapped.
            GameObject go = FindActive(g => g.name == name && g.GetComponent<Button>() != null);
            if (go == null)
                Console.WriteLine("no button " + name);
            else if (!go.GetComponent<Button>().Tap())
                Console.WriteLine("button " + name + " is off");
            // Drag(0, 0) runs whether or not a button was tapped.
            Input.Drag(0, 0);
        }

        /// <summary>Sets the value of the active slider of that name.</summary>
        void Slide(string name, float value)
        {
            GameObject go = FindActive(g => g.name == name && g.GetComponent<Slider>() != null);
            if (go == null)
                Console.WriteLine("no slider " + name);
            else
                go.GetComponent<Slider>().value = value;
        }

        /// <summary>Drives the car straight to the point, facing the way it goes, one fixed step a frame.</summary>
        void Drive(Vector3 target, float speed)
        {
            // Only the first object tagged "Car" is driven.
            GameObject car = GameObject.FindWithTag("Car");
            if (car == null)
            {
                Console.WriteLine("no car");
                return;
            }
            Rigidbody rb = car.GetComponent<Rigidbody>();
            // The loop stops within 0.001 of the target, or as soon as timeScale is 0, so pausing
            // ends the drive.
            for (Vector3 d = target - car.transform.position; d.magnitude > 1e-3f && Time.timeScale > 0; d = target - car.transform.position)
            {
                car.transform.rotation = Quaternion.LookRotation(d);
                // The speed is capped at the remaining distance divided by the fixed step, so the
                // last step lands on the target. For example, with 0.2 left and a step of 0.02,
                // the velocity is 10, not 20.
                rb.velocity = d.normalized * Math.Min(speed, d.magnitude / Time.fixedDeltaTime);
                Host.Frame();
            }
            // The car is left at rest.
            rb.velocity = Vector3.zero;
        }

        void Wait(float seconds)
        {
            // Starting at 1 runs round(seconds / step) − 1 frames, and Do adds one more. For
            // example, "wait 1" at a step of 0.02 gives 49 + 1 = 50 frames.
            for (int i = 1; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
                Host.Frame();
        }

        /// <summary>Prints the active objects (or the one named, with its active children), one a line.</summary>
        void Show(string name)
        {
            if (name.Length > 0)
            {
                GameObject go = FindActive(g => g.name == name);
                if (go == null)
                    Console.WriteLine("no object " + name);
                else
                    Print(go.transform, 0);
                return;
            }
            foreach (GameObject root in Host.Roots)
                Print(root.transform, 0);
        }

        static void Print(Transform t, int depth)
        {
            GameObject go = t.gameObject;
            if (!go.activeSelf)
                return;
            // Children are indented two spaces per level, and the position printed is the world
            // position.
            string line = new string(' ', depth * 2) + go.name + " " + t.position;
            if (go.GetComponent<Text>() != null)
                line += " \"" + go.GetComponent<Text>().text + "\"";
            // "[off]" marks buttons that are not interactable.
            if (go.GetComponent<Button>() != null && !go.GetComponent<Button>().interactable)
                line += " [off]";
            // The fill amount is printed, with two decimals, only when it is below 1.
            if (go.GetComponent<Image>() != null && go.GetComponent<Image>().fillAmount < 1)
                line += " fill " + go.GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            Console.WriteLine(line);
            for (int i = 0; i < t.childCount; i++)
                Print(t.GetChild(i), depth + 1);
        }
    }
}
