/*
 * Controls the player's barrel: swipes or arrow keys pick one of three lanes, and FixedUpdate
 * pushes it forward while easing its x toward that lane. Fire or humans kill it while it is
 * mortal, and the death sequence saves score, high score and coins to PlayerPrefs before showing
 * stats. Power-ups give a timed shield or bonus points. A kinematic Rigidbody halts all movement,
 * and the PlayerPrefs flag canContinue revives the barrel through continueGame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class DrumMovement : MonoBehaviour
{
    public DrumMovement ()
    {
        // Nine slots; Start indexes this with PlayerPrefs "barrel", so that stored value must be 0
        // to 8.
        barrelTextures = new Texture [9];
    }
    public GameObject drum;
    public GameObject camera_;

    public float lane1;
    public float lane2;
    public float lane3;
    public float current_lane;
    public int current_lane_number;

    public int score;
    public GameObject blast;
    public bool dead;
    public AudioClip bonesSound;
    public  GameObject smoke;
    public GameObject waitingBar;
    public int shieldTime;
    public bool shieldActive;
    public int drumVelocity;
    public GameObject PowerUpTxt;
    public bool mortal;
    public Texture [] barrelTextures;
    public GameObject totalScore;
    public GameObject highScore;
    public GameObject stats;
    public GameObject scoreText;
    public Transform player;

    Vector2 fp;
    Vector2 lp;
    int creditedScore;
    
    public bool swipe_right;
    public bool swipe_left;

    /// <summary>
    /// Finger that already produced a swipe; -1 means none, and it resets when that finger lifts.
    /// </summary>
    public int currFingerID;
    public Quaternion iniRot;


	public virtual void  Start ()
	{
        dead = false;
        swipe_left = false;
        swipe_right = false;

        // Fixed x positions of the left, middle and right lanes; the barrel starts in lane 1.
        lane1 = -3.372674f;
        lane2 = 1.572674f;
        lane3 = 6.872674f;

        current_lane = lane1;
        current_lane_number = 1;
		iniRot = transform.rotation;
        score = 0;
        currFingerID = -1;
        shieldTime = 10;
        shieldActive = false;
        drumVelocity = 20;
        PowerUpTxt = GameObject.FindGameObjectWithTag ("PowerUpTxt");
        mortal = true;

        gameObject.GetComponent<Renderer> ().material.mainTexture = barrelTextures [PlayerPrefs.GetInt ("barrel")];
	}
	
	public virtual void  Update ()
	{

        // Polled every frame; setting this flag to 1 revives the barrel through continueGame.
        if (PlayerPrefs.GetInt ("canContinue") == 1)
            StartCoroutine (continueGame ());
        
		scoreText.GetComponent<Text> ().text = score.ToString ();
		  foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                fp = touch.position;
                lp = touch.position;
            }
            if (touch.phase == TouchPhase.Moved && currFingerID != touch.fingerId) {
                lp = touch.position;
				
                // Example: a touch that began at x=200 and moved to x=185 gives 15 > 10 pixels, a
                // left swipe; the finger is recorded so the same drag can't fire again.
                if (fp.x - lp.x > (10)) {
                    swipe_left = true;
                    currFingerID = touch.fingerId;
                } else if (fp.x - lp.x < -(10)) {
                    swipe_right = true;
                    currFingerID = touch.fingerId;
                }
            }
            if (touch.phase == TouchPhase.Ended) {
                currFingerID = -1;
            }
        }

        // Lanes step by one per key release or swipe; moving right from lane 3 or left from lane 1
        // does nothing.
        if (Input.GetKeyUp (KeyCode.RightArrow) || swipe_right == true) {
            swipe_right = false;
			// When we swipe right we want to update our position to the next lane
            if (current_lane_number == 1) {
                current_lane_number++;
                current_lane = lane2;
            } else if (current_lane_number == 2) {
                current_lane_number++;
                current_lane = lane3;
            } else if (current_lane_number == 3) {
            }
        }

        if (Input.GetKeyUp (KeyCode.LeftArrow) || swipe_left == true) {
            swipe_left = false;

            if (current_lane_number == 1) {
            } else if (current_lane_number == 2) {
                current_lane_number--;
                current_lane = lane1;
            } else if (current_lane_number == 3) {
                current_lane_number--;
                current_lane = lane2;
            }
        }

        

	}
	
	public virtual void  FixedUpdate ()
	{
		// Set the velocity to a constant number
		if (drum.GetComponent<Rigidbody>().isKinematic == false) {
            drum.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, drumVelocity);
            // Each physics step closes 10*deltaTime of the gap to the target lane; with a 0.02 s
            // step that is 20%, so x glides into the lane instead of snapping.
            transform.position = Vector3.Lerp(transform.position, new Vector3(current_lane, transform.position.y, transform.position.z), 10 * Time.deltaTime);
        }
		if (Input.GetKeyDown ("space")) {
		}
	}
	
	public virtual void  LateUpdate ()
	{
	}
	
	public virtual IEnumerator  OnTriggerEnter (Collider other)
	{
        // dead blocks a second hit from restarting this sequence, and while mortal is false
        // (shield or continue grace) hazards are ignored entirely.
        if ((other.gameObject.tag == "Fire" || other.gameObject.tag == "Human") && (dead == false) && mortal == true)
        {
            dead = true;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
			ShakeCamera shakeCamera = (ShakeCamera) GameObject.FindGameObjectWithTag ("MainCamera").GetComponent ("ShakeCamera");
			shakeCamera.enabled = true;
			shakeCamera.shake = 2;
            yield return new WaitForSeconds (1);
            Instantiate (blast, gameObject.transform.position, Quaternion.identity);
            yield return new WaitForSeconds (2);
            PlayerPrefs.SetInt ("Player Score", score);
            if (PlayerPrefs.GetInt("heighestScore") == 0 || PlayerPrefs.GetInt("heighestScore") <= score)
            {
                PlayerPrefs.SetInt("heighestScore", score);
            }
			totalScore.GetComponent<Text>().text=score.ToString();
			highScore.GetComponent<Text>().text=PlayerPrefs.GetInt("heighestScore").ToString();
            // Coins grow by the run's score, including any bonus points, less what an earlier death
            // of this run (before a continue) already added.
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + score - creditedScore);
            // Example: dying at 50 adds 50 coins; after a continue, dying at 80 adds only 30.
            creditedScore = score;
			stats.gameObject.SetActive(true);
        }

        // Checked apart from the death test, so a zombie hit plays the bone sound even while
        // shielded or dead.
        if (other.gameObject.tag == "Zombie") {
            GetComponent<AudioSource> ().clip = bonesSound;
            GetComponent<AudioSource> ().Play ();
        }
	}
	
	public virtual IEnumerator  OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "PowerUp") {

            // Integer Random.Range excludes 10: 0–3 (4 in 10) gives a shield, 4–8 (5 in 10) gives
            // 0 to 19 bonus points, and 9 does nothing; a shield roll while already invulnerable
            // also does nothing.
            int rand = Random.Range(0, 10);
            if (rand >= 0 && rand <= 3 && mortal == true)
            {
                mortal = false;
                shieldActive = true;
                SetDrumAlpha(0.3f);
                drumVelocity = 45;
                // The shield spans shieldTime in total: 7 s at speed 45, then 3 s of blinking (6 ×
                // 0.5 s) at normal speed before mortal is restored.
                yield return new WaitForSeconds(shieldTime - 3);
                drumVelocity = 20;
                shieldActive = false;
                SetDrumAlpha(1);

                for (int blink = 0; blink < 6; blink++)
                {
                    yield return new WaitForSeconds(0.25f);
                    SetDrumAlpha(0.3f);
                    yield return new WaitForSeconds(0.25f);
                    SetDrumAlpha(1);
                }

                mortal = true;
            }
            else if (rand > 3 && rand < 9)
            {
                int bonusZombies = Random.Range(0, 20);
                score = score + bonusZombies;
                PowerUpTxt.GetComponent<GUIText>().text = bonusZombies.ToString() + " +";
                PowerUpTxt.active = false;
                PowerUpTxt.active = true;
            }   
		}
	}
	
	public virtual void  restart ()
	{
		Application.LoadLevel ("Game Play");
		
	}
	
	public virtual void  home ()
	{
		Application.LoadLevel ("MainMenu");
	}

	public virtual IEnumerator  continueGame ()
	{
        // Cleared before anything else so Update does not start a second copy of this coroutine
        // next frame.
        PlayerPrefs.SetInt("canContinue",0);
		stats.gameObject.SetActive (false);
		
		// Hides the stats panel and lets physics move the barrel again, with 3 s of invulnerable
		// blinking (6 × 0.5 s) as grace.
		dead = false;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        mortal = false;
		SetDrumAlpha (1);

		for (int blink = 0; blink < 6; blink++) {
			yield return new WaitForSeconds (0.25f);
			SetDrumAlpha (0.3f);
			yield return new WaitForSeconds (0.25f);
			SetDrumAlpha (1);
		}

        mortal = true;
	}

	private void SetDrumAlpha (float alpha)
	{
		// Color is a struct, so the copy is changed and then assigned back to take effect.
		Color drumColor = gameObject.GetComponent<Renderer> ().material.color;
		drumColor.a = alpha;
		gameObject.GetComponent<Renderer> ().material.color = drumColor;
	}
		
	public virtual void  Main ()
	{
	}
}
