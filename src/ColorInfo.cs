/*
 * Applies this component's material to the object selected through Coloring, filling every
 * material slot of its MeshRenderer; nothing happens when nothing is selected or it has no
 * MeshRenderer.
 */
using UnityEngine;
public class ColorInfo : MonoBehaviour {
    [SerializeField]
    private Material material;

    public void ChangeMaterial() {
        if (Coloring.currentClicked != null) {
            MeshRenderer renderer = Coloring.currentClicked.GetComponent<MeshRenderer>();
            if (!renderer)
                return;
            Material[] newMats = new Material[renderer.materials.Length];
            for(int i = 0; i < renderer.materials.Length; ++i) {
                newMats[i] = material;
            }
            renderer.materials = newMats;
        }
    }
}
