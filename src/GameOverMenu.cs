/*
 * Shows a Main Menu button that loads the MainMenu scene once Time.time passes 3 s.
 */
using UnityEngine;

[System.Serializable]
public class GameOverMenu : MonoBehaviour
{

	public GameOverMenu ()
	{
	}
	
	public virtual void  Start ()
	{
	}
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  OnGUI ()
	{
		if (Time.time > 3f) {
			// On a 1080×1920 screen this is Rect(270, 960, 540, 192), a centred half-width bar.
			if (GUI.Button(new Rect(Screen.width / 4, Screen.height / 10 + Screen.height / 10 * 4, Screen.width / 4 * 2, Screen.height / 10), "Main Menu"))
			{
				Application.LoadLevel("MainMenu");
			}
		}
		
	}
		
	public virtual void  Main ()
	{
	}
}
