/*
 * Holds the current run's coins and lives and mirrors them in on-screen text; losing the last life
 * opens the game-over screen through UIManager.
 */
using UnityEngine;
using Rooster;

public class GameManager : MonoBehaviour {

    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }
    public tk2dCamera cameraGame;
    public tk2dTextMesh txtCoin;
    public tk2dTextMesh txtLife;
    public int totalCoin { get; set; }
    public int totalLife { get; set; }
    public bool IsGameOver
    {
        get { return totalLife <= 0; }
    }
    void Awake()
    {
        // Resets the time scale to 1 so the run starts unpaused, whatever an earlier scene set.
        Time.timeScale = 1;

        txtCoin.text = "0";
        totalLife = 3;
        txtLife.text = totalLife.ToString();
        //Init Sound
        SoundManager.Instance.PlayMusic("rainforest");

        Singleton<AdmobManager>.Instance.HideBanner();
        Singleton<AdmobManager>.Instance.RequestInterstitial();
    }

    public void UpdateCoin(int coin)
    {
        totalCoin += coin;
        txtCoin.text = totalCoin.ToString();
    }
    public void UpdateLife()
    {
        totalLife--;
        txtLife.text = totalLife.ToString();
        // Lives start at 3, so the third call reaches 0 and shows game over.
        if (totalLife <= 0)
        {
            UIManager.Instance.ShowGameOver();
        }
    }
}
