/*
 * Shows the menu hint automatically only on the first run by saving a PlayerPrefs flag in Awake.
 * It can also be toggled on demand.
 */
using UnityEngine;

public class HintsManager: MonoBehaviour
{
    [SerializeField] private GameObject menuHint;

    public void ShowHideMenuHint()
    {
        menuHint.SetActive(!menuHint.activeInHierarchy);
    }

    private void Awake()
    {
        if(PlayerPrefs.GetInt("MenuHint") != 1)
        {
            PlayerPrefs.SetInt("MenuHint", 1);
            menuHint.SetActive(true);
        }
    }
}
