/*
 * Runs one button in the level-select grid. Awake binds child 0 as the number label and child 1 as
 * the star row. Init sets the level, the lock state and the stars, and a click flags the level ad
 * and loads that level's scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LevelItem : MonoBehaviour
{
    int _levelID;
    Text _thisText;
    Button _thisBtn;
    GameObject _starParent;//  装始星星
    private void Awake()
    {
        // Child order is a layout rule: index 0 must hold the Text and index 1 the star images.
        _starParent = transform.GetChild(1).gameObject;
        _thisText = transform.GetChild(0).GetComponent<Text>();
        _thisBtn = GetComponent<Button>();
        _thisBtn.onClick.AddListener(ThisBtnClick);
    }
    //传来的数据
    public void Init(int level, bool open)
    {
        _levelID = level;
        _thisText.text = _levelID.ToString();
        if (open)
        {
            _thisBtn.interactable = true;
        }
        else
        {
            _thisBtn.interactable = false;
        }

        //改变星星颜色

        for (int i = 0; i < PlayerPrefs.GetInt(_levelID.ToString()); i++)
        {
           // The stored int under the level's number is its star count; a missing key reads as 0,
           // so an unplayed level keeps every star uncolored.
           _starParent.transform.GetChild(i).gameObject.GetComponent<Image>().color = Color.yellow;
        }
    }

    private void ThisBtnClick()
    {
        // Setting this before loading makes the level's UIManager show an interstitial on Start.
        GameDateManager.instance.isShowNextAd = true;
        ThisEvent();
    }

    void ThisEvent()
    {
        IconFilling._countOfCubes = 0;
        SceneManager.LoadScene(_levelID);
    }
}
