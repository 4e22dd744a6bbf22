/*
 * Drives a car-selection menu around the static count, which indexes the car on show. Each frame,
 * Update shows only cars[count] among the first four, sets the five stat sliders to fixed values
 * for that index, and toggles the previous and next buttons at the ends. onButtonPress moves
 * count, shows the matching price object, and chooses between Buttons[0] and Buttons[1] from the
 * PlayerPrefs flag "car"+count. It also switches menus, shows a native ad on Select, and opens the
 * shop on unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class Carselection : MonoBehaviour {
	
	public GameObject[] menus;
	public GameObject[] cars;
	public GameObject[] Buttons;
	public GameObject[] price;
	public GameObject nextButton,previousButton,shop;
	public Slider speedSlider,energySlider,rechargeSlider,accelSlider,agilitySlider;
	public Text CoinsLabel;
	/// <summary>
	/// Static, so other scripts can read the chosen index. Start resets it to 0 each time this
	/// object starts.
	/// </summary>
	public static int count=0;
	public AudioClip clickButton;
	private AudioSource aud;
	
	// Use this for initialization
	void Start () 
	{
		// Buttons[0] shown and Buttons[1] hidden is the state used for an owned car or for car 0.
		Buttons[0].SetActive(true);
		Buttons[1].SetActive(false);
		count = 0;
		CoinsLabel.text = ""+PlayerPrefs.GetInt("Coins");
		aud = GetComponent<AudioSource>();
	}
	void Click()
	{
		aud.PlayOneShot(clickButton);
		
	}
	// Update is called once per frame
	void Update()
	{
        // This only switches to Buttons[0] when the car is owned. Switching back to Buttons[1]
        // happens in onButtonPress.
        if(PlayerPrefs.GetInt("car"+count)==1)
        {
			Buttons[0].SetActive(true);
			Buttons[1].SetActive(false);
		}
		// The bound is fixed at four, so cars needs at least four entries.
		for (int i=0; i<4; i++)
        {
            if(i==count)
            {
                cars[i].SetActive(true);
            }
            else
            {
                cars[i].SetActive(false);
            }
        }
		if (count == 0) {
			// At index 0 only previous is hidden, and at index 3 only next is hidden. Indexes 1
			// and 2 turn those buttons back on.
			previousButton.SetActive(false);
			speedSlider.value = 0.1f;
			energySlider.value = 0.2f;
			rechargeSlider.value = 0.2f;
			accelSlider.value = 0.15f;
			agilitySlider.value = 0.2f;
		} else if (count == 1) {
			previousButton.SetActive(true);
			speedSlider.value = 0.3f;
			energySlider.value = 0.4f;
			rechargeSlider.value = 0.4f;
			accelSlider.value = 0.35f;
			agilitySlider.value = 0.4f;
		}
		else if (count == 2) {
			nextButton.SetActive(true);
			speedSlider.value = 0.68f;
			energySlider.value = 0.67f;
			rechargeSlider.value = 0.67f;
			accelSlider.value = 0.575f;
			agilitySlider.value = 0.68f;
		}
		else if (count == 3) {
			nextButton.SetActive(false);
			speedSlider.value = 1f;
			energySlider.value = 1f;
			rechargeSlider.value = 1f;
			accelSlider.value = 1f;
			agilitySlider.value = 1f;
        }
     
	}
	
	
	//Menu Navigation
	public void onButtonPress(string btn)
	{
		Click();
		if (btn == "Next") {
            
			count++;

            foreach(GameObject g in price)
            {
                g.SetActive(false);
            }

            // price is offset by one. Car 0 has no price object, while car 2, for example, shows
            // price[1].
            if(count>0)
            price[count - 1].SetActive(true);
            if (PlayerPrefs.GetInt("car" + count) == 1)
            {
                Buttons[0].SetActive(true);
                Buttons[1].SetActive(false);
            }
            else
            {
                Buttons[0].SetActive(false);
                Buttons[1].SetActive(true);
            }
		}
	else if (btn == "Previous") {
			
			count--;
            foreach (GameObject g in price)
            {
                g.SetActive(false);
            }

            if (count > 0)
                price[count-1].SetActive(true);

            // Car 0 is treated as owned without checking PlayerPrefs.
            if (count == 0)
            {
                Buttons[0].SetActive(true);
                Buttons[1].SetActive(false);
            }
            else
		    if (PlayerPrefs.GetInt("car"+count)==1)
            {
               			Buttons[0].SetActive(true);
			Buttons[1].SetActive(false);
		        }
            else
            {
                Buttons[0].SetActive(false);
                Buttons[1].SetActive(true);
            }
            
		}
		else if (btn == "Back") {
						menus [0].SetActive (true);
						menus [1].SetActive (false);
		} else if (btn == "Select") {
						menus [2].SetActive (true);
						menus [1].SetActive (false);
			
		
// Selecting a car opens menus[2] and shows the native ad slot named "Native3".
admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250),admob.AdPosition.MIDDLE_LEFT , 0, "YOUR_NATIVE_AD_UNIT_ID_1", "Native3");
		}
		else if (btn == "unlock") {
			shop.SetActive(true);
		}

	
		}
	
	}
