/*
 * Passes each render of a water tile to the water's PlanarReflection and WaterBase, so they can
 * react per tile and per camera; ExecuteInEditMode makes this run in the editor as well.
 */
using UnityEngine;

namespace UnityStandardAssets.Water {
    [ExecuteInEditMode]
    public class WaterTile : MonoBehaviour {
        public PlanarReflection reflection;
        public WaterBase waterBase;

        public void Start() {
            AcquireComponents();
        }

        void AcquireComponents() {
            // References set in the Inspector are kept; otherwise both are looked up on the
            // parent, or on this object when it has no parent.
            if (!reflection) {
                if (transform.parent) {
                    reflection = transform.parent.GetComponent<PlanarReflection>();
                } else {
                    reflection = transform.GetComponent<PlanarReflection>();
                }
            }

            if (!waterBase) {
                if (transform.parent) {
                    waterBase = transform.parent.GetComponent<WaterBase>();
                } else {
                    waterBase = transform.GetComponent<WaterBase>();
                }
            }
        }

        public void OnWillRenderObject() {
            if (reflection) {
                reflection.WaterTileBeingRendered(transform, Camera.current);
            }
            if (waterBase) {
                waterBase.WaterTileBeingRendered(transform, Camera.current);
            }
        }
    }
}
