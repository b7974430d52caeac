// Stand-in for the Corgi Engine's CorgiController (MoreMountains.CorgiEngine): the character controller's collision
// state, kept as set (no physics runs here).
using System;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    [Serializable]
    public class CorgiControllerState
    {
        public bool IsCollidingBelow;
    }

    public class CorgiController : MonoBehaviour
    {
        public CorgiControllerState State = new CorgiControllerState();
    }
}
