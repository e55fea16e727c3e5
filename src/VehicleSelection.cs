/*
 * Drives a vehicle selection screen in which GOList holds the vehicle models, only one is active
 * at a time, and _currentID tracks which one is shown. Navigation by buttons or arrow keys steps
 * the index with wraparound, refreshes the lock overlay from the PlayerPrefs flags Vehicle2 to
 * Vehicle4, and writes the index to SelectedTruck. Play loads the next scene only when the shown
 * vehicle is unlocked. Otherwise, or when a purchase fails, a dialog opens and isBusLocked freezes
 * Update and navigation until ButtonOK closes it. Purchases spend the totalScore stored in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class VehicleSelection : MonoBehaviour
{

    public GameObject[] GOList;
    /// <summary>
    /// Index into GOList of the active vehicle; ShowID deactivates the object at this index before
    /// switching, so it must stay a valid index.
    /// </summary>
    private int _currentID;

    public Transform GOLocationSpot;
    public Text totalCash;
    public Text handling;
    public Text suspension;
    public Text topSpeed;
    public Text price;
    /// <summary>
    /// Cached copy of the PlayerPrefs totalScore shown in totalCash, refreshed after each purchase.
    /// </summary>
    private int totalEarning;
    public GameObject lockedInfo;
    /// <summary>
    /// Only element 0 is used, as a single lock overlay toggled for whichever vehicle is shown.
    /// </summary>
    public GameObject[] lockedBuses;



    public int bus1Price;
    public int bus2Price;
    public int bus3Price;
    public int bus4Price;
    public GameObject diaBusLocked;
    /// <summary>
    /// True while the locked dialog is open; Update, ShowNext and ShowPrevious do nothing until
    /// ButtonOK clears it.
    /// </summary>
    public bool isBusLocked;
    bool isPlayTrue = false;

    public AudioClip aclip;
    /// <summary>
    /// Whether the shown vehicle is locked, as last set by setLocks or unlockFunction; Play checks
    /// it.
    /// </summary>
    bool isVehicleLocked = false;


    public void BackButton()
    {
        // Loads the scene one build index before the current one.
        Application.LoadLevel(Application.loadedLevel - 1);
    }
    void Start()
    {
        // Alternates ad networks per visit: a stored 0 shows an AdMob interstitial and stores 1,
        // and any other value waits for a Unity ad and stores 0.
        if (PlayerPrefs.GetInt("VehSelectionAds") == 0)
        {
            AdsTest._ShowAdmobIntertitial();
            PlayerPrefs.SetInt("VehSelectionAds", 1);
        }
        else
        {
            StartCoroutine(ShowUnityAdWhenReady());
            PlayerPrefs.SetInt("VehSelectionAds", 0);
        }

        isVehicleLocked = false;

        totalEarning = PlayerPrefs.GetInt("totalScore");
        PlayerPrefs.SetInt("SelectedTruck", 0);

        // _currentID must be 0 before ShowID(0), since ShowID first deactivates
        // GOList[_currentID].
        _currentID = 0;
        if (GOLocationSpot == null)
        {
            GOLocationSpot = this.transform;
        }
        foreach (GameObject GO in GOList)
        {
            GO.SetActive(false);
        }
        ShowID(0);
    }

    IEnumerator ShowUnityAdWhenReady()
    {
        // Polls once per frame until the ad is ready, with no timeout.
        while (!Advertisement.IsReady())
            yield return null;

        Advertisement.Show();
    }

    public void Play()
    {
        PlaySound();
        if (!isVehicleLocked)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else
        {
            // Setting isBusLocked with the dialog stops Update from handling input.
            diaBusLocked.SetActive(true);
            isBusLocked = true;
        }
    }

    public void UnlockButton()
    {
        PlaySound();
        unlockFunction();

    }

    public void UiManager(int n)
    {
        switch (n)
        {
            case 0:
                handling.text = "Normal";

                suspension.text = "Good";

                topSpeed.text = "Average";
                price.text = "Free";
                break;


            case 1:
                handling.text = "Normal";

                suspension.text = "Good";

                topSpeed.text = "Good";
                price.text = bus2Price.ToString();
                break;
            case 2:
                handling.text = "Best";

                suspension.text = "Good";

                topSpeed.text = "Best";
                price.text = bus3Price.ToString();
                break;



            // Index 3 and above set nothing, so the labels keep the previous vehicle's text.
            default:

                break;
        }
    }


    public void Show_Next()
    {
        ShowNext();

    }

    public void Show_Previous()
    {

        ShowPrevious();


    }

    void Update()
    {
        if (isBusLocked == false)
        {
            // Labels and cash are rewritten every frame while no dialog is open.
            UiManager(_currentID);
            totalCash.text = totalEarning.ToString();

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {


                ShowNext();
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                ShowPrevious();
            }
        }


    }
    void ShowNext()
    {
        if (isBusLocked == false)
        {
            PlaySound();
            ShowID(_currentID + 1);
            // setLocks runs after ShowID so it reads the new _currentID.
            setLocks();
            PlayerPrefs.SetInt("SelectedTruck", _currentID);

        }
    }
    void ShowPrevious()
    {
        if (isBusLocked == false)
        {
            setLocks();
            PlaySound();
            ShowID(_currentID - 1);
            setLocks();
            PlayerPrefs.SetInt("SelectedTruck", _currentID);
        }

    }
    void ShowID(int ID)
    {
        // Wraps by one step only: with 3 vehicles, 2+1=3 becomes 0 and -1 becomes 2; other
        // out-of-range values are not corrected.
        if (ID == GOList.Length)
        {
            ID = 0;
        }
        else if (ID <= -1)
        {
            ID = GOList.Length - 1;
        }
        GOList[_currentID].SetActive(false);
        _currentID = ID;
        GOList[_currentID].SetActive(true);
        Debug.Log(_currentID);

    }
    public void PlaySound()
    {
        // Looks up the object tagged Soundi on each call rather than caching it.
        AudioSource soundController = GameObject.FindWithTag("Soundi").GetComponent<AudioSource>();
        soundController.PlayOneShot(aclip);
    }

    private void unlockFunction()
    {
        // A purchase needs strictly more than the price, so with score 500 and bus2Price 500 the
        // dialog opens instead. Index 1 uses bus2Price, 2 uses bus3Price, 3 uses bus4Price, and
        // index 0 matches no branch.
        if (_currentID == 1 && PlayerPrefs.GetInt("totalScore") > bus2Price)
        {
            Debug.Log("Unlocked");
            // Re-reads the stored score, deducts the price and saves it, then sets the ownership
            // flag that setLocks reads.
            PlayerPrefs.SetInt("totalScore", (PlayerPrefs.GetInt("totalScore") - bus2Price));
            totalEarning = PlayerPrefs.GetInt("totalScore");
            PlayerPrefs.SetInt("Vehicle2", 1);

            lockedBuses[0].SetActive(false);
            isBusLocked = false;
            isVehicleLocked = false;
        }
        else if (_currentID == 1)
        {
            Debug.Log("locked");
            diaBusLocked.SetActive(true);
            isBusLocked = true;
        }
        if (_currentID == 2 && PlayerPrefs.GetInt("totalScore") > bus3Price)
        {
            Debug.Log("Unlocked2");
            PlayerPrefs.SetInt("totalScore", (PlayerPrefs.GetInt("totalScore") - bus3Price));
            totalEarning = PlayerPrefs.GetInt("totalScore");
            PlayerPrefs.SetInt("Vehicle3", 1);
            lockedBuses[0].SetActive(false);
            isBusLocked = false;
            isVehicleLocked = false;
        }
        else if (_currentID == 2)
        {
            Debug.Log("locked1");
            diaBusLocked.SetActive(true);
            isBusLocked = true;
        }
        if (_currentID == 3 && PlayerPrefs.GetInt("totalScore") > bus4Price)
        {
            Debug.Log("Unlocked2");
            PlayerPrefs.SetInt("totalScore", (PlayerPrefs.GetInt("totalScore") - bus4Price));
            totalEarning = PlayerPrefs.GetInt("totalScore");
            PlayerPrefs.SetInt("Vehicle4", 1);
            lockedBuses[0].SetActive(false);
            isBusLocked = false;
            isVehicleLocked = false;
        }
        else if (_currentID == 3)
        {
            Debug.Log("locked1");
            diaBusLocked.SetActive(true);
            isBusLocked = true;
        }
    }

    public void ButtonOK()
    {
        diaBusLocked.SetActive(false);
        isBusLocked = false;
    }
    private void setLocks()
    {
        Debug.Log("currnt id = " + _currentID);
        // Index 0 is always unlocked. Indices 1 to 3 follow the flags Vehicle2 to Vehicle4, where
        // 0 or a missing key means locked and 1 unlocked; other flag values or indices leave the
        // overlay and isVehicleLocked unchanged.
        if (_currentID == 0)
        {
            lockedBuses[0].SetActive(false);
            isVehicleLocked = false;


        }
        if (_currentID == 1 && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            lockedBuses[0].SetActive(true);
            isVehicleLocked = true;
        }
        else if (_currentID == 1 && PlayerPrefs.GetInt("Vehicle2") == 1)
        {
            lockedBuses[0].SetActive(false);
            isVehicleLocked = false;
        }
        if (_currentID == 2 && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            lockedBuses[0].SetActive(true);
            isVehicleLocked = true;
        }
        else if (_currentID == 2 && PlayerPrefs.GetInt("Vehicle3") == 1)
        {
            lockedBuses[0].SetActive(false);
            isVehicleLocked = false;
        }
        if (_currentID == 3 && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            lockedBuses[0].SetActive(true);
            isVehicleLocked = true;
        }
        else if (_currentID == 3 && PlayerPrefs.GetInt("Vehicle4") == 1)
        {
            lockedBuses[0].SetActive(false);
            isVehicleLocked = false;
        }
    }
}
