/*
 * Shows a continue prompt with a button and a bar that fills over ten seconds after Start.
 * Pressing the button sets canContinue to 1 in PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveLife : MonoBehaviour
{
	public Texture2D emptyProgressBar;

	public Texture2D fullProgressBar;

	public float timer;

	public float startTime;

	public Texture imgBtnSaveLife;

	public Texture imgBtnSaveLifeBG;

	public float max;

	public virtual void Start()
	{
		startTime = 0;
	}

	public virtual void Update()
	{
		// startTime accumulates elapsed seconds from zero, and timer copies it.
		timer = startTime += Time.deltaTime;
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(
			new Rect(Screen.width / 8, Screen.height / 4.2f, Screen.width / 1.4f, Screen.height / 3), 
		imgBtnSaveLifeBG);
		if (GUI.Button(
			new Rect(Screen.width / 4, Screen.height / 2.7f, Screen.width / 2, Screen.height / 2),
		imgBtnSaveLife, "Continue"))
		{
			PlayerPrefs.SetInt ("canContinue", 1);
		}
		GUI.DrawTexture(
			new Rect(Screen.width / 4, Screen.height / 1.5f, Screen.width / 4 * 2, Screen.height / 14), 
		emptyProgressBar);
		// Lerp clamps timer/10 to 0..1, so the fill is half the bar at 5 s and full from 10 s on.
		GUI.DrawTexture(
			new Rect(Screen.width / 4,
				Screen.height / 1.5f,
				Screen.width / 4 * 2 * Mathf.Lerp(0, 1, timer / 10),
				Screen.height / 14),
			fullProgressBar);
	}

	public virtual void Main()
	{
	}
}
