/*
 * Runs the defeat screen. Show displays an interstitial ad, swaps the music for the failure tune
 * and prints the coin total; the buttons load the menu, the map or a fresh MainGame scene.
 */
using UnityEngine;
using Rooster;

public class DefeatManager : SingletonGame<DefeatManager>
{
    public UILabel txtCoin;

    public void Show()
    {
        Singleton<AdmobManager>.Instance.ShowInterstitial();
        SoundManager.Instance.StopAllMusic();
        SoundManager.Instance.PlaySound("failure_tune");
        txtCoin.text = GameManager.Instance.totalCoin.ToString();
    }
    public void OnClickMenu()
    {
        Application.LoadLevel("MenuScene");
    }
    public void OnClickMap()
    {
        Application.LoadLevel("MapScene");
    }
    public void OnClickReload()
    {
        Application.LoadLevel("MainGame");
    }
}
