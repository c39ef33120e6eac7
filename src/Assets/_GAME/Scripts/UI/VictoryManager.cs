/*
 * Victory panel. Show stops the music, plays the victory sound, turns on the first two effects at
 * 1.2 and 2.2 seconds, shows the coin total, records progress and shows an interstitial ad.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rooster;
using UnityEngine;

public class VictoryManager : SingletonGame<VictoryManager>
{
    public List<GameObject> effects;
    public UILabel txtCoin;

    public void Show()
    {
        SoundManager.Instance.StopAllMusic();

        SoundManager.Instance.PlaySound("victory");

        DOTween.Sequence().AppendInterval(1.2f).AppendCallback(() =>
                {
                    effects[0].SetActive(true);
                });

        DOTween.Sequence().AppendInterval(2.2f).AppendCallback(() =>
                {
                    effects[1].SetActive(true);
                });

        txtCoin.text = GameManager.Instance.totalCoin.ToString();

        // Unlocks the next stage only when the finished stage equals the max level, so replaying
        // an older stage does not advance progress.
        GameSharePref.SetMaxLevel();

        AdmobManager.Instance.ShowInterstitial();
    }

    public void OnClickMenu()
    {
        Application.LoadLevel("MenuScene");
    }

    public void OnClickMap()
    {
        Application.LoadLevel("MapScene");
    }

    public void OnClickNext()
    {
        // Next loads the max level, which after a win on the newest stage is the one just
        // unlocked.
        GameSharePref.SetCurrentStage(GameSharePref.GetMaxLevel());

        Application.LoadLevel("MainGame");
    }
}
