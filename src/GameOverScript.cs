/*
 * Writes the score saved under PlayerPrefs "Player Score" into the GUIText tagged KillAmount when
 * the scene starts.
 */
using UnityEngine;

[System.Serializable]
public class GameOverScript : MonoBehaviour
{
	public GameOverScript ()
	{
	}
	public virtual void  Start ()
	{
		GameObject.FindGameObjectWithTag ("KillAmount").GetComponent<GUIText> ().text = PlayerPrefs.GetInt ("Player Score").ToString ();
	}
	
	public virtual void  Update ()
	{
		
	}
	
	public virtual void  Main ()
	{
	}
}
