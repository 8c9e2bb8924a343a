/*
 * Plays a random run animation on a human, keeps it facing 180 degrees about y, and plays Die when
 * the player touches it while mortal.
 */
using UnityEngine;

[System.Serializable]
public class Human : MonoBehaviour
{
	public Animator anim;
	public DrumMovement playerScript;
	public int curranim;

	public virtual void  Start ()
	{
		if (GameObject.FindGameObjectWithTag("Player"))
		playerScript = (DrumMovement) GameObject.FindGameObjectWithTag("Player").GetComponent ("DrumMovement");
		anim = (Animator) GetComponent (typeof(Animator));
		InitHuman ();
	}

	public virtual void  InitHuman ()
	{
		// The integer range excludes 9, so this picks one of Track1 to Track8.
		curranim = Random.Range (1, 9);
		anim.Play ("Track" + curranim);
	}

	public virtual void  Update ()
	{
		Vector3 Myangles = this.transform.eulerAngles;
		// Only yaw is forced each frame; pitch and roll are kept.
		Myangles.y = 180;
		this.transform.eulerAngles = Myangles;
	}

	public virtual void  LateUpdate ()
	{
	}

	public virtual void  OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player" && playerScript.mortal == true)
			anim.Play ("Die");
	}

	public virtual void  Main ()
	{
	}
}
