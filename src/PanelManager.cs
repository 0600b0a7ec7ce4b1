/*
 * Switches the app's UI panels on and off. Opening the beds, settings or first color panel plays
 * the bottom panel's hide animation and disables hiddenPanel, while ShowPanel brings hiddenPanel
 * back, resets and shows it, and closes the four other panels.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour {
    [SerializeField]
    private GameObject hiddenPanel, downPanel, bedsPanel, colorPanel, color2Panel, settingsPanel, goToMenuPanel, changeColorsHint;

    public void ShowHideGoToMenuPanel() {
        goToMenuPanel.SetActive(!goToMenuPanel.activeInHierarchy);
    }
    public void ShowBedsPanel() {
        bedsPanel.SetActive(true);
        HidePanel();
    }
    public void ShowSettingsPanel() {
        settingsPanel.SetActive(true);
        HidePanel();
    }

    private void HidePanel() {
        downPanel.GetComponent<Animator>().SetTrigger("hide");
        hiddenPanel.SetActive(false);
    }

    public void ShowColorPanel() {
        // The hint appears only the first time, because the PlayerPrefs flag persists between
        // sessions and later calls skip it.
        if(PlayerPrefs.GetInt("changeColorsHint") != 1) {
            PlayerPrefs.SetInt("changeColorsHint", 1);
            changeColorsHint.SetActive(true);
        }
        colorPanel.SetActive(true);
        color2Panel.SetActive(false);
        HidePanel();
    }
    public void ShowColorPanelButton() {
        colorPanel.SetActive(true);
        color2Panel.SetActive(false);
    }
    public void ShowColor2Panel() {
        // Disables hiddenPanel directly, without the hide animation that HidePanel plays.
        changeColorsHint.SetActive(false);
        color2Panel.SetActive(true);
        colorPanel.SetActive(false);
        hiddenPanel.SetActive(false);
    }
    public void ShowPanel() {
        hiddenPanel.SetActive(true);
        hiddenPanel.GetComponent<ShowingPanel>().ResetParams();
        hiddenPanel.GetComponent<ShowingPanel>().Show();

        bedsPanel.SetActive(false);
        colorPanel.SetActive(false);
        color2Panel.SetActive(false);
        settingsPanel.SetActive(false);
    }
}
