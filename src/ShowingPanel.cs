using UnityEngine;

/// <summary>
/// Shows the main panel through its Animator's "show" trigger.
/// </summary>
public class ShowingPanel : MonoBehaviour {
    /// <summary>
    /// Puts the Animator back to its first state.
    /// </summary>
    public void ResetParams() {
        GetComponent<Animator>().Rebind();
    }
    public void Show() {
        GetComponent<Animator>().SetTrigger("show");
    }
}
