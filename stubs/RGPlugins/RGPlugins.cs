// Stand-in for the RG plugins' core (namespace RGPlugins): PluginsManager (remote variables read from
// RemoteVariables.txt beside the built assembly, push registration), RGPluginsManager and UnityBGImageManager.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RGPlugins
{
    /// <summary>
    /// Variables reads the data file on first use only; each line with '=' past its first character
    /// yields a trimmed name and value ("Speed = 3" gives Speed, 3; a repeated name keeps the
    /// last), and a missing file logs an error, leaving the set empty. Unknown names give an empty
    /// string; the other calls only log.
    /// </summary>
    public static class PluginsManager
    {
        private static Dictionary<string, string> variables;

        /// <summary>
        /// The remote variables, read once from the data file ("Name=Value" lines).
        /// </summary>
        internal static Dictionary<string, string> Variables
        {
            get
            {
                if (variables == null)
                {
                    variables = new Dictionary<string, string>();
                    string path = Path.Combine(Path.GetDirectoryName(typeof(PluginsManager).Assembly.Location), "RGPlugins", "RemoteVariables.txt");
                    if (!File.Exists(path))
                    {
                        Debug.LogError("RGPlugins: remote variables file not found: " + path);
                        return variables;
                    }
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int split = line.IndexOf('=');
                        if (split > 0)
                        {
                            variables[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                        }
                    }
                }
                return variables;
            }
        }

        public static string GetVariableValue(string name)
        {
            string value;
            return Variables.TryGetValue(name, out value) ? value : string.Empty;
        }

        public static void RegisterRGPushNotification()
        {
            Debug.Log("RGPlugins: push notifications registered");
        }
    }

    public static class RGPluginsManager
    {
        public static void Initialize()
        {
            Debug.Log("RGPlugins: initialised");
        }

        public static void InitializeUtilClasses()
        {
            Debug.Log("RGPlugins: util classes initialised");
        }
    }

    /// <summary>
    /// The native background image shown behind Unity while the game starts; here it is kept as state.
    /// </summary>
    public static class UnityBGImageManager
    {
        private static string imageName;

        public static void InitializeImage(string name, Action onInitialized)
        {
            imageName = name;
            Debug.Log("UnityBGImageManager: image " + name + " initialised");
            if (onInitialized != null)
            {
                onInitialized();
            }
        }

        public static void ShowImage(string name)
        {
            imageName = name;
            Debug.Log("UnityBGImageManager: showing " + name);
        }

        public static void HideAndDestroyImage()
        {
            if (imageName != null)
            {
                Debug.Log("UnityBGImageManager: " + imageName + " hidden and destroyed");
                imageName = null;
            }
        }
    }
}
