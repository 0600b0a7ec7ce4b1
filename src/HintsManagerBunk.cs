using UnityEngine;

public class HintsManagerBunk: MonoBehaviour
{
    [SerializeField] private GameObject[] hints;
    [SerializeField] private GameObject hintArrow;
    [SerializeField] private GameObject hintTextShowMenu;

    private void Awake()
    {
        // This class never writes the key, so these hints show on every Awake until something
        // stores 1.
        if(PlayerPrefs.GetInt("hintTextShowMenu") != 1)
        {
            hintArrow.SetActive(true);
            hintTextShowMenu.SetActive(true);
        }
    }
}
