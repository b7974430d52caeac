// Stand-in for the Corgi Engine's InputManager (MoreMountains.CorgiEngine): the component the game looks up on its
// UI camera; the player's input reaches the game through UnityEngine.Input here.
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class InputManager : MonoBehaviour
    {
    }
}
