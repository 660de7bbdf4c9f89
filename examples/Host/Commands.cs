using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EVL.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's side of the host, one command a line:
    /// tap View[:n] Method [args] - calls a public method of the n-th (default first) active view or
    ///     component of that type, as its wired button would; On<Name>Click is refused while the
    ///     view's <Name> is hidden;
    /// type View[:n] Field text  - sets the text of that InputField and tells the view, as typing does;
    /// key KeyCode               - the key is down for one frame (Escape is the back key);
    /// wait seconds              - runs frames for that game time;
    /// screen                    - prints each active view with the texts it shows.
    /// </summary>
    public static class Commands
    {
        private const float FRAME = 1 / 30f;

        public static void Run(string line, TextWriter output)
        {
            var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            try
            {
                switch (words[0])
                {
                    case "tap":
                        words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Tap(Find(words[1]), words[2], words.Skip(3).ToArray());
                        EngineLoop.Frame(FRAME);
                        break;
                    case "type":
                        TypeText(Find(words[1]), words[2], words.Length > 3 ? words[3] : string.Empty);
                        EngineLoop.Frame(FRAME);
                        break;
                    case "key":
                        EngineLoop.PressKey(Enum.Parse<KeyCode>(words[1]));
                        EngineLoop.Frame(FRAME);
                        break;
                    case "wait":
                        EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "screen":
                        Screen(output);
                        break;
                    default:
                        output.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }

        private static MonoBehaviour Find(string name)
        {
            var parts = name.Split(':');
            var index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            var found = Scene.Canvas.GetComponentsInChildren<MonoBehaviour>().Where(x => x.GetType().Name == parts[0]).Skip(index).FirstOrDefault();
            if (found == null)
            {
                throw new InvalidOperationException("no active " + name);
            }
            return found;
        }

        private static void Tap(MonoBehaviour target, string methodName, string[] args)
        {
            var method = target.GetType().GetMethods().FirstOrDefault(x => x.Name == methodName
                && x.GetParameters().Length >= args.Length && x.GetParameters().Count(p => !p.IsOptional) <= args.Length);
            if (method == null)
            {
                throw new InvalidOperationException(target.GetType().Name + " has no " + methodName + " taking " + args.Length + " argument(s)");
            }
            if (methodName.StartsWith("On") && methodName.EndsWith("Click") && methodName.Length > 7)
            {
                var name = methodName.Substring(2, methodName.Length - 7);
                var button = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(target);
                var buttonObject = button is Component component ? component.gameObject : button as GameObject;
                if (buttonObject != null && !buttonObject.activeInHierarchy)
                {
                    throw new InvalidOperationException(name + " is hidden");
                }
            }
            var values = method.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue
                : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
                : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            method.Invoke(target, values);
        }

        /// <summary>
        /// The field's own handler is what the scene wires to the field: PlayerNameText calls
        /// OnPlayerNameChanged.
        /// </summary>
        private static void TypeText(MonoBehaviour target, string fieldName, string text)
        {
            ((InputField)target.GetType().GetField(fieldName).GetValue(target)).text = text;
            var handler = target.GetType().GetMethod("On" + (fieldName.EndsWith("Text") ? fieldName.Substring(0, fieldName.Length - 4) : fieldName) + "Changed", System.Type.EmptyTypes);
            handler?.Invoke(target, null);
        }

        private static void Screen(TextWriter output)
        {
            var counts = new Dictionary<System.Type, int>();
            foreach (var view in Scene.Canvas.GetComponentsInChildren<BaseView>())
            {
                counts.TryGetValue(view.GetType(), out var count);
                counts[view.GetType()] = count + 1;
                output.WriteLine(count == 0 ? view.GetType().Name : view.GetType().Name + ":" + count);
                foreach (var component in view.GetComponentsInChildren<Behaviour>().Where(x => x is Text || x is InputField))
                {
                    var text = component is Text label ? label.text : ((InputField)component).text;
                    if (!string.IsNullOrEmpty(text) && component.GetComponentInParent<BaseView>() == view)
                    {
                        output.WriteLine("  " + component.name + ": " + text.Replace("\n", " / "));
                    }
                }
            }
        }
    }
}
