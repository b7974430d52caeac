// Stand-in for the RG GameBalancing plugin (RGPlugins.GameBalancing): Initialize loads the remote variables
// from the stand-in's data file and calls back.
using System;
using UnityEngine;

namespace RGPlugins.GameBalancing
{
    public static class GameBalancingPlugin
    {
        public static void Initialize(string language, bool isTestMode, Action onInitialized, bool isLogEnabled)
        {
            Debug.Log("GameBalancingPlugin: " + PluginsManager.Variables.Count + " remote variables loaded (" + language + ")");
            if (onInitialized != null)
            {
                onInitialized();
            }
        }
    }
}
