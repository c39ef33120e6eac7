/*
 * Main menu. On first run it sets up saved progress and turns music and sound on. It then plays
 * the menu track, shows the music and sound buttons in their saved state, and shows a banner ad.
 * The button handlers load the map or the more-games scene and toggle music and sound, keeping
 * each button's sprite in step with its setting; Escape opens the exit popup.
 */
using Rooster;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Found in the scene on first access and cached.
    /// </summary>
    private static MenuManager instance;
    public static MenuManager Instance
    {
        get
        {
			if (instance == null)
			{
				instance = FindObjectOfType<MenuManager>();
			}
			return instance;
        }
    }

    public Transform gridMain;
    public UISprite txtMusic;
    public UISprite txtSound;
	public RoosterPopupExit popupExit;

    void Start () 
    {
        // IsFirst is true only after SetFirst, so this block runs once per fresh install.
        // SetMaxLevel here raises max_level from 0 to 1, because the unset current stage and max
        // level both read 0.
        if (!GameSharePref.IsFirst)
        {
            GameSharePref.SetMaxLevel();
            SoundManager.Instance.MusicOn();
            SoundManager.Instance.SoundOn();
            GameSharePref.SetFirst();
        }

        SoundManager.Instance.PlayMusic("rainforest");

        if (SoundManager.Instance.IsMusicOn)
        {
           txtMusic.spriteName = "button_music";
        }
        else
        {
           txtMusic.spriteName = "button_music_disable";
        }

        if (SoundManager.Instance.IsSoundOn)
        {
           txtSound.spriteName = "button_sound";
        }
        else
        {
           txtSound.spriteName = "button_sound_disable";
        }

		AdmobManager.Instance.ShowBanner();
    }

    public void OnClickPlay()
    {
        Application.LoadLevel("MapScene");
    }

    public void OnClickMoreGame()
    {
        Application.LoadLevel("MoreGamePotrait");
    }

    public void OnClickMusic()
    {
        if (SoundManager.Instance.IsMusicOn)
        {
            SoundManager.Instance.MusicOff();
            txtMusic.spriteName = "button_music_disable";
        }
        else
        {
            SoundManager.Instance.MusicOn();
            txtMusic.spriteName = "button_music";
            // Turning music back on restarts the menu track.
            SoundManager.Instance.PlayMusic("rainforest");
        }
    }

    public void OnClickSound()
    {
        if (SoundManager.Instance.IsSoundOn)
        {
            SoundManager.Instance.SoundOff();
            txtSound.spriteName = "button_sound_disable";
        }
        else
        {
            SoundManager.Instance.SoundOn();
            txtSound.spriteName = "button_sound";
        }
    }
		
    void Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            popupExit.gameObject.SetActive(true);
            popupExit.Show();
        }
    }
}
