/*
 * Runs a car showroom where the player browses cars by swipe or arrow keys, buys them with saved
 * coins and picks one to drive. Awake hides every car and shows the saved choice. Each frame
 * Update refreshes the purchase flags, coin balance and car details, then routes taps or keys.
 * OnGUI draws the Buy and Select buttons and opens confirmation windows through bool flags.
 * Ownership is stored as "Buyed"+index and coins as "SavedCoins" in PlayerPrefs. The shown car
 * index lives in the static CurrentCar.currCar, so it survives scene loads.
 */
using UnityEngine;

public class SelectCar : Cars
{
	public float maxSwipeTime = 5;
	float comfortZoneHorizontalSwipe = 50;
	float minSwipeDistance = 10;

	public GUISkin skin;
	public GUIText coins_var;
	public GUIText carName, carName_var;
	public GUIText priceText, price_var;
	public GUIText psText, ps_var;
	public GUITexture ok;

	public GameObject[] cars;
	bool[] buyed;
	bool showBuyButton = false,
		 cantBuyMessage = false, canBuyMessage = false, cantSelect = false, subtractCoins = false, selectCar = false, selectCarGUI = true;

	int score, deltaScore, newBalance;

	float startTime;

	Vector2 startPos;

	bool allowGoRight = true, allowGoLeft = true;
	/// <summary>
	/// Given in the 800x480 design space, like every rect that goes through ResizeGUI.
	/// </summary>
	public Rect windowRects = new Rect((800 - 270) / 2, 480 / 2 , 400, 0);
	// The selected cars kept alive from an earlier visit to this scene, which holds its own copies.
	static System.Collections.Generic.List<GameObject> keptCars = new System.Collections.Generic.List<GameObject>();

	float nativeWidth = 800;
	float nativeHeight = 480;

	void Awake()
	{
		coins_var.material.color = Color.green;
		foreach (GameObject g in cars)
		{
			g.SetActive(false);
		}

		// ShowCar hides cars[CurrentCar.currCar] first, so the static index kept from a previous
		// visit must still be a valid index into this scene's array.
		ShowCar(PlayerPrefs.GetInt("SelectedCar"));
		// On a revisit, the objects kept from earlier are destroyed and replaced by this scene's
		// copy of the saved car. That copy is itself kept alive through the next load.
		if (keptCars.Count > 0)
		{
			foreach (GameObject g in keptCars)
				Destroy(g);
			keptCars.Clear();
			keptCars.Add(cars[PlayerPrefs.GetInt("SelectedCar")]);
			DontDestroyOnLoad(keptCars[0]);
		}
	}

	void Start()
	{
		// Car 0 is marked as bought whenever it is the shown car, so it never needs purchasing.
		if (CurrentCar.currCar == 0)
		{
			PlayerPrefs.SetInt("Buyed" + CurrentCar.currCar, 1);
		}

		// On an 800-pixel-wide screen this gives 32 for the balance, 40 for the details and 16
		// (800/48 truncated) for the GUI skin.
		coins_var.fontSize = Screen.width / 25;
		carName.fontSize = Screen.width / 20;
		carName_var.fontSize = Screen.width / 20;
		priceText.fontSize = Screen.width / 20;
		price_var.fontSize = Screen.width / 20;
		psText.fontSize = Screen.width / 20;
		ps_var.fontSize = Screen.width / 20;
		skin.button.fontSize = Screen.width / 48;
		skin.label.fontSize = Screen.width / 48;
		skin.window.fontSize = Screen.width / 48;
	}

	void Update()
	{

		// CarDetails runs here before OnGUI, which reads price and carModel. BuyBoolArray resets
		// showBuyButton from the stored ownership every frame.
		BuyBoolArray();
		Swipe();
		Points();
		CarDetails();
		if(Application.platform == RuntimePlatform.Android)
		{
			TouchCtrl();
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor ||
		        Application.platform == RuntimePlatform.WindowsWebPlayer ||
		        Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			Keyboard();
		}
	}

	void Keyboard()
	{
		if (Input.GetKeyDown(KeyCode.RightArrow))
			NextCar();
		if (Input.GetKeyDown(KeyCode.LeftArrow))
			PreviousCar();
	}

	void TouchCtrl()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				if (ok.HitTest(touch.position))
				{
					// A Unity object tests false once destroyed, so taps are ignored if the shown
					// car object is gone.
					if (cars[CurrentCar.currCar])
					{
						if (!showBuyButton)
						{
							selectCar = true;
						}
						else
						{
							cantSelect = true;
						}
					}
				}
			}
		}
	}

	void OnGUI()
	{
		GUI.skin = skin;
		if (showBuyButton)
		{
			if (GUI.Button(ResizeGUI(new Rect(250, 15, 300, 50)), "Buy for " + price + " Coins"))
			{
				audio.Play();
				// Example: with 20000 coins and a price of 30000, the insufficient-coins window
				// opens and asks for 10000 more.
				if (score < price)
				{
					cantBuyMessage = true;
				}
				else if (score >= price)
				{
					canBuyMessage = true;
				}
			}
		}
		// The three cases are: selected and owned shows the ok texture with no Select button;
		// owned but not selected shows Select; not owned shows neither.
		if (PlayerPrefs.GetInt("SelectedCar") == CurrentCar.currCar && PlayerPrefs.GetInt("Buyed" + CurrentCar.currCar) == 1)
		{
			ok.enabled = true;
			selectCar = false;
			selectCarGUI = false;
		}
		else if (PlayerPrefs.GetInt("Buyed" + CurrentCar.currCar) == 1)
		{
			ok.enabled = false;
			selectCarGUI = true;
		}
		else
		{
			ok.enabled = false;
			selectCarGUI = false;
		}
		if (selectCarGUI)
		{
			if (GUI.Button(ResizeGUI(new Rect(250, 0, 300, 50)), "Select Car"))
			{
				audio.Play();
				if (!showBuyButton)
				{
					selectCar = true;
				}
				else
				{
					cantSelect = true;
				}
			}
		}

		if (cantBuyMessage)
		{
			CantBuyWindow();
		}
		if (canBuyMessage)
		{
			BuyMessageWindow();
		}
		if (cantSelect)
		{
			CantSelect();
		}
		if (selectCar)
		{
			SelectCarWindow();
		}
	}

	void CantBuyWindow()
	{
		GUILayout.Window(0, ResizeGUI(windowRects), CantBuyMessage, "Insufficient coins");
	}

	void CantBuyMessage(int windowID)
	{
		deltaScore = price - score;
		GUILayout.Label("You can't buy the car, because you don't have enough Coins to buy it.\nIf you want to buy the car, collect " + deltaScore + " Coins!\n");
		if (GUILayout.Button("Ok", GUILayout.Height(30)))
		{
			audio.Play();
			cantBuyMessage = false;
		}
	}

	void BuyMessageWindow()
	{
		GUILayout.Window(1, ResizeGUI(windowRects), BuyMessage, "Are you Sure?");
	}

	void BuyMessage(int windowID)
	{
		GUILayout.Label("Are you sure, that you want to buy the " + carModel + " for " + price + " Coins ?\n");
		if (GUILayout.Button("Yes", GUILayout.Height(40)))
		{
			audio.Play();
			PlayerPrefs.SetInt("Buyed" + CurrentCar.currCar, 1);
			// Example: 40000 coins minus a 30000 price gives newBalance 10000, which Points then
			// saves.
			newBalance = score - price;
			showBuyButton = false;
			canBuyMessage = false;
			subtractCoins = true;
		}
		else if (GUILayout.Button("No", GUILayout.Height(40)))
		{
			audio.Play();
			canBuyMessage = false;
			subtractCoins = false;
			showBuyButton = true;
		}
	}

	void CantSelect()
	{
		GUILayout.Window(2, ResizeGUI(windowRects), CantSelectMessage, "You can't Select");
	}

	void CantSelectMessage(int windowsID)
	{
		GUILayout.Label("You can't select the Car, because you didn't buy it\n");
		if (GUILayout.Button("Ok", GUILayout.Height(50)))
		{
			audio.Play();
			cantSelect = false;
		}
	}

	void SelectCarWindow()
	{
		GUILayout.Window(1, ResizeGUI(windowRects), SelectCarMessage, "Select this car?");
	}

	void SelectCarMessage(int windowsID)
	{
		GUILayout.Label("Are you sure, that you want to select this car ?\n\n");
		if (GUILayout.Button("Yes", GUILayout.Height(40)))
		{
			audio.Play();
			// Only the index is stored; the chosen object itself is kept alive below.
			PlayerPrefs.SetInt("SelectedCar", CurrentCar.currCar);
			// Keeps the chosen car object alive when another scene loads, until this scene loads again.
			keptCars.Add(cars[CurrentCar.currCar]);
			DontDestroyOnLoad(cars[CurrentCar.currCar]);
			selectCar = false;
		}
		else if (GUILayout.Button("No", GUILayout.Height(40)))
		{
			audio.Play();
			selectCar = false;
		}
	}

	void NextCar()
	{
		ShowCar(CurrentCar.currCar + 1);
	}
   
	void PreviousCar()
	{
		ShowCar(CurrentCar.currCar - 1);
	}

	void ShowCar(int carNum)
	{
		// Wraps around at both ends; with three cars, 3 becomes 0 and -1 becomes 2.
		if (carNum >= cars.Length)
		{
			carNum = 0;
		}
		else if (carNum < 0)
		{
			carNum = cars.Length - 1;
		}    
		cars[CurrentCar.currCar].SetActive(false);
		CurrentCar.currCar = carNum;
		cars[CurrentCar.currCar].SetActive(true);
	}

	void Points()
	{
		score = PlayerPrefs.GetInt("SavedCoins");
		coins_var.text = score.ToString();
		// From a confirmed purchase on, newBalance is written to SavedCoins every frame until the
		// "No" button clears subtractCoins.
		if (subtractCoins)
		{
			coins_var.text = newBalance.ToString();
			PlayerPrefs.SetInt("SavedCoins", newBalance);
		}
	}

	void CarDetails()
	{
		// Only indexes 0 to 2 have details; any other index keeps the values from the last matched
		// case.
		switch (CurrentCar.currCar)
		{
		case 0:
			carModel = "Duplex";
			price = 0;
			ps = 150;
			break;
		case 1:
			carModel = "Jamarrow";
			price = 30000;
			ps = 260;
			break;
		case 2:
			carModel = "Repto";
			price = 100000;
			ps = 320;
			break;
		}
		carName_var.text = carModel;
		price_var.text = price.ToString();
		ps_var.text = ps.ToString();
	}

	void BuyBoolArray()
	{
		if (PlayerPrefs.GetInt("Buyed" + CurrentCar.currCar) == 1)
		{
			selectCarGUI = true;
			showBuyButton = false;
		}
		else if (PlayerPrefs.GetInt("Buyed" + CurrentCar.currCar) == 0)
		{
			showBuyButton = true;
		}
	}


	void Swipe()
	{
		// Only the first touch counts. Its start position and time are recorded on Began, then
		// judged on Ended.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				{
					startPos = touch.position;
					startTime = Time.time;
					break;
				}
			case TouchPhase.Ended:
				{
					float elapsedTime = Time.time - startTime;
					float currentSwipeDist = (touch.position - startPos).magnitude;
					// A swipe needs under 50 pixels of vertical drift, under maxSwipeTime seconds
					// and over 10 pixels of travel. For example, (100,200) to (300,230) moves 30
					// pixels vertically and about 202 in all, rightward, so NextCar runs.
					if ((Mathf.Abs(touch.position.y - startPos.y) < comfortZoneHorizontalSwipe) && (elapsedTime < maxSwipeTime) && (currentSwipeDist > minSwipeDistance))
					{
						if ((Mathf.Sign(touch.position.x - startPos.x) < 0) && (allowGoLeft))
						{							
							PreviousCar();
						}
					}
					if ((Mathf.Abs(touch.position.y - startPos.y) < comfortZoneHorizontalSwipe) && (elapsedTime < maxSwipeTime) && (currentSwipeDist > minSwipeDistance))
					{
						if ((Mathf.Sign(touch.position.x - startPos.x) > 0) && (allowGoRight))
						{
							NextCar();
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Scales each axis separately from the 800x480 design size to the screen. For example,
	/// Rect(250,15,300,50) on a 1600x960 screen becomes (500,30,600,100).
	/// </summary>
	Rect ResizeGUI(Rect _rect)
	{
		float wRatio = _rect.width / nativeWidth;
		float wResized = wRatio * Screen.width;
		float hRatio = _rect.height / nativeHeight;
		float hResized = hRatio * Screen.height;
		float xRatio = _rect.x / nativeWidth;
		float xResized = xRatio * Screen.width;
		float yRatio = _rect.y / nativeHeight;
		float yResized = yRatio * Screen.height;
		return new Rect(xResized, yResized, wResized, hResized);
	}

	/// <summary>
	/// A static index shared by every SelectCar that keeps its value across scene loads.
	/// </summary>
	public struct CurrentCar { public static int currCar; };
}
