// Stand-in for the RG plugins' utilities (RGPlugins.Utilities): RGPluginsLogs prints, AndroidPermissionUtil grants
// at once. Also the namespace Utilities, which RepositionItem imports and uses nothing from.
using System;
using UnityEngine;

namespace RGPlugins.Utilities
{
    public static class RGPluginsLogs
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }

    public static class AndroidPermissionUtil
    {
        public static Action<bool> onAllRequiredPermissionGrantedCallback;

        public static void AskOnlyOptionalPermissions(Action<bool> onResult)
        {
            Debug.Log("AndroidPermissionUtil: optional permissions granted");
            if (onResult != null)
            {
                onResult(true);
            }
            if (onAllRequiredPermissionGrantedCallback != null)
            {
                onAllRequiredPermissionGrantedCallback(true);
            }
        }
    }
}

namespace Utilities
{
}
