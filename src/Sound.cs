/*
 * Sound toggle button. The MyMusic preference holds 0 for sound on and 1 for off; Start shows the
 * matching sprite and SoundBtn flips both the sprite and the stored value. ImageCube reads the
 * same key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Sound : MonoBehaviour
{
	private AudioSource _backgroundMusic;
	public Image SoundOff;
	public Sprite on;
	public Sprite off;
	void Start()
	{
		_backgroundMusic = FindObjectOfType<AudioSource>();
		if (PlayerPrefs.HasKey("MyMusic"))
		{
			PlayerPrefs.GetInt("MyMusic", 1);
		}
        // A missing key reads as 0, so a fresh install starts with sound on.
        if (PlayerPrefs.GetInt("MyMusic") == 0)
        {
			SoundOff.sprite = on;
			return;
        }
		SoundOff.sprite = off;
	}

	void Update()
	{
		
	}

    public void SoundBtn()
	{
        if (PlayerPrefs.GetInt("MyMusic") == 0)
        {
			SoundOff.sprite = off;
			PlayerPrefs.SetInt("MyMusic", 1);
			return;
        }
		SoundOff.sprite = on;
		PlayerPrefs.SetInt("MyMusic", 0);
	}

}
