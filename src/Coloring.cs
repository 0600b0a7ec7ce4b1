/*
 * Tracks the last object hit by a left-click raycast from Camera.main and highlights it green.
 * Clicking the same object again toggles its materials between green and white, while clicking a
 * new one paints it green and turns the previous one white.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Coloring : MonoBehaviour {
    /// <summary>
    /// Static so other components, such as ColorInfo, can read the current selection.
    /// </summary>
    public static GameObject currentClicked = null, previousClicked = null;

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
                previousClicked = currentClicked;
                currentClicked = hit.collider.gameObject;

                if (currentClicked == previousClicked) {
                    foreach (Material mat in currentClicked.GetComponent<Renderer>().materials) {
                        // Colors are compared exactly, so a material that is neither pure green
                        // nor pure white keeps its color on a repeat click.
                        if (mat.color == Color.green)
                            mat.color = Color.white;
                        else if (mat.color == Color.white)
                            mat.color = Color.green;
                    }
                    return;
                }

                foreach (Material mat in currentClicked.GetComponent<Renderer>().materials) {
                    mat.color = Color.green;
                }
                if(previousClicked != null)
                    foreach (Material mat in previousClicked.GetComponent<Renderer>().materials) {
                        mat.color = Color.white;
                    }
            }
        }
    }
}
