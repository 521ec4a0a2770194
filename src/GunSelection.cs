/*
 * Drives a gun-selection screen with eight carousel slots. NextGun and PrevGun move the slot index
 * gunIndex, which picks six stat bars and a displayed price from parallel arrays. SelectThisGun
 * sends the current slot to a per-gun handler. Ownership and money live in PlayerPrefs under the
 * keys gunUnlockedN and totalMoney, and the equipped gun is written both to the static selectedGun
 * and to currentGunSelected. Each handler either spends money to unlock, equips a gun already
 * owned, or hands off to AdManager.BuyItem; the first two paths then start play through
 * ButtonCanvasEvents.LoadGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour
{
	public GameObject content;
	/// <summary>
	/// Static, so the choice outlives this component and can be read without a reference; it is set
	/// only on the unlock and equip paths of the handlers.
	/// </summary>
	public static int selectedGun;
	public Text totalMoneyTxt;
	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static GunSelection _instance;
	public GameObject energyBarParticle,refillPopUp;
	public GameObject euipBtnAnimation;
	public GameObject nextBtnAnimation;
	/// <summary>
	/// Indexed by gunIndex in every handler, where the matching entry is set to "Equiped".
	/// </summary>
	public Text[] allEquipTexts;
	/// <summary>
	/// Amounts charged by the purchase handlers, indexed by gunIndex and filled in the Inspector.
	/// The on-screen price comes from prices instead, so both must be edited together to stay
	/// matching. Gun8Selection reads index 8, so this array needs at least nine entries.
	/// </summary>
	public int[] allCosts;
	/// <summary>
	/// Carousel slot 0 to 7 while browsing, because Next and Prev clamp it. Each handler overwrites
	/// it with its own number, so Gun8Selection leaves it at 8.
	/// </summary>
	private int gunIndex;

	[SerializeField]
	private Image _power;
	[SerializeField]
	private Image _damage;
	[SerializeField]
	private Image _range;
	[SerializeField]
	private Image _accuracy;
	[SerializeField]
	private Image _magazine;
	[SerializeField]
	private Image _mobility;

	[SerializeField]
	private Transform _guns;

	[SerializeField]
	private Text _price;


	/// <summary>
	/// Six parallel stat tables with one entry per slot 0 to 7, each used directly as an
	/// Image.fillAmount fraction. FillGunValues indexes all of them, and prices, with the same
	/// gunIndex, so adding a slot means extending every table.
	/// </summary>
	private float[] powerVals = new float[]{0.2f, 0.47f, 0.24f, 0.22f, 0.32f, 0.48f, 0.59f, 0.69f};
	private float[] damageVals = new float[]{0.35f, 0.33f, 0.36f, 0.42f, 0.44f, 0.44f, 0.62f, 0.62f};
	private float[] rangeVals = new float[]{0.1f, 0.15f, 0.14f, 0.18f, 0.29f, 0.55f, 0.55f, 0.7f};
	private float[] accuracyVals = new float[]{0.3f, 0.31f, 0.3f, 0.35f, 0.42f, 0.5f, 0.56f, 0.7f};
	private float[] magazineVals = new float[]{0.22f, 0.5f, 0.24f, 0.22f, 0.39f, 0.52f, 0.59f, 0.72f};
	private float[] mobilityVals = new float[]{0.25f, 0.28f, 0.32f, 0.3f, 0.4f, 0.49f, 0.6f, 0.75f};
	/// <summary>
	/// Displayed prices per slot; slot 0 costs nothing and its price panel is hidden.
	/// </summary>
	private int[] prices = new int[]{0, 5000, 25000, 50000, 100000, 150000, 250000, 300000};

	void Start()
	{
		_instance = this;
		// Slot 0 is marked owned on every load, so the default gun is always available.
		PlayerPrefs.SetString("gunUnlocked0","unlocked");
		// GetInt returns 0 for a missing key, so a new player sees 0.
		totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
		// 0 doubles as "never saved", because GetFloat also returns 0 for a missing key; a saved
		// offset of exactly 0 is not restored, and the content keeps its layout position.
		if(PlayerPrefs.GetFloat("CurrentPosition")!=0)
		{
			content.transform.localPosition = new Vector3 (PlayerPrefs.GetFloat ("CurrentPosition"), content.transform.localPosition.y, content.transform.localPosition.z);
		}
		MainMenu.currentSceneLoaded = Application.loadedLevelName;
		// A missing key also reads as 0, so a fresh install enters the tutorial:
		// currentGunSelected is set to 10 and the equip hint is shown.
		if(PlayerPrefs.GetInt("showTutorial") == 0)
		{
			PlayerPrefs.SetInt("currentGunSelected",10);
			print ("show tutorial now");
			euipBtnAnimation.SetActive(true);
		}
		// The ad manager may be absent in this scene, so its calls are guarded by Unity's null
		// check.
		if(AdManager.instance){
			AdManager.instance.RunActions(AdManager.PageType.Upgrade, LevelSelection.selectedLevel);
		}
		// gunIndex is still 0 here, so the first slot's stats are shown.
		FillGunValues();

	}

    private void Update()
    {
		// Saves the scroll offset every frame so that Start can restore it on the next visit.
		if (content.gameObject != null)
			PlayerPrefs.SetFloat ("CurrentPosition", content.transform.localPosition.x);
		// Runs after any FillGunValues call and wins: an owned slot never shows its price, even
		// where FillGunValues turned the panel on.
		if(PlayerPrefs.GetString("gunUnlocked" + gunIndex) == "unlocked")
		{
			_price.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			_price.transform.parent.gameObject.SetActive(true);
		}
    }

	/// <summary>
	/// Writes slots 1 through 8 only; slot 0 keeps the value Start gives it.
	/// </summary>
	void UnlockAllGuns()
	{
		PlayerPrefs.SetString("gunUnlocked1", "unlocked");
		PlayerPrefs.SetString("gunUnlocked2", "unlocked");
		PlayerPrefs.SetString("gunUnlocked3", "unlocked");
		PlayerPrefs.SetString("gunUnlocked4", "unlocked");
		PlayerPrefs.SetString("gunUnlocked5", "unlocked");
		PlayerPrefs.SetString("gunUnlocked6", "unlocked");
		PlayerPrefs.SetString("gunUnlocked7", "unlocked");
		PlayerPrefs.SetString("gunUnlocked8", "unlocked");
	}

    /// <summary>
    /// Mirror of UnlockAllGuns for slots 1 through 8; slot 0 is set back to unlocked by the next
    /// Start.
    /// </summary>
    void LockAllGuns()
    {
        PlayerPrefs.SetString("gunUnlocked1", "locked");
        PlayerPrefs.SetString("gunUnlocked2", "locked");
        PlayerPrefs.SetString("gunUnlocked3", "locked");
        PlayerPrefs.SetString("gunUnlocked4", "locked");
        PlayerPrefs.SetString("gunUnlocked5", "locked");
        PlayerPrefs.SetString("gunUnlocked6", "locked");
        PlayerPrefs.SetString("gunUnlocked7", "locked");
        PlayerPrefs.SetString("gunUnlocked8", "locked");
    }


    /// <summary>
    /// Slot 0 is free, so there is no money check. On the first tutorial pass it swaps the equip
    /// hint for the next hint and stores showTutorial 1 before equipping.
    /// </summary>
    public void Gun0Selection()
    {
        Debug.Log(" selectedGun " + selectedGun);
        if (PlayerPrefs.GetInt("showTutorial") == 0)
		{
			euipBtnAnimation.SetActive(false);
			nextBtnAnimation.SetActive(true);
			PlayerPrefs.SetInt("showTutorial",1);
		}
        selectedGun = 0;
		gunIndex=0;
        PlayerPrefs.SetInt("currentGunSelected", 0);
        PlayerPrefs.SetString("gunUnlocked0", "unlocked");
		allEquipTexts[gunIndex].text = "Equiped";

		// Read after the block above may have set it, so the tutorial pass also reaches LoadGame
		// in this same call, as does every later call.
		if(PlayerPrefs.GetInt("showTutorial") ==1)
		{
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
    }


    /// <summary>
    /// Three-way flow that Gun2 to Gun8 repeat for their own slots: buy if affordable and not
    /// owned, else equip if owned, else hand off to AdManager. With totalMoney 6000 and allCosts[1]
    /// 5000, the gun is unlocked, money drops to 1000, the gun is equipped and the game loads.
    /// </summary>
    public void Gun1Selection()
    {
		Debug.Log("before Gun1Selection "+ PlayerPrefs.GetString("gunUnlocked1")+" selectedGun " +selectedGun);
		gunIndex=1;

      // The not-owned test keeps an owned gun from being charged again; an owned gun falls through
      // to the equip branch.
      if(PlayerPrefs.GetInt("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked1") != "unlocked")
        {
            PlayerPrefs.SetString("gunUnlocked1", "unlocked");
            selectedGun = 1;
            PlayerPrefs.SetInt("currentGunSelected", 1);
             // Re-reads the stored total before subtracting; the >= check above keeps the result
             // from going below zero.
             PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-allCosts[gunIndex]);
			totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log("UnlockGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
        }
        else if (PlayerPrefs.GetString("gunUnlocked1") == "unlocked")
        {
			selectedGun = 1;
			PlayerPrefs.SetInt("currentGunSelected",1);
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log(" Select UnlockedGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
        }
        else if(AdManager.instance){
			AdManager.instance.BuyItem(1,true,gameObject);
        }
		Debug.Log("after "+ PlayerPrefs.GetString("gunUnlocked1"));
		Debug.Log(" selectedGun " + selectedGun);
    }


    /// <summary>
    /// Same flow as Gun1Selection for slot 2.
    /// </summary>
    public void Gun2Selection()
    {
		Debug.Log("before Gun2Selection "+ PlayerPrefs.GetString("gunUnlocked2"));
		gunIndex=2;

		if(PlayerPrefs.GetInt("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked2") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked2", "unlocked");
			selectedGun = 2;
			PlayerPrefs.SetInt("currentGunSelected", 2);
			PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-allCosts[gunIndex]);
			totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log("UnlockGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else if (PlayerPrefs.GetString("gunUnlocked2") == "unlocked")
		{
			selectedGun = 2;
			PlayerPrefs.SetInt("currentGunSelected",2);
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log(" Select UnlockedGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else{
			Debug.Log("ShowInapp");
			if(AdManager.instance){
				AdManager.instance.BuyItem(1,true,gameObject);
			}
		}
		Debug.Log("after "+ PlayerPrefs.GetString("gunUnlocked2"));
		Debug.Log(" selectedGun " + selectedGun);
    }


    /// <summary>
    /// Same flow as Gun1Selection for slot 3.
    /// </summary>
    public void Gun3Selection()
    {
		Debug.Log("before Gun3Selection "+ PlayerPrefs.GetString("gunUnlocked3"));
		gunIndex=3;

		if(PlayerPrefs.GetInt("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked3") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked3", "unlocked");
			selectedGun = 3;
			PlayerPrefs.SetInt("currentGunSelected", 3);
			PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-allCosts[gunIndex]);
			totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log("UnlockGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else if (PlayerPrefs.GetString("gunUnlocked3") == "unlocked")
		{
			selectedGun = 3;
			PlayerPrefs.SetInt("currentGunSelected",3);
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log(" Select UnlockedGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else{
			Debug.Log("Show Inapp");
			if(AdManager.instance){
				AdManager.instance.BuyItem(1,true,gameObject);
			}
		}
		Debug.Log("after "+ PlayerPrefs.GetString("gunUnlocked3"));
		Debug.Log(" selectedGun " + selectedGun);
    }


    /// <summary>
    /// Same flow as Gun1Selection for slot 4.
    /// </summary>
    public void Gun4Selection()
    {
		Debug.Log("before Gun4Selection "+ PlayerPrefs.GetString("gunUnlocked4"));
		gunIndex=4;

		if(PlayerPrefs.GetInt("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked4") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked4", "unlocked");
			selectedGun = 4;
			PlayerPrefs.SetInt("currentGunSelected", 4);
			PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-allCosts[gunIndex]);
			totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log("UnlockGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else if (PlayerPrefs.GetString("gunUnlocked4") == "unlocked")
		{
			selectedGun = 4;
			PlayerPrefs.SetInt("currentGunSelected",4);
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log(" Select UnlockedGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else{
			if(AdManager.instance){
				AdManager.instance.BuyItem(1,true,gameObject);
			}
		}
		Debug.Log("after "+ PlayerPrefs.GetString("gunUnlocked4"));
		Debug.Log(" selectedGun " + selectedGun);
    }
    
    /// <summary>
    /// Reached from SelectThisGun at carousel slot 5, yet it sets gunIndex to 6 and uses key
    /// gunUnlocked6, allCosts[6] and allEquipTexts[6].
    /// </summary>
    public void Gun6Selection()
    {
		Debug.Log("before Gun6Selection "+ PlayerPrefs.GetString("gunUnlocked6"));
		gunIndex=6;

		if(PlayerPrefs.GetInt("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked6") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked6", "unlocked");
			selectedGun = 6;
			PlayerPrefs.SetInt("currentGunSelected", 6);
			PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-allCosts[gunIndex]);
			totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log("UnlockGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else if (PlayerPrefs.GetString("gunUnlocked6") == "unlocked")
		{
			selectedGun = 6;
			PlayerPrefs.SetInt("currentGunSelected",6);
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log(" Select UnlockedGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else{
			if(AdManager.instance){
				AdManager.instance.BuyItem(1,true,gameObject);
			}
		}
		Debug.Log("after "+ PlayerPrefs.GetString("gunUnlocked6"));
		Debug.Log(" selectedGun " + selectedGun);
    }


    /// <summary>
    /// Reached at carousel slot 6 and works on index 7 and key gunUnlocked7.
    /// </summary>
    public void Gun7Selection()
    {
		Debug.Log("before Gun7Selection "+ PlayerPrefs.GetString("gunUnlocked7"));
		gunIndex=7;

		if(PlayerPrefs.GetInt("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked7") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked7", "unlocked");
			selectedGun = 7;
			PlayerPrefs.SetInt("currentGunSelected", 7);
			PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-allCosts[gunIndex]);
			totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log("UnlockGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else if (PlayerPrefs.GetString("gunUnlocked7") == "unlocked")
		{
			selectedGun = 7;
			PlayerPrefs.SetInt("currentGunSelected",7);
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log(" Select UnlockedGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else{
			if(AdManager.instance){
				AdManager.instance.BuyItem(1,true,gameObject);
			}
		}
		Debug.Log("after "+ PlayerPrefs.GetString("gunUnlocked7"));
		Debug.Log(" selectedGun " + selectedGun);
    }


    /// <summary>
    /// Reached at carousel slot 7 and works on index 8 and key gunUnlocked8. After it runs,
    /// gunIndex is 8, outside the 0 to 7 range of the stat tables.
    /// </summary>
    public void Gun8Selection()
    {
		Debug.Log("before Gun8Selection "+ PlayerPrefs.GetString("gunUnlocked8"));
		gunIndex=8;

		if(PlayerPrefs.GetInt("totalMoney") >= allCosts[gunIndex] && PlayerPrefs.GetString("gunUnlocked8") != "unlocked")
		{
			PlayerPrefs.SetString("gunUnlocked8", "unlocked");
			selectedGun = 8;
			PlayerPrefs.SetInt("currentGunSelected", 8);
			PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")-allCosts[gunIndex]);
			totalMoneyTxt.text=PlayerPrefs.GetInt("totalMoney").ToString();
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log("UnlockGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else if (PlayerPrefs.GetString("gunUnlocked8") == "unlocked")
		{
			selectedGun = 8;
			PlayerPrefs.SetInt("currentGunSelected",8);
			allEquipTexts[gunIndex].text = "Equiped";
			Debug.Log(" Select UnlockedGun "+selectedGun);
			GetComponent<ButtonCanvasEvents>().LoadGame();
		}
		else{
			if(AdManager.instance){
				AdManager.instance.BuyItem(1,true,gameObject);
			}
		}
		Debug.Log("after "+ PlayerPrefs.GetString("gunUnlocked8"));
		Debug.Log(" selectedGun " + selectedGun);
    }

	/// <summary>
	/// Clamping keeps the last slot in place on further presses. The strip then slides to x =
	/// gunIndex × -150 over one second, so slot 3 lands at -450.
	/// </summary>
	public void NextGun()
	{
		gunIndex+=1;
		gunIndex = Mathf.Clamp(gunIndex, 0, 7);
		FillGunValues();
		Debug.Log("Nxt gunIndex "+ gunIndex);
		iTween.MoveTo(_guns.gameObject, iTween.Hash("x", gunIndex * (-150), "time", 1));
	}

	/// <summary>
	/// Updates the six bars and the price for gunIndex. The price panel it shows is hidden again by
	/// Update when that slot is already owned.
	/// </summary>
	void FillGunValues()
	{
		_power.fillAmount = powerVals[gunIndex];
		_damage.fillAmount = damageVals[gunIndex];
		_range.fillAmount = rangeVals[gunIndex];
		_accuracy.fillAmount = accuracyVals[gunIndex];
		_magazine.fillAmount = magazineVals[gunIndex];
		_mobility.fillAmount = mobilityVals[gunIndex];

		if(gunIndex == 0)
			_price.transform.parent.gameObject.SetActive(false);
		else
		{
			_price.transform.parent.gameObject.SetActive(true);
			_price.text = prices[gunIndex].ToString();
		}
	}

	/// <summary>
	/// Mirror of NextGun, clamped at slot 0, using the same -150 step per slot.
	/// </summary>
	public void PrevGun()
	{
		gunIndex-=1;
		gunIndex = Mathf.Clamp(gunIndex, 0, 7);
		FillGunValues();
		Debug.Log("Prev gunIndex "+ gunIndex);
		iTween.MoveTo(_guns.gameObject, iTween.Hash("x", gunIndex * (-150), "time", 1));
	}

	/// <summary>
	/// Slots 0 to 4 call the handler with the same number, and slots 5, 6 and 7 call Gun6, Gun7 and
	/// Gun8Selection. The handler then overwrites gunIndex, so choosing slot 5 leaves gunIndex at
	/// 6. Any index outside 0 to 7 does nothing.
	/// </summary>
	public void SelectThisGun()
	{
		Debug.Log("gunIndex "+gunIndex);
		Debug.Log("totalMoney "+ PlayerPrefs.GetInt("totalMoney"));
		switch(gunIndex)
		{
		case 0:
			Gun0Selection();
			break;
		case 1:
			Gun1Selection();
			break;
		case 2:
			Gun2Selection();
			break;
		case 3:
			Gun3Selection();
			break;
		case 4:
			Gun4Selection();
			break;
		case 5:
			Gun6Selection();
			break;
		case 6:
			Gun7Selection();
			break;
		case 7:
			Gun8Selection();
			break;
		}
	}
}
