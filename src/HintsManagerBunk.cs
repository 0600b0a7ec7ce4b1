using UnityEngine;

public class HintsManagerBunk: MonoBehaviour
{
    [SerializeField] private GameObject[] hints;
    [SerializeField] private GameObject hintArrow;
    [SerializeField] private GameObject hintTextShowMenu;

    private void Awake()
    {
        // The flag is saved before showing, so these hints appear only on the first run.
        if(PlayerPrefs.GetInt("hintTextShowMenu") != 1)
        {
            PlayerPrefs.SetInt("hintTextShowMenu", 1);
            hintArrow.SetActive(true);
            hintTextShowMenu.SetActive(true);
        }
    }
}
