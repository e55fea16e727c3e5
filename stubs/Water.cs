// Stand-ins for the water's renderer parts: each keeps the tile and the camera it was last handed.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class PlanarReflection : MonoBehaviour
    {
        public Transform tile;
        public Camera camera;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            tile = tr;
            camera = currentCam;
        }
    }

    public class WaterBase : MonoBehaviour
    {
        public Transform tile;
        public Camera camera;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            tile = tr;
            camera = currentCam;
        }
    }
}
