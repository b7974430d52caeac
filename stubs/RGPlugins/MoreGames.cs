// Stand-in for the RG more-games plugin (RGMoreGames): initialised by Initialize, has no preview image, and
// showing the more-games screen prints it (it closes at once, raising OnMoreGameClose).
using System;
using UnityEngine;

namespace RGMoreGames
{
    /// <summary>
    /// A lazily created manager: Initialize sets its flag and logs, both Show methods log and then
    /// raise OnMoreGameClose at once, and the preview image is always null.
    /// </summary>
    public enum MOREGAMES_ORIENTATION
    {
        LANDSCAPE
    }

    public class RGMoreGameManger
    {
        private static RGMoreGameManger instance;

        public static event Action OnMoreGameClose;

        public static RGMoreGameManger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RGMoreGameManger();
                }
                return instance;
            }
        }

        public bool bIsMoreGameInitilized { get; private set; }

        public static void Initialize(MOREGAMES_ORIENTATION orientation)
        {
            Instance.bIsMoreGameInitilized = true;
            Debug.Log("RGMoreGames: initialised (" + orientation + ")");
        }

        public void ShowMoreGamesOnLaunch()
        {
            Show("on launch");
        }

        public void ShowMoreGames()
        {
            Show("on request");
        }

        public Texture2D GetMoreGamePreviewImage()
        {
            return null;
        }

        private void Show(string when)
        {
            Debug.Log("RGMoreGames: more games shown " + when);
            if (OnMoreGameClose != null)
            {
                OnMoreGameClose();
            }
        }
    }
}
