/*
 * Finds the drum's script in Start; when the drum enters this zombie's trigger, plays Die and adds
 * one point to the drum's score.
 */
using UnityEngine;

[System.Serializable]
public class Zombie : MonoBehaviour
{
	public Animator anim;
	public DrumMovement playerScript;

	public virtual void  Start ()
	{
		if (GameObject.FindGameObjectWithTag("Player"))
		playerScript = (DrumMovement) GameObject.FindGameObjectWithTag("Player").GetComponent ("DrumMovement");
		anim = (Animator) GetComponent (typeof(Animator));
	}

	public virtual void  OnTriggerEnter (Collider other)
	{
		// Each zombie run over is one point of the score.
		if (other.gameObject.tag == "Player") {
			anim.Play ("Die");
			playerScript.score++;
		}
	}

	public virtual void  Main ()
	{
	}
}
