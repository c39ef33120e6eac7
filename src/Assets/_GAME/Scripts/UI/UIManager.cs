/*
 * Hub for the game-scene UI, where UIRoot hosts every panel and is switched on for each overlay.
 * The stage popup slides its label in, holds, slides it out and then runs the caller's callback,
 * which is how SpawnerManager waits before loading a stage. Victory and game over stop the
 * spawner's coroutines, despawn every active enemy and hand off to their panel managers. Escape
 * freezes time behind the settings overlay, which Yes or No then closes.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class UIManager : SingletonGame<UIManager>
{
    /// <summary>
    /// Looked up in the scene on first access and cached in this class's own field.
    /// </summary>
    private static UIManager instance;
    public static UIManager Instance
    {
        get
        {
			if (instance == null)
			{
				instance = FindObjectOfType<UIManager>();
			}
			return instance;
        }
    }

    public GameObject UIRoot;

    [Header("Panel show levels")]
    public GameObject panelInfo;
    public UILabel txtLevel;

    [Header("Panel Show Pause")]
    public tk2dButton buttonPause;
    public GameObject pausePanel;

    [Header("Panel Show Victory")]
    public GameObject panelVictory;

    [Header("Panel Show Defeat")]
    public GameObject panelDefeat;

    void Start()
    {
        buttonPause.ButtonDownEvent += OnClickPause;
    }

    void OnClickPause(tk2dButton source)
    {
        // An open overlay blocks pausing, so pause cannot stack on the popup, victory or settings.
        if (UIRoot.activeSelf)
            return;

        UIRoot.SetActive(true);

        pausePanel.SetActive(true);

        PauseManager.Instance.Show();
    }
        
    public void ShowLevelPopup(int level, System.Action callback)
    {
        UIRoot.SetActive(true);

        panelInfo.SetActive(true);

        // The label moves to y 0 over one second, holds one second, then HideLevelPopup moves it
        // to y 695 over one second: about three seconds pass before the callback runs.
        txtLevel.transform.DOLocalMoveY(0, 1).OnComplete(delegate
            {
                DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
                        {
                            HideLevelPopup(callback);
                        });
            });

        txtLevel.text = "Stage " + level;
    }

    public void HideLevelPopup(System.Action callback)
    {
        txtLevel.transform.DOLocalMoveY(695, 1).OnComplete(delegate
            {
                UIRoot.SetActive(false);

                panelInfo.SetActive(false);

                if (callback != null)
                    callback();
            });
    }
        
    public void ShowGameOver()
    {
        // Stopping the spawner first keeps waves and attack rounds from running behind the panel.
        SpawnerManager.Instance.StopAllCoroutines();

        UIRoot.SetActive(true);

        var enemies = GameObject.FindGameObjectsWithTag("Enemy");

        if (enemies.Length > 0)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].transform.Despawn();
            }
        }

        panelDefeat.SetActive(true);

        DefeatManager.Instance.Show();
    }

    public void ShowVictory()
    {
        // Halts firing on every ship through the shared static flag.
        SpaceShip.stop = true;

        SpawnerManager.Instance.StopAllCoroutines();

        UIRoot.SetActive(true);

        var enemies = GameObject.FindGameObjectsWithTag("Enemy");

        if (enemies.Length > 0)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].transform.Despawn();
            }
        }

        panelVictory.SetActive(true);

        VictoryManager.Instance.Show();
    }

    public void ShowSettings()
    {
        RoosterAdManager.Instance.PingServer();

        // Time scale stays 0 until Yes or No restores it.
        Time.timeScale = 0;

        UIRoot.SetActive(true);
    }

    public void OnClickYes()
    {
        Time.timeScale = 1;

        Application.LoadLevel("MenuScene");
    }

    public void OnClickNo()
    {
        UIRoot.SetActive(false);

        Time.timeScale = 1;
    }

    public void OnClickBack()
    {
        GooglePlus2x.showGooglePlus();

        Application.LoadLevel("MenuScene");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowSettings();
        }
    }
}
