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
		timer = startTime += Time.deltaTime;
	}

	/// <summary>
	/// The bar fills over 10 seconds of accumulated timer, and Lerp clamps it to full after that.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.DrawTexture(
			new Rect((float)(Screen.width / 8), (float)(Screen.height / 4.2f), (float)(Screen.width / 1.4f), (float)(Screen.height / 3)), 
		imgBtnSaveLifeBG);
		if (GUI.Button(
			new Rect((float)(Screen.width / 4), (float)(Screen.height / 2.7f), (float)(Screen.width / 2), (float)(Screen.height / 2)),
		imgBtnSaveLife, "Continue"))
		{
			PlayerPrefs.SetInt ("canContinue", 1);
		}
		GUI.DrawTexture(
			new Rect((float)(Screen.width / 4), (float)(Screen.height / 1.5f), (float)(Screen.width / 4 * 2), (float)(Screen.height / 14)), 
		(Texture)emptyProgressBar);
		// At 1080 pixels wide, the full width is 270 * 2 = 540, so a timer of 5 draws 270 pixels.
		GUI.DrawTexture(
			new Rect((float)(Screen.width / 4),
				(float)(Screen.height / 1.5f),
				(float)(Screen.width / 4 * 2 * Mathf.Lerp((float)0, (float)1, timer / (float)10)),
				(float)(Screen.height / 14)),
			(Texture)fullProgressBar);
	}

	public virtual void Main()
	{
	}
}
