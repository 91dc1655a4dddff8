/*
 * A persistent singleton that links the game to a statically linked plugin for startup, ads, the
 * cross-promotion list and navigation. Awake keeps the first instance and starts loadCnfJson,
 * which hands the text of cnf.json to externStartup. The private handlers onStartupComplete,
 * onForgames, beforeShowAd, afterShowAd, rewardComplete and rewardDismissed are not called from C#
 * here and serve as message targets for the plugin. Ad requests store the caller's callbacks in
 * four static Action slots, which those handlers run once and then clear. _isFinish tells other
 * scripts, such as OtherGameCtrl, that startup is over.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LitJson;

public enum AdPlatformType : int
{
	en_ADBREAK 	   = 0,
	en_GAMEDISTRIBUTION  	   = 1,
	en_GAMEMONETIZE 	   = 2,
}
public enum EnuAdType
{
	INTERSTITIAL  = 0,
    REWAR  = 1,
}
public enum EnumChannelType
{
	VALBENOR 	= 0,
	ZENLATO 	= 1,
	BABYGAMES = 2,
	BESTGAMES = 3,
	CARGAMES 	= 4,
}
public class ForgamesItem {
	public string id;
	public string name;
	public string appName;
	public string thumb;
	public Sprite sprite;
}
public class YYGSDK : MonoBehaviour 
{
	[DllImport("__Internal")]
	private static extern void externStartup(int channel,string config);
	[DllImport("__Internal")]
	private static extern void externShowInterstitial();
	[DllImport("__Internal")]
	private static extern void externShowReward();
	[DllImport("__Internal")]
	private static extern string test();
	[DllImport("__Internal")]
	private static extern void externForgames();
	[DllImport("__Internal")]
	private static extern void externNavigate(string screenName, string buttonName, string gameId);
	[DllImport("__Internal")]
	private static extern int externGetAdPlatformType();
	[DllImport("__Internal")]
	private static extern int externCanShowReward();
	[DllImport("__Internal")]
	private static extern void checkOnEx();


	public static Action onBeforeShowAd;
	public static Action onAfterShowAd;
	public static Action onRewardComplete;
	public static Action onRewardDismissed;
	
    /// <summary>
    /// Clears all four slots first, so only the latest request's callbacks can fire. A pending
    /// reward callback from an earlier showReward is dropped.
    /// </summary>
    public static void showInterstitial(Action rOnBeforeShowAd = null, Action rOnAfterShowAd = null)
	{
		clearActions();
		onBeforeShowAd = rOnBeforeShowAd;
		onAfterShowAd = rOnAfterShowAd;
		externShowInterstitial();
    }
    
    public static void showReward(Action rOnRewardComplete = null, Action rOnRewardDismissed = null, Action rOnBeforeShowAd = null, Action rOnAfterShowAd = null)
	{
		clearActions();
		onBeforeShowAd = rOnBeforeShowAd;
		onAfterShowAd = rOnAfterShowAd;
		onRewardComplete = rOnRewardComplete;
		onRewardDismissed = rOnRewardDismissed;
		externShowReward();
    }

	public  static AdPlatformType getAdPlatformType()
	{
		// The int is cast without a check, so a value outside 0 to 2 becomes an unnamed
		// AdPlatformType.
		return (AdPlatformType)externGetAdPlatformType();
	}
	public static bool canShowReward()
	{
		// Any nonzero return counts as true.
		return Convert.ToBoolean(externCanShowReward());
	}
	private static void clearActions()
	{
		onBeforeShowAd  = null;
		onAfterShowAd   = null;
		onRewardComplete = null;
		onRewardDismissed = null;
	}

	public static void navigate(string screenName, string buttonName, string gameId)
	{
		externNavigate(screenName, buttonName, gameId);
	}


	public static YYGSDK Instance;

    public EnumChannelType CHANNEL_TYPE;

    [Header("isRelease")]
    public bool isRelease;

	public string GAME_NAME_ID = "YOUR_GAME_NAME_ID";
	public string GAMEDISTRIBUTION_ID = "0";
	public string GAMEMONETIZE_ID = "0";
	public bool _isReward = false;
	public bool _isFinish = false;
	public GameObject _adFailedTip;
	public GameObject _adNotTip;
	public List<ForgamesItem> _otherGames = new List<ForgamesItem>();
    private GameObject _canvas;
	private Image _blackAnim;

	public List<Sprite> _otherSprites = new List<Sprite>();
	
	public List<ForgamesItem> _SpritesGames = new List<ForgamesItem>();
	public static List<ForgamesItem> forgames = new List<ForgamesItem>();
	private int _preID = -1;
	private void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			// Duplicates created by reloaded scenes are destroyed and return early, so the config
			// is loaded and startup runs only once.
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(this);
		_canvas = transform.GetChild(0).gameObject;
		_canvas.SetActive(false);

		StartCoroutine(loadCnfJson());
	}
	bool _isInitAnim = false;
	float _timer = 0f;
	void Update()
	{
		if(_isInitAnim && _isFinish) 
		{
			_timer += Time.deltaTime;
			// Dividing by 0.5 maps elapsed seconds to a 0 to 1 blend from black to transparent,
			// and Color.Lerp clamps values past 1.
			_blackAnim.color = Color.Lerp(Color.black, Color.clear, _timer / 0.5f );


			if(_timer >= 0f )
			{
				_blackAnim.enabled = false;
				_isInitAnim = false;

				_blackAnim.transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		// While either tip is visible, the game is paused again every frame. TipsBtnOk sets the
		// time scale back to 1.
		if(_adNotTip.activeInHierarchy || _adFailedTip.activeInHierarchy ) {
			Time.timeScale = 0;
		}
	}


	IEnumerator loadCnfJson()
	{
		string url = Application.dataPath + "/cnf.json";

		// Waits one frame, then polls the WWW request each frame until it is done.
		yield return null;
		WWW www = new WWW(url);

		while( !www.isDone ) {
            Debug.Log("while2_____________________");
			yield return null;
		}

		// On a failed load the plugin is never started. The same flags as onStartupComplete are
		// still set, so scripts waiting on _isFinish go ahead.
		if( www.error != null ) {
			_blackAnim = transform.GetChild(1).GetChild(0).GetComponent<Image>();
			_isFinish = true;
			_isInitAnim = true;
			yield break;
		}
		externStartup((int)EnumChannelType.BESTGAMES, www.text);
	}
	void onStartupComplete() 
    { 	
		Debug.Log("onStartupComplete");
		externForgames();
		_blackAnim = transform.GetChild(1).GetChild(0).GetComponent<Image>();
		_isFinish = true;
		_isInitAnim = true;
	}
	void onForgames(string sForgames)
	{
		// Replaces the whole list with JSON-mapped items whose sprite is null, so thumbnails
		// cached by OtherGameCtrl are dropped and downloaded again.
		forgames = JsonMapper.ToObject<List<ForgamesItem>>(sForgames);
	}
	void beforeShowAd() 
    { 	
		Debug.Log("beforeShowAd");
		ADisPlaying = true;
		// FindObjectsOfType returns only active AudioSources, so sources enabled during the ad
		// stay unmuted. afterShowAd unmutes whatever is active at that time.
		var audios = FindObjectsOfType<AudioSource>();

		for( int i = 0; i < audios.Length; ++i ) {
			audios[i].mute = true;
        }

		Time.timeScale = 0f;
		if( onBeforeShowAd != null ) {
			onBeforeShowAd();
		}
		onBeforeShowAd = null;
	}
    void afterShowAd() 
    {
		Debug.Log("afterShowAd");
		ADisPlaying = false;
		Time.timeScale = 1f;
        var audios = FindObjectsOfType<AudioSource>();
        
        for( int i = 0; i < audios.Length; ++i ) {
            audios[i].mute = false;
        }
		if( onAfterShowAd != null ) {
			onAfterShowAd();
		}
		onAfterShowAd = null;
	}
	
	void rewardComplete() 
    { 
		if( onRewardComplete != null ) {
			onRewardComplete();
		}

		onRewardComplete = null;
	}
	void rewardDismissed()
    {
		if( onRewardDismissed != null ) {
			onRewardDismissed();
		}
		// Leaves the game paused after the dismissal callback runs.
		Time.timeScale = 0;
		onRewardDismissed = null;
	}
	public string MidStrEx_New(string source, string startstr, string endstr)
	{
		// The lookbehind and lookahead return the shortest text after the first startstr that is
		// followed by endstr, excluding both. Both strings are inserted as regex syntax, so
		// characters such as . or ( keep their regex meaning. With no match, an empty string is
		// returned.
		string pattern = "(?<=(" + startstr + "))[.\\s\\S]*?(?=(" + endstr + "))";
		return new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline).Match(source).Value;
	}
	public bool isGD;
	public bool isGamemonetize; 
	public bool ADisPlaying;
	public void TipsBtnOk()
	{
		Time.timeScale = 1f;
	}
}
