/*
 * Logo and more-games buttons that open external pages through YYGSDK.navigate, using this
 * object's scene name and ID.
 */
using UnityEngine;


public class LogoUICtrl : MonoBehaviour
{
    public string _sceneName;
    public string _nameID;
    void Start()
    {
        // The object hides itself when GAMEDISTRIBUTION_ID is longer than six characters.
        if (YYGSDK.Instance.GAMEDISTRIBUTION_ID.Length > 6)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Logo()
    {
        // The logo link does nothing when isGD is true; More always navigates.
        if (!YYGSDK.Instance.isGD)
        {
          	YYGSDK.navigate(_sceneName, "game-logo",_nameID);
        }    
    }
    public void More()
    {
        YYGSDK.navigate(_sceneName, "game-moregames",_nameID);
    }

}
