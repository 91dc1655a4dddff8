/*
 * Hides the first PlayerPrefsManager.cleared entries of Imagenum at Start; for example, cleared =
 * 3 hides indices 0, 1 and 2 and leaves the rest shown.
 */
using UnityEngine;

public class JIESUO : MonoBehaviour
{
    public static JIESUO instance;
    public GameObject[] Imagenum;
    void Start()
    {
        jiesuo();
    }


    void Update()
    {
        
    }

    public void jiesuo()
    {
        for (int i = 0; i < Imagenum.Length; i++)
        {
            if (i < PlayerPrefsManager.cleared)
            {
                Imagenum[i].SetActive(false);
            }
        }
    }
}
