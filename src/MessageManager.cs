using System.Collections.Generic;
using UnityEngine;

// Shows the HUD message box (tutorial and pickup messages), one at a time, queued while the HUD is hidden
public class MessageManager : MonoBehaviour
{
	public enum PictureName
	{
		crystal,
		darkness,
		lightning,
		health
	}

	private class Message
	{
		public string xmlSection;
		public string key;
		public string picture;
		public bool stopGame;
		public float timeDisplay;
		public bool autoDispose;
	}

	private Queue<Message> messages = new Queue<Message>();
	private bool isHudShown;
	private bool isShowing;
	private bool waitClick;
	private bool hasPausedGame;
	private float endTime;

	// _stopGame: the box waits for a click and the game is paused meanwhile; otherwise it stays _timeDisplay seconds
	// (then slides out by itself if _autoDispose, else on HideMessage)
	public void ShowMessage(bool _isTutorial, string _xmlSection, string _key, string _picture = "", bool _stopGame = true, float _timeDisplay = 3f, bool _autoDispose = false)
	{
		Message message = new Message();
		message.xmlSection = _xmlSection;
		message.key = _key;
		message.picture = _picture;
		message.stopGame = _stopGame;
		message.timeDisplay = _timeDisplay;
		message.autoDispose = _autoDispose;
		messages.Enqueue(message);

		ShowNext();
	}

	public void HideMessage()
	{
		if (isHudShown)
			Singletons.menu.hud.HideMessage();

		isShowing = false;
		ResumeGame();
	}

	public void OnHudShow()
	{
		isHudShown = true;
		ShowNext();
	}

	public void OnHudHide()
	{
		isHudShown = false;
		isShowing = false;
		ResumeGame();
	}

	void Update()
	{
		if (isShowing && !waitClick && Time.time >= endTime)
			isShowing = false;

		ShowNext();
	}

	private void ShowNext()
	{
		if (!isHudShown || isShowing || messages.Count == 0)
			return;

		Message message = messages.Dequeue();
		isShowing = true;
		waitClick = message.stopGame;
		endTime = Time.time + message.timeDisplay;

		Singletons.menu.hud.ShowMessage(message.xmlSection, message.key, message.picture, message.stopGame, message.timeDisplay, message.autoDispose);

		if (message.stopGame && !Singletons.gameManager.isPaused)
		{
			hasPausedGame = true;
			Singletons.gameManager.Pause();
		}
	}

	private void ResumeGame()
	{
		if (hasPausedGame)
		{
			hasPausedGame = false;
			Singletons.gameManager.Resume();
		}
	}
}
