/*
 * At start, spawns hidden instances at (-100,-100,-100): two sets of 20 fires and two of 20
 * zombies from the same prefabs, plus 5 humans.
 */
using UnityEngine;


[System.Serializable]
public class Loading : MonoBehaviour
{
	public GameObject zombie ;
	public GameObject fire;
	public GameObject go;
	public GameObject human;


	// Create the out-of-view pools of fires, zombies and humans
	public virtual void  Start ()
	{
		int i = 0;
		for (; i < 20; i++) {
			// go keeps only the most recent instance.
			go = (GameObject) Instantiate (fire, new Vector3 (-100, -100, -100), Quaternion.identity);
			// Names join the set prefix and the index, so fire1 with 12 becomes fire112.
			go.name = "fire1" + i;
		}


		i = 0;
		for (; i < 20; i++) {
			// Zombies and humans spawn turned 180 degrees about y.
			go = (GameObject) Instantiate (zombie, new Vector3 (-100, -100, -100), Quaternion.Euler (0, 180, 0));
			go.name = "zombie1" + i;
		}


		i = 0;
		for (; i < 20; i++) {
			go = (GameObject) Instantiate (fire, new Vector3 (-100, -100, -100), Quaternion.identity);
			go.name = "fire2" + i;
		}


		i = 0;
		for (; i < 20; i++) {
			go = (GameObject) Instantiate (zombie, new Vector3 (-100, -100, -100), Quaternion.Euler (0, 180, 0));
			go.name = "zombie2" + i;
		}


		i = 0;

		for (; i < 5; i++) {
			go = (GameObject) Instantiate (human, new Vector3 (-100, -100, -100), Quaternion.Euler (0, 180, 0));
			go.name = "human" + i;

		}

	}

	public virtual void  Update ()
	{
	}

	public virtual void  Main ()
	{

	}
}
