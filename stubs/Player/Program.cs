// The start: a console program doing the engine's part and no more. It composes the first scene
// (the spawner with its manager prefab), steps the frame loop, reads the device's input typed on
// standard input (one command a line; "help" lists them) and prints the log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        private const float FRAME = 1f / 30f;

        private static readonly Dictionary<string, Action<string[]>> s_Commands = new Dictionary<string, Action<string[]>>
        {
            { "wait", a => Run(a.Length > 0 ? Number(a, 0) : 1f) },
            { "tree", a => PrintTree() },
            { "click", a => Click(string.Join(" ", a)) },
            { "landscape", a => Input.deviceOrientation = DeviceOrientation.LandscapeLeft },
            { "portrait", a => Input.deviceOrientation = DeviceOrientation.Portrait },
            { "trigger", a => Cardboard.SDK.PressTrigger() },
            { "look", a => Cardboard.SDK.SetHeadRotation(Number(a, 0), Number(a, 1)) },
            { "quit", a => Application.Quit() },
            { "help", a => Console.WriteLine("Commands: " + string.Join(", ", s_Commands.Keys)) },
        };

        public static int Main()
        {
            Scenes.Register();
            Application.LoadLevel(0);
            Run(1f);
            string lLine;
            while (!Application.isQuitting && (lLine = Console.ReadLine()) != null)
            {
                string[] lWords = lLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (lWords.Length == 0)
                {
                    continue;
                }
                Console.WriteLine("> " + lLine.Trim());
                if (s_Commands.TryGetValue(lWords[0].ToLowerInvariant(), out Action<string[]> lCommand))
                {
                    try
                    {
                        lCommand(lWords.Skip(1).ToArray());
                    }
                    catch (FormatException)
                    {
                        Console.WriteLine("'" + lWords[0] + "' takes numbers, e.g. 'wait 2' or 'look 30 -10'.");
                    }
                    Run(FRAME);
                }
                else
                {
                    Console.WriteLine("Unknown command '" + lWords[0] + "'. Commands: " + string.Join(", ", s_Commands.Keys));
                }
            }
            Console.WriteLine("Quit.");
            return 0;
        }

        private static float Number(string[] aWords, int aIndex)
        {
            return aWords.Length > aIndex ? float.Parse(aWords[aIndex], System.Globalization.CultureInfo.InvariantCulture) : 0f;
        }

        /// <summary>A touch on the named button: the event system delivers it as a pointer click.</summary>
        private static void Click(string aName)
        {
            UnityEngine.UI.Button lButton = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().FirstOrDefault(b => b.name == aName);
            if (lButton == null)
            {
                Console.WriteLine("No button '" + aName + "'.");
                return;
            }
            UnityEngine.EventSystems.ExecuteEvents.Execute(lButton.gameObject,
                new UnityEngine.EventSystems.PointerEventData(null), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        }

        /// <summary>Runs frames for aSeconds; prints the scene each time a level has loaded.</summary>
        private static void Run(float aSeconds)
        {
            for (float lTime = 0f; lTime < aSeconds - 1e-4f; lTime += FRAME)
            {
                Engine.Step(FRAME);
                if (Application.loadedLevelName != s_LevelName)
                {
                    s_LevelName = Application.loadedLevelName;
                    Console.WriteLine("Level '" + s_LevelName + "' loaded.");
                    PrintTree();
                }
            }
        }

        private static string s_LevelName = "";

        /// <summary>Prints the scene's objects as the hierarchy window shows them.</summary>
        private static void PrintTree()
        {
            Console.WriteLine("Scene '" + Application.loadedLevelName + "':");
            foreach (GameObject lRoot in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
            {
                PrintTree(lRoot.transform, "  ");
            }
        }

        private static void PrintTree(Transform aTransform, string aIndent)
        {
            string lComponents = string.Join(", ", aTransform.GetComponents<MonoBehaviour>().Select(c => c.GetType().Name));
            Console.WriteLine(aIndent + aTransform.name + (lComponents.Length > 0 ? " [" + lComponents + "]" : ""));
            foreach (Transform lChild in aTransform)
            {
                PrintTree(lChild, aIndent + "  ");
            }
        }
    }
}
