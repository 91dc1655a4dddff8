using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMa : MonoBehaviour
{
    public GameObject _mainPanel;
    public GameObject _BJ;
    public GameObject _SelectLevel;
    public GameObject _SelectLevelBJ;
    public GameObject Grid;
    public static int maskShownCount= 0;
    public GameObject mask;

    public GameObject PlayBtn;
    public GameObject CloseBtn;
    public GameObject yinsi;
    public GameObject Agree;

    public GameObject[] YinsiBtn;

    void Start()
    {
        if (GameDateManager.instance.isShowHomeAd)
        {
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = false;
            }
            AndroidAdapter.instance.showInterstitial(new AdapterListener().setBeforeShowAd(()=> {
                Time.timeScale = 0;
            }).setAfterShowAd(()=> {
                Time.timeScale = 1;
                foreach (var button in FindObjectsOfType<Button>())
                {
                    button.enabled = true;
                }
                
                GameDateManager.instance.isShowHomeAd = false;
            }).setRewardComplete(()=> {
                foreach (var button in FindObjectsOfType<Button>())
                {
                    button.enabled = true;
                }
            }).setewardDismissed(()=> {
                foreach (var button in FindObjectsOfType<Button>())
                {
                    button.enabled = true;
                }
            }));
            Time.timeScale = 1;
        }

        if (!PlayerPrefs.HasKey("IsOnce"))
        {
          PlayerPrefs.SetInt("IsOnce",0); 
        }

        if (PlayerPrefs.GetInt("IsOnce")==0)
        {
            Time.timeScale = 0;
            yinsi.SetActive(true);
            Agree.SetActive(true);
            mask.SetActive(false);
            CloseBtn.SetActive(false);
            foreach (var privacyButton in YinsiBtn)
            {
                privacyButton.SetActive(false);
            }
            return;
        }

        
        yinsi.SetActive(false);
        Agree.SetActive(false);
        CloseBtn.SetActive(true);
        foreach (var privacyButton in YinsiBtn)
        {
                privacyButton.SetActive(true);
        }
        Time.timeScale = 1;        
        ShowMenu();
        
    }

    void ShowMenu()
    {
        
            _mainPanel.SetActive(true);
            _BJ.SetActive(true);
            _SelectLevel.SetActive(false);
            _SelectLevelBJ.SetActive(false);
            _mainPanel.SetActive(true);
        
        if (maskShownCount==0)
        {
            mask.SetActive(true);
            
            PlayBtn.SetActive(false);

            StartCoroutine(HideMask());
            foreach (var privacyButton in YinsiBtn)
            {
                privacyButton.SetActive(false);
            }
            
        }
        else
        {
            PlayBtn.gameObject.SetActive(true);
            mask.SetActive(false);
            foreach (var privacyButton in YinsiBtn)
            {
                privacyButton.SetActive(true);
            }
        }
        
    }

    IEnumerator HideMask()
    {
        maskShownCount+=1;

        yield return new WaitForSeconds(2);

        
        mask.SetActive(false);
        
        PlayBtn.gameObject.SetActive(true);
        foreach (var privacyButton in YinsiBtn)
        {
                privacyButton.SetActive(true);
        }
    }

    public void yinsiShow()
    {
        yinsi.SetActive(true);
        Agree.SetActive(false);
        CloseBtn.SetActive(true);
        foreach (var privacyButton in YinsiBtn)
        {
                privacyButton.SetActive(false);
        }
    }

    public void AgreeThis()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("IsOnce",1);
        yinsi.SetActive(false);
        Agree.SetActive(false);
        foreach (var privacyButton in YinsiBtn)
        {
                privacyButton.SetActive(true);
        }

        ShowMenu();
    }

    public void NoAgreeThis()
    {
        #if UNITY_EDITOR
			UnityEditor.EditorApplication.isPlaying = false;
		#else
			Application.Quit();
		#endif
    }

    public void YinsiClose()
    {
        foreach (var privacyButton in YinsiBtn)
        {
                privacyButton.SetActive(true);
        }
    }

    public void MoreGame()
    {
        AndroidAdapter.instance.jumpLeisureSubject();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartBtn()
    {
        StartEvent();
    }

    public void SelectLevelBtn()
    {
        _mainPanel.SetActive(false);
        _BJ.SetActive(false);
        _SelectLevel.SetActive(true);
        _SelectLevelBJ.SetActive(true);
        foreach (var button in FindObjectsOfType<Button>())
        {
            button.enabled = false;
        }
        AndroidAdapter.instance.showInterstitial(new AdapterListener().setBeforeShowAd(()=> {
            Time.timeScale = 0;
            foreach (var audio in FindObjectsOfType<AudioSource>())
            {
                audio.mute = true;
            }
        }).setAfterShowAd(()=> {
            Time.timeScale = 1;
            foreach (var audio in FindObjectsOfType<AudioSource>())
            {
                audio.mute = false;
            }
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = true;
            }
        }).setRewardComplete(()=> {
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = true;
            }
        }).setewardDismissed(()=> {
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = true;
            }
        }));

    }

    void StartEvent()
    {
        _mainPanel.SetActive(false);
    }

}
