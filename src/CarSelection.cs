/*
 * Runs a car showroom that shows one vehicle model at a time. Browsing adds an offset to count and
 * passes the result to CarStatus, which swaps the visible model, fills the price and stat bars,
 * and switches the UI between its owned and locked states. Ownership, currency balances and the
 * chosen car live in PlayerPrefs and are read again at each check. lastCar holds the index on
 * screen so the next switch can hide it, and selectedCar holds the last owned car shown.
 * CamPosition and Update together ease the camera between two anchors.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
    /// <summary>
    /// One showroom entry. The stat floats feed Image.fillAmount directly, so values from 0 to 1
    /// run from an empty to a full bar, and type picks the currency.
    /// </summary>
    [System.Serializable]
    public struct Vehicle
    {
        public GameObject vehicle;
        public int vehiclePrice;
        public float vehicleSpeed;
        public float vehicleWeight;
        public float vehicleGrip;
        public float vehicleTurbo;
        public int gem;
        public string type;
        public float camDistance;
    }
    public Image lockScreen;
    public Image speedBar;
    public Image gripBar;
    public Image weightBar;
    public Image turboBar;
    public Image cash;
    public Text pricetext;
    public Button Leftbtn;
    public Button selectbutton;
    public Button Rightbtn;
    public Button buy_Btn;
    public Button upgradeButton;
    public Sprite coinImage;
    public Sprite gemImage;

    /// <summary>
    /// Index of the car being browsed. SelectCarButton adds its argument to it, so callers can pass
    /// a step instead of an index.
    /// </summary>
    public int count;
    int lastCar;
    int selectedCar;

    private AudioSource _audio;
    public GameObject gameMode;
    public MouseOrbit mouseOrbit_;
    public GameObject videoAdPopUP;
    public GameObject upgradeMenu;
    public GameObject mainmenu;
    public GameObject carselectm;
    public GameObject priceBG;
    public GameObject cam_;
    public GameObject watchVideoCash;
    public GameObject watchVideoGem;
    public GameObject unLockedBG;

    private Vector3 tempCamPosition;
    private Vector3 tempCamRoation;
    [HideInInspector]
    public bool startAnim;
    Vector3 targetPos;
    Vector3 targetRot;
    public Transform carSelectionTransform;
    public Transform mainMenuTransform;
    Transform targetTransform;
    public Vehicle[] vehicleModel;
    float smooth;
    void Awake()
    {
    }
    void Start()
    {
        _audio = gameObject.GetComponent<AudioSource>();
        carselectm.SetActive(false);
        lastCar = PlayerPrefs.GetInt("CarSelected", 0);
        selectedCar = PlayerPrefs.GetInt("CarSelected", 0);
        // count is reset before SelectCarButton adds selectedCar, so a stored 3 makes count 3 and
        // shows car 3.
        count = 0;

        SelectCarButton(selectedCar);

        tempCamPosition = cam_.transform.position;
        tempCamRoation = cam_.transform.eulerAngles;
    }

    void Update()
    {
        if (startAnim)
        {
            // smooth grows by deltaTime/30, about 0.033 after one second. Each Lerp starts from
            // the camera's current pose, so the remaining gap closes faster and faster until
            // StopAnim or orbitDelay clears startAnim.
            smooth += Time.deltaTime / 30;
            cam_.transform.position = Vector3.Lerp(cam_.transform.position, targetTransform.position, smooth);
            cam_.transform.eulerAngles = Vector3.Lerp(cam_.transform.eulerAngles, targetTransform.eulerAngles, smooth);
        }
    }
    public void SelectCarButton(int car_)
    {
        _audio.Play();

        count = count + car_;
        CarStatus(count);
    }
    /// <summary>
    /// Hides the model at lastCar before showing carIndex, so lastCar must name the model now
    /// visible. carIndex must lie inside vehicleModel, or the array reads throw.
    /// </summary>
    void CarStatus(int carIndex)
    {
        if (carIndex == 0)
        {
            Leftbtn.interactable = false;
        }
        else
        {
            Leftbtn.interactable = true;
        }

        if (carIndex == vehicleModel.Length - 1)
        {
            Rightbtn.interactable = false;
        }
        else
        {
            Rightbtn.interactable = true;
        }

        // Any type other than "Coin" is priced and shown in gems.
        if (vehicleModel[carIndex].type == "Coin")
        {
            pricetext.text = string.Empty + vehicleModel[carIndex].vehiclePrice;
            cash.sprite = coinImage;
        }
        else
        {
            pricetext.text = string.Empty + vehicleModel[carIndex].gem;
            cash.sprite = gemImage;
        }

        vehicleModel[lastCar].vehicle.SetActive(false);
        vehicleModel[carIndex].vehicle.SetActive(true);

        UpdateVehicleSpecs(carIndex);

        UpgradeManager.instance.SetColorUpgrade(vehicleModel[carIndex].vehicle.GetComponent<UpgradeLoader>().upgradeData);

        // A stored 1 under "Car" plus the index marks an owned car. Landing on an owned car also
        // makes it selectedCar and stores it at once.
        if (PlayerPrefs.GetInt("Car" + carIndex.ToString(), 0) == 1)
        {
            priceBG.gameObject.SetActive(false);
            unLockedBG.SetActive(true);
            lockScreen.gameObject.SetActive(false);
            selectbutton.gameObject.SetActive(true);
            buy_Btn.gameObject.SetActive(false);
            upgradeButton.interactable = true;
            selectedCar = carIndex;
            PlayerPrefs.SetInt("CarSelected", carIndex);
            selectbutton.gameObject.SetActive(true);
        }
        else
        {
            upgradeButton.interactable = false;
            priceBG.gameObject.SetActive(true);
            unLockedBG.SetActive(false);
            lockScreen.gameObject.SetActive(true);
            selectbutton.gameObject.SetActive(false);
            buy_Btn.gameObject.SetActive(true);
        }
        lastCar = carIndex;
    }

    /// <summary>
    /// Acts on lastCar, the car on screen. When funds fall short it opens the matching watch-video
    /// popup instead, and a type that is neither "Coin" nor "Gem" does nothing.
    /// </summary>
    public void BuyButtonPressed()
    {
        if (vehicleModel[lastCar].type == "Coin")
        {
            if (vehicleModel[lastCar].vehiclePrice <= PlayerPrefs.GetInt("Coins", 0))
            {
                _audio.Play();
                // The balance is read again and reduced by the price, so 12000 coins and a 5000
                // car leave 7000.
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - vehicleModel[lastCar].vehiclePrice);
                PlayerPrefs.SetInt("Car" + lastCar.ToString(), 1);
                DisableAll(lastCar);
                priceBG.gameObject.SetActive(false);
                CarPurchased();
            }
            else
            {
                watchVideoCash.SetActive(true);
            }
        }
        if (vehicleModel[lastCar].type == "Gem")
        {
            if (vehicleModel[lastCar].gem <= PlayerPrefs.GetInt("Gems", 0))
            {
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems", 0) - vehicleModel[lastCar].gem);
                PlayerPrefs.SetInt("Car" + lastCar.ToString(), 1);
                DisableAll(lastCar);
                priceBG.gameObject.SetActive(false);
                CarPurchased();
            }
            else
            {
                watchVideoGem.SetActive(true);
            }
        }
    }
    void CarPurchased()
    {
        PlayerPrefs.SetFloat("VehiclePurchase", 1f);
        // SendMessage targets this GameObject, so a component on it must handle UpdateCoins to
        // refresh the shown balances.
        gameObject.SendMessage("UpdateCoins");
        selectedCar = lastCar;
        PlayerPrefs.SetInt("CarSelected", selectedCar);
    }
    /// <summary>
    /// The argument is not read; the method works from count. After CarStatus(count), count matches
    /// lastCar, so a fresh purchase re-shows the same model and takes the owned branch.
    /// </summary>
    void DisableAll(int car_)
    {
        pricetext.text = string.Empty + vehicleModel[count].vehiclePrice;

        vehicleModel[lastCar].vehicle.SetActive(false);
        vehicleModel[count].vehicle.SetActive(true);
        if (PlayerPrefs.GetInt("Car" + count.ToString(), 0) == 1)
        {
            lockScreen.gameObject.SetActive(false);
            selectbutton.gameObject.SetActive(true);
            buy_Btn.gameObject.SetActive(false);
            unLockedBG.SetActive(true);
            upgradeButton.interactable = true;
        }
        else
        {
            // Only the coin balance is compared with vehiclePrice to decide whether buying is
            // enabled.
            CanPurchase(count);

            selectbutton.gameObject.SetActive(false);
            buy_Btn.gameObject.SetActive(true);
            lockScreen.gameObject.SetActive(true);
        }
        lastCar = count;
        
    }
    void CanPurchase(int count)
    {
        if (vehicleModel[count].vehiclePrice > PlayerPrefs.GetInt("Coins", 0))
        {
            buy_Btn.interactable = false;
        }
        else
        {
            buy_Btn.interactable = true;
        }
    }
    public void carslectmenu()
    {
        _audio.Play();
        carselectm.gameObject.SetActive(true);
        mainmenu.transform.GetChild(0).gameObject.SetActive(false);
    }
    public void selectbtn()
    {
        _audio.Play();
        carselectm.gameObject.SetActive(false);
        gameMode.SetActive(true);
        showad();
        CasheAds();
        // The stored selection is capped at 15 when the browsed index is above 15.
        if (count > 15)
        {
            PlayerPrefs.SetInt("CarSelected", 15);
        }
    }
    public void backbtn()
    {
        _audio.Play();
        // Returning drops whatever was browsed and re-shows selectedCar, the last owned car viewed
        // or bought.
        count = selectedCar;
        CarStatus(count);
        carselectm.gameObject.SetActive(false);
        mainmenu.transform.GetChild(0).gameObject.SetActive(true);
        CamPosition("MainMenu");
    }

    void UpdateVehicleSpecs(int carindex)
    {
        speedBar.fillAmount = vehicleModel[carindex].vehicleSpeed;
        gripBar.fillAmount = vehicleModel[carindex].vehicleGrip;
        weightBar.fillAmount = vehicleModel[carindex].vehicleWeight;
        turboBar.fillAmount = vehicleModel[carindex].vehicleTurbo;
    }
    public void GameObject_On(GameObject target)
    {
        target.gameObject.SetActive(true);
    }
    public void GameObject_Off(GameObject target)
    {
        target.gameObject.SetActive(false);
    }
    public void CamPosition(string pos)
    {
        startAnim = true;
        smooth = 0;
        // A move begun before this one is called off, so its timer cannot end this one early.
        CancelInvoke("StopAnim");
        // Stops a pending orbitDelay so it cannot enable orbiting or end this move early.
        StopAllCoroutines();
        // "CarSelection" ends the move after 1.5 s through orbitDelay, which then hands control to
        // mouseOrbit_. "MainMenu" ends it after 3.5 s. Any other string keeps the previous target.
        switch (pos)
        {
            case "CarSelection":
                targetTransform = carSelectionTransform;
                StartCoroutine(orbitDelay());
                break;
            case "MainMenu":
                targetTransform = mainMenuTransform;
                Invoke("StopAnim", 3.5f);
                mouseOrbit_.ResetPos();
                break;
        }
    }
    void StopAnim()
    {
        startAnim = false;
    }
    IEnumerator orbitDelay()
    {
        yield return new WaitForSeconds(1.5f);
        mouseOrbit_.enabled = true;
        mouseOrbit_.ResetPos();
        startAnim = false;
    }
    /// <summary>
    /// Credits one gem right after asking for the video, closes the gem popup if it is open, and
    /// caches the next ad.
    /// </summary>
    public void VideoAds_OnClick()
    {
        ShowVideoAds();
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems", 0) + 1);
        this.gameObject.SendMessage("UpdateCoins");
        if (watchVideoGem.activeSelf == true)
        {
            watchVideoGem.SetActive(false);
        }
        CasheAds();
    }
    public void VideoAds_OnClick_Cash()
    {
        ShowVideoAds();
        // Same flow as the gem reward, but it credits 5000 coins.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 5000);
        this.gameObject.SendMessage("UpdateCoins");
        if (watchVideoCash.activeSelf == true)
        {
            watchVideoCash.SetActive(false);
        }
        CasheAds();
    }
    /// <summary>
    /// Each of the three ad helpers looks up the object tagged "admob" and does nothing when there
    /// is none.
    /// </summary>
    public void CasheAds()
    {
        GameObject result = GameObject.FindGameObjectWithTag("admob");
        if (result != null)
        {
            result.SendMessage("CacheInterstitialNew");
        }
    }
    public void ShowVideoAds()
    {
        GameObject result = GameObject.FindGameObjectWithTag("admob");
        if (result != null)
        {
            result.SendMessage("ShowVideoAdsAchievement");
        }
    }
    public void showad()
    {
        GameObject result = GameObject.FindGameObjectWithTag("admob");
        if (result != null)
        {
            result.SendMessage("ShowAdsMainMenu");
        }
    }
    /// <summary>
    /// Shows the upgrade menu and hides the arrow and select buttons, or does the reverse.
    /// </summary>
    public void ToggleUpgradeMenu(bool enableStatus)
    {
        upgradeMenu.gameObject.SetActive(enableStatus);
        ToggleCarSelectionUi(!enableStatus);
    }
    void ToggleCarSelectionUi(bool enableStatus)
    {
        Leftbtn.gameObject.SetActive(enableStatus);
        Rightbtn.gameObject.SetActive(enableStatus);
        selectbutton.gameObject.SetActive(enableStatus);
    }
}
