// Stand-in for the Corgi Engine's CameraController (MoreMountains.CorgiEngine): the zoom the game asks for, kept as
// state (no camera is moved here).
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class CameraController : MonoBehaviour
    {
        public float ZoomSpeed;
        public float MinimumZoom;
    }
}
