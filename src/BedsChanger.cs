/*
 * Shows one bed from the serialized beds array at a time and publishes it through the static
 * bedType field. It also toggles optional parts: two mutually exclusive bort objects, two mutually
 * exclusive box sets, and the postil objects. Every public method takes no arguments and works
 * only on the serialized references. Start sets bedType to the first bed. The box toggles keep
 * isBoxesInScene up to date, and PlayBoxesAnimation uses it together with a per-set open flag to
 * alternate the Animator "show" and "hide" triggers.
 */
using UnityEngine;

public class BedsChanger: MonoBehaviour
{
    /// <summary>
    /// Static, so other scripts can read the chosen bed without a reference to this component. It
    /// is null until Start runs and is replaced by each ...Set method.
    /// </summary>
    public static GameObject bedType = null;

    /// <summary>
    /// Each ...Set method uses a fixed index from 0 to 25, so the array needs at least 26 entries
    /// in the matching order.
    /// </summary>
    [SerializeField] GameObject[] beds;
    [SerializeField] private GameObject doubleBoxes;
    [SerializeField] private GameObject oneBox;
    [SerializeField] private GameObject[] postil;
    [SerializeField] private GameObject stacionarnBort;
    [SerializeField] private GameObject removableBort;

    /// <summary>
    /// True when the last box toggle left its box set shown. PlayBoxesAnimation does nothing while
    /// this is false.
    /// </summary>
    private bool isBoxesInScene = false;
    /// <summary>
    /// Open state of each box set, flipped only by PlayBoxesAnimation. The show/hide toggles leave
    /// these flags unchanged, so a set that is shown again continues from its last open or closed
    /// state.
    /// </summary>
    private bool isBoxesOpenedDouble = false;
    private bool isBoxesOpenedOne = false;

    void Start()
    {
        bedType = beds[0];
    }

    public void ShowHideStacionarnBort()
    {
        // Flips the object and then reads the resulting state. Turning this bort on turns the
        // removable one off, while turning it off leaves the other as it was, so at most one of
        // the two is shown.
        stacionarnBort.SetActive(!stacionarnBort.activeInHierarchy);

        if (stacionarnBort.activeInHierarchy)
            removableBort.SetActive(false);
    }

    public void ShowHideRemovableBort()
    {
        removableBort.SetActive(!removableBort.activeInHierarchy);
        if (removableBort.activeInHierarchy)
            stacionarnBort.SetActive(false);
    }

    /// <summary>
    /// Uses the same exclusive toggle for the box sets and also records whether the toggled set
    /// ended up shown. Example: with the double set shown, calling ShowHideOneBox shows the single
    /// box, hides the double set and leaves isBoxesInScene true.
    /// </summary>
    public void ShowHideDoubleBoxes()
    {
        doubleBoxes.SetActive(!doubleBoxes.activeInHierarchy);

        if (doubleBoxes.activeInHierarchy)
        {
            oneBox.SetActive(false);
            isBoxesInScene = true;
        }
        else
            isBoxesInScene = false;
    }

    public void ShowHideOneBox()
    {
        oneBox.SetActive(!oneBox.activeInHierarchy);

        if (oneBox.activeInHierarchy)
        {
            doubleBoxes.SetActive(false);
            isBoxesInScene = true;
        }
        else
            isBoxesInScene = false;
    }

    public void ShowHidePostil()
    {
        // Each postil object is flipped on its own, so objects that start in different states stay
        // opposite to each other.
        foreach(var val in postil)
        {
            val.SetActive(!val.activeInHierarchy);
        }
    }

    public void PlayBoxesAnimation()
    {
        print("isBoxesInScene = " + isBoxesInScene);
        print("doubleBoxes.activeInHierarchy = " + doubleBoxes.activeInHierarchy);
        print("isBoxesOpenedDouble = " + isBoxesOpenedDouble);
        print("oneBox.activeInHierarchy = " + oneBox.activeInHierarchy);
        print("isBoxesOpenedOne = " + isBoxesOpenedOne);
        // The double set is checked first. The shown set's Animator gets "show" while its flag is
        // false and "hide" while it is true, and the flag flips after each trigger.
        if(isBoxesInScene)
        {
            if (doubleBoxes.activeInHierarchy)
            {
                if (isBoxesOpenedDouble)
                {
                    doubleBoxes.GetComponent<Animator>().SetTrigger("hide");
                    isBoxesOpenedDouble = false;
                }
                else
                {
                    doubleBoxes.GetComponent<Animator>().SetTrigger("show");
                    isBoxesOpenedDouble = true;
                }
            }
            else if (oneBox.activeInHierarchy)
            {
                if (isBoxesOpenedOne)
                {
                    oneBox.GetComponent<Animator>().SetTrigger("hide");
                    isBoxesOpenedOne = false;
                }
                else
                {
                    oneBox.GetComponent<Animator>().SetTrigger("show");
                    isBoxesOpenedOne = true;
                }
            }
        }
    }

    /// <summary>
    /// Hides every bed before one is shown, so exactly one bed from the array is active after a
    /// ...Set call.
    /// </summary>
    private void DisactivateAll()
    {
        foreach(var val in beds)
        {
            val.SetActive(false);
        }
    }

    /// <summary>
    /// Each ...Set method below repeats this pattern with its own fixed index. This one uses 0, and
    /// the rest count up to 25 in the order they appear.
    /// </summary>
    public void AnrySet()
    {
        DisactivateAll();
        beds[0].SetActive(true);
        bedType = beds[0];
    }

    public void ArinaSet()
    {
        DisactivateAll();
        beds[1].SetActive(true);
        bedType = beds[1];
    }

    public void BellaSet()
    {
        DisactivateAll();
        beds[2].SetActive(true);
        bedType = beds[2];
    }

    public void BonnySet()
    {
        DisactivateAll();
        beds[3].SetActive(true);
        bedType = beds[3];
    }

    public void EllySet()
    {
        DisactivateAll();
        beds[4].SetActive(true);
        bedType = beds[4];
    }

    public void FabioSet()
    {
        DisactivateAll();
        beds[5].SetActive(true);
        bedType = beds[5];
    }

    public void JennySet()
    {
        DisactivateAll();
        beds[6].SetActive(true);
        bedType = beds[6];
    }

    public void LikaSet()
    {
        DisactivateAll();
        beds[7].SetActive(true);
        bedType = beds[7];
    }

    public void LuciSet()
    {
        DisactivateAll();
        beds[8].SetActive(true);
        bedType = beds[8];
    }

    public void LuiSet()
    {
        DisactivateAll();
        beds[9].SetActive(true);
        bedType = beds[9];
    }

    public void MarkSet()
    {
        DisactivateAll();
        beds[10].SetActive(true);
        bedType = beds[10];
    }

    public void MartaSet()
    {
        DisactivateAll();
        beds[11].SetActive(true);
        bedType = beds[11];
    }

    public void MiaSet()
    {
        DisactivateAll();
        beds[12].SetActive(true);
        bedType = beds[12];
    }

    public void MilaSet()
    {
        DisactivateAll();
        beds[13].SetActive(true);
        bedType = beds[13];
    }

    public void MonaSet()
    {
        DisactivateAll();
        beds[14].SetActive(true);
        bedType = beds[14];
    }

    public void MonikaSet()
    {
        DisactivateAll();
        beds[15].SetActive(true);
        bedType = beds[15];
    }

    public void MontiSet()
    {
        DisactivateAll();
        beds[16].SetActive(true);
        bedType = beds[16];
    }

    public void MorrisSet()
    {
        DisactivateAll();
        beds[17].SetActive(true);
        bedType = beds[17];
    }

    public void NikaSet()
    {
        DisactivateAll();
        beds[18].SetActive(true);
        bedType = beds[18];
    }

    public void NovusSet()
    {
        DisactivateAll();
        beds[19].SetActive(true);
        bedType = beds[19];
    }

    public void OkiSet()
    {
        DisactivateAll();
        beds[20].SetActive(true);
        bedType = beds[20];
    }

    public void RonniSet()
    {
        DisactivateAll();
        beds[21].SetActive(true);
        bedType = beds[21];
    }

    public void TokkaSet()
    {
        DisactivateAll();
        beds[22].SetActive(true);
        bedType = beds[22];
    }

    public void TomasSet()
    {
        DisactivateAll();
        beds[23].SetActive(true);
        bedType = beds[23];
    }

    public void TorySet()
    {
        DisactivateAll();
        beds[24].SetActive(true);
        bedType = beds[24];
    }

    public void TottySet()
    {
        DisactivateAll();
        beds[25].SetActive(true);
        bedType = beds[25];
    }

}
