/*
 * Runs a drum shop menu. Start seeds the coin balance and drum prices in PlayerPrefs and finds
 * nine scene objects named drum0 to drum8. The index i picks the current drum. The next and prev
 * buttons step i only once the drum has settled at the centre slot, then set a direction flag and
 * refresh the price and button states. Update slides the drums each frame according to that flag.
 * Buying stores ownership, and playing hands the index to the gameplay scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public GameObject totalCoins;

	public Texture2D frame_texture;

	public Texture prev_texture;

	public Texture next_texture;

	public Texture play_texture;

	public Texture locked_texture;

	public GameObject playBtn;

	public GameObject lockedBtn;

	public GameObject noMoneyWarning;

	public GameObject[] drums;

	public int i;

	public bool next;

	public bool prev;

	public int page;

	public GameObject priceLabel;

	public GameObject price;

	public GameObject showAd;

	public virtual void Start()
	{
		// GetInt returns 0 for a missing key, so a zero balance counts as a first run and gets 450
		// coins. A balance spent to exactly zero is topped up the same way.
		if (PlayerPrefs.GetInt("totalCoins") == 0)
			PlayerPrefs.SetInt("totalCoins", 450);
		// Prices are rewritten on every start. Drum 0 is always owned and has no price key, so its
		// label reads 0.
		PlayerPrefs.SetString("ownDrum0", "true");
		PlayerPrefs.SetInt("priceDrum1", 500);
		PlayerPrefs.SetInt("priceDrum2", 2000);
		PlayerPrefs.SetInt("priceDrum3", 5000);
		PlayerPrefs.SetInt("priceDrum4", 7000);
		PlayerPrefs.SetInt("priceDrum5", 7000);
		PlayerPrefs.SetInt("priceDrum6", 10000);
		PlayerPrefs.SetInt("priceDrum7", 10000);
		PlayerPrefs.SetInt("priceDrum8", 10000);
		lockedBtn.SetActive(false);
		price.SetActive(false);
		Screen.sleepTimeout = -1;
		drums = new GameObject[9];
		drums[0] = GameObject.Find("drum0");
		drums[1] = GameObject.Find("drum1");
		drums[2] = GameObject.Find("drum2");
		drums[3] = GameObject.Find("drum3");
		drums[4] = GameObject.Find("drum4");
		drums[5] = GameObject.Find("drum5");
		drums[6] = GameObject.Find("drum6");
		drums[7] = GameObject.Find("drum7");
		drums[8] = GameObject.Find("drum8");
		i = 0;
		next = true;
		page = 0;
	}

	public virtual void Update()
	{
		if (Advertisement.IsReady("rewardedVideo"))
			showAd.SetActive(true);
		else
			showAd.SetActive(false);
		((Text)totalCoins.GetComponent(typeof(Text))).text = PlayerPrefs.GetInt("totalCoins").ToString();
		// With next set, the previous drum slides off left while the current one moves to centre.
		// With prev, the current drum centres and the one after it slides off right. Both move at
		// 5 units per second.
		if (next)
		{
			if (i > 0)
				drums[i - 1].transform.position = Vector3.MoveTowards(drums[i - 1].transform.position, 
				new Vector3(-6.533772f, 2.72f, 0), Time.deltaTime * 5);
			drums[i].transform.position = Vector3.MoveTowards(drums[i].transform.position, 
			new Vector3(1.42f, 2.72f, 0), Time.deltaTime * 5);
		}
		else if (prev)
		{
			drums[i].transform.position = Vector3.MoveTowards(drums[i].transform.position, 
			new Vector3(1.42f, 2.72f, 0), Time.deltaTime * 5);
			drums[i + 1].transform.position = Vector3.MoveTowards(drums[i + 1].transform.position, 
			new Vector3(6.533772f, 2.72f, 0), Time.deltaTime * 5);
		}
	}

	public virtual void prevBtnPressed()
	{
		// Presses are ignored until the current drum is exactly at the centre. Exact equality
		// works because MoveTowards lands on its target.
		if (drums[i].transform.position.Equals(new Vector3(1.42f, 2.72f, 0)) & i > 0)
		{
			i--;
			
			((Text)priceLabel.GetComponent(typeof(Text))).text = PlayerPrefs.GetInt("priceDrum" + i).ToString();
			if (PlayerPrefs.GetString("ownDrum" + i) == "true")
			{
				playBtn.SetActive(true);
				lockedBtn.SetActive(false);
				price.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockedBtn.SetActive(true);
				price.SetActive(true);
			}
			next = false;
			prev = true;
		}
	}

	public virtual void nextBtnPressed()
	{
		if (drums[i].transform.position.Equals(new Vector3(1.42f, 2.72f, 0)) && i < drums.Length - 1)
		{
			i++;
			((Text)priceLabel.GetComponent(typeof(Text))).text = PlayerPrefs.GetInt("priceDrum" + i).ToString();
			if (PlayerPrefs.GetString("ownDrum" + i) == "true")
			{
				playBtn.SetActive(true);
				lockedBtn.SetActive(false);
				price.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockedBtn.SetActive(true);
				price.SetActive(true);
			}
			next = true;
			prev = false;
		}
	}

	public virtual void playBtnPressed()
	{
		// The chosen index reaches the gameplay scene through the "barrel" key.
		PlayerPrefs.SetInt("barrel", i);
		Application.LoadLevel("Game Play");
	}

	public virtual void byDrum()
	{
		// On success the price is deducted and ownership is stored as the string "true", which the
		// navigation methods check.
		if (PlayerPrefs.GetInt("totalCoins") >= PlayerPrefs.GetInt("priceDrum" + i))
		{
			PlayerPrefs.SetInt(
				"totalCoins",
				PlayerPrefs.GetInt("totalCoins") - PlayerPrefs.GetInt("priceDrum" + i));
			PlayerPrefs.SetString("ownDrum" + i, "true");
			((Text)totalCoins.GetComponent(typeof(Text))).text = PlayerPrefs.GetInt("totalCoins").ToString();
			
			playBtn.SetActive(true);
			lockedBtn.SetActive(false);
			price.SetActive(false);
		}
		else
			noMoneyWarning.SetActive(true);
	}

	public virtual void hideNoMoneyWarning()
	{
		noMoneyWarning.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
