/*
 * Keeps a renderer's materials set to the assigned list, in the editor as well as in play, by
 * reassigning them on every GUI event.
 */
using UnityEngine;


namespace Common.Behaviours {
    [RequireComponent(typeof(Renderer))]
    [ExecuteInEditMode]
    public class ApplyMaterialsToRenderer : MonoBehaviour {
        public Material[] materials;
        Renderer render;

        void OnEnable() {
            render = GetComponent<Renderer>();
        }

        void OnGUI() {
            render.materials = materials;
        }
    }
}
