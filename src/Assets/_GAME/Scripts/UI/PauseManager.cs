/*
 * Pause panel. Show freezes scaled time and slides the panel in; each button puts time scale back
 * to 1 before resuming, restarting or returning to the menu.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class PauseManager : SingletonGame<PauseManager>
{
	public TweenPosition tween;

	public void Show()
	{
		Time.timeScale = 0;

		tween.Play(true);
	}

	public void Hide()
	{
		tween.PlayReverse();
	}

	public void OnClickResume()
	{
		Time.timeScale = 1;

		Hide();

		// Waits one second, letting the reverse slide play, before hiding the panel and the UI
		// root.
		DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
			{
				gameObject.SetActive(false);

				UIManager.Instance.UIRoot.SetActive(false);
			});
	}

	public void OnClickRestart()
	{
		Time.timeScale = 1;

		AdmobManager.Instance.ShowInterstitial();

		Application.LoadLevel("MainGame");
	}

	public void OnClickMenu()
	{
		Time.timeScale = 1;

		Application.LoadLevel("MenuScene");
	}
}
