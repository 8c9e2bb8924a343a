/*
 * Pauses and resumes the run for the UI buttons. Pause freezes the barrel by making its Rigidbody
 * kinematic, which also stops DrumMovement's FixedUpdate movement; it then disables each tagged
 * zombie's animator and swaps the buttons. Resume reverses these steps. Both do nothing once the
 * player is dead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD : MonoBehaviour
{
	public Texture zombie;
	public Texture imgArmour;
	public Texture pausePlayButton;
	
	public Texture playTexture;
	public Texture pauseTexture;
	
	public DrumMovement playerScript;
	public Font scoreFont;
	public  GUIStyle score;
	public object zombiesList;
	public GameObject playBtn;
	public GameObject pauseBtn;

	
	public virtual void  Start ()
	{
		playBtn.gameObject.SetActive(false);
		// Finds the player's DrumMovement by the Player tag; pause and resume read its dead flag.
		playerScript = (DrumMovement) GameObject.FindGameObjectWithTag ("Player").GetComponent ("DrumMovement");
		pausePlayButton = pauseTexture;
		
		score.fontSize = 14;
		score.font = scoreFont;
		score.normal.textColor = Color.white;
		
		
		 // Captured once, so only zombies tagged when Start runs are paused or resumed.
		 zombiesList = GameObject.FindGameObjectsWithTag("Zombie");
	}
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  OnGUI ()
	{
	}
	public virtual void  pause ()
	{
		if (playerScript.dead == false) {
			playerScript.drum.GetComponent<Rigidbody>().isKinematic = true;
			
				foreach(GameObject zombies in (IEnumerable) zombiesList)
				{
					Zombie zombie = (Zombie)zombies.GetComponent(typeof(Zombie));
					zombie.anim.enabled=false;
				}
				playBtn.gameObject.SetActive(true);
				pauseBtn.gameObject.SetActive(false);
		}
	}
		public virtual void  resume ()
	{
		if (playerScript.dead == false) {
					playerScript.drum.GetComponent<Rigidbody>().isKinematic = false;
				foreach(GameObject zombies in (IEnumerable) zombiesList)
				{
					Zombie zombie = (Zombie)zombies.GetComponent(typeof(Zombie));
					zombie.anim.enabled=true;
				}
				playBtn.gameObject.SetActive(false);
				pauseBtn.gameObject.SetActive(true);
		}
	}
	
	public virtual void  Main ()
	{
	}
}
