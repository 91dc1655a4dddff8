/*
 * Shows a randomly chosen cross-promotion game from YYGSDK.forgames on this object's Image, and
 * opens that game when clicked. OnEnable hides the image and clears _isSet. Update then waits for
 * YYGSDK.Instance._isFinish and starts LoadImage once per enable. LoadImage picks an index through
 * GetRandomIndex and downloads the thumbnail only when the shared ForgamesItem has no sprite yet.
 * It caches the new sprite on that item for later slots. MoreGameClick reuses the last index
 * picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;


public class OtherGameCtrl : MonoBehaviour {
    /// <summary>
    /// Shared by every OtherGameCtrl instance, so several slots on screen draw different games
    /// until all indexes have been used.
    /// </summary>
    static List<int> usedIndexes = new List<int>();

    /// <summary>
    /// Draws until it hits an index not yet in usedIndexes, and clears the list once every index is
    /// taken. With three games, picks 2, 0 and 1 fill the list, and the next call starts afresh.
    /// </summary>
    public int GetRandomIndex()
    {
        if (YYGSDK.forgames.Count == 0)
        {
            return 0;
        }

        int tempIndex;
        do
        {
            Debug.Log("while___________________________________");
            tempIndex = UnityEngine.Random.Range(0, YYGSDK.forgames.Count);
        }
        while (usedIndexes.Contains(tempIndex));

        usedIndexes.Add(tempIndex);
        if(usedIndexes.Count == YYGSDK.forgames.Count) usedIndexes.Clear();

        return tempIndex;
    }
    
    private bool _isSet;
    private Image _thisImg;
    private int _gameIndex;
    private string _otherGameID;

    public string _sceneName ="GameScene";

    private void Start()
    {
        // A GAMEDISTRIBUTION_ID longer than six characters deactivates the whole parent object, so
        // this slot never appears.
        if(YYGSDK.Instance.GAMEDISTRIBUTION_ID.Length > 6)
        {
            transform.parent.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        _thisImg = GetComponent<Image>();
        _thisImg.enabled = false;
        _isSet = false;
    }

    // Update is called once per frame
    void Update () 
    {
        
		if(YYGSDK.Instance == null) {
			return;
		}
        if( _isSet ) {
            return;
        }

        if( YYGSDK.Instance._isFinish ) {
            StartCoroutine(LoadImage(_thisImg));

            // The image is enabled at once, before the coroutine's download ends, so it shows its
            // previous sprite until the thumbnail arrives.
            _thisImg.enabled = true;
            _isSet = true;
        }
	}
    private int rIdx;    
    public IEnumerator LoadImage(Image image) 
    {
        rIdx = GetRandomIndex();
        for (int i = 0; i < YYGSDK.forgames.Count; i++)
        {
            if (i == rIdx)
            {
                if(YYGSDK.forgames[i].sprite == null)
                {
                    UnityWebRequest www = UnityWebRequest.Get(YYGSDK.forgames[i].thumb);
                    www.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded; charset=UTF-8");
                    yield return www.SendWebRequest();
                    
                    if (www.isHttpError || www.isNetworkError)
                    {
                        Debug.Log(www.error);
                    }
                    else
                    {
                        int _imgWidth=180, _imgHeight = 135;
                        byte[] results = www.downloadHandler.data;

                        // The 180x135 size is only initial. LoadImage replaces it with the decoded
                        // image's dimensions, and the sprite then spans the whole texture with a
                        // centered pivot.
                        Texture2D texture = new Texture2D(_imgWidth, _imgHeight);
                        texture.LoadImage(results);
                        YYGSDK.forgames[i].sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        Debug.Log("results:"+ results);

                        image.sprite = YYGSDK.forgames[i].sprite;
                    }
                    www.Dispose();
                }
                else
                {
                        Debug.Log("0000");
                        image.sprite = YYGSDK.forgames[rIdx].sprite;
                }

                break;
            }
        }
    }
    public void MoreGameClick()
    {
        YYGSDK.navigate(_sceneName, "game-moregames", YYGSDK.forgames[rIdx].id);
    }
}
