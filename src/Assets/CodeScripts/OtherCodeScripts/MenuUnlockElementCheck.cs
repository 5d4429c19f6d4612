using UnityEngine;
using UnityEngine.UI;

using Parse;



public class MenuUnlockElementCheck : MonoBehaviour
{

	public static MenuUnlockElementCheck myScript;
	
	public GameObject[] levelText;
	
	public GameObject[] levelLocks;
	public GameObject[] upgradeLocks;
	
	public levelsData[] levels;
	
	public int[] jacketCosts;
	public int[] strengthCosts;
	public int[] tatooCosts;
	public int[] glousesCosts;


	public Texture[] glousesTextures;
	public Texture[] jacketsTextures;
	public Texture[] tatooTextures;
	
	public Material jacketTarget;
	public Material tatooTarget;
	public Material glouseTarget;
	
	public GameObject[] spikes;
	
	public GameObject jacket;
	
	public int selectedItem;


	public string[] themeNames;
    public string activepage;
	
	public bool Is_OnlyOnce;

    public GameObject FreeCoinsShare_Page;
    public Text Sharetext;

    void Awake() {

        myScript = this;

    }
	// Use this for initialization
	void Start () {

        activepage = "menu";
		
		selectedItem =1;
		
		CheckLocksForLevel ();
		
		SetCurrentCharacterUpgrades ();
		
		StaticVariables._levelsData = levels;
		
		
		if(StaticVariables.unlockedGloues=="11111")
		{
			ForAds._instance.Achivement5Call();
		}
		
		if(StaticVariables.unlockedJackets=="11111")
		{
			ForAds._instance.Achivement6Call();
		}
		
		if(StaticVariables.unlockedtattoos=="11111")
		{
			ForAds._instance.Achivement7Call();
		}
		
		if(StaticVariables.unlockedStrength=="11111")
		{
			ForAds._instance.Achivement8Call();
		}
		
		
	}

	
	public void SetCurrentCharacterUpgrades()
	{
		
		glouseTarget.mainTexture = glousesTextures[StaticVariables.currentglouse];
		
		if(StaticVariables.currentglouse>2)
		{
			spikes[0].SetActive(true);
			spikes[1].SetActive(true);
			
		}
		else
		{
		spikes[0].SetActive(false);
		spikes[1].SetActive(false);
		}
		
		jacketTarget.mainTexture = jacketsTextures[StaticVariables.currentJacket];
		
		if(StaticVariables.currentJacket>0)
		{
			jacket.gameObject.SetActive (true);
		}
		
		else
		{
			jacket.gameObject.SetActive (false);
		}
		
		tatooTarget.mainTexture = tatooTextures[StaticVariables.currenttattoo];
	}

    public void CheckFConnect()
    {
        if (FB.IsLoggedIn && !Is_OnlyOnce)
        {
            if (StaticVariables.unlockedJackets[1] == '0')
            {
                char[] unlockArray = StaticVariables.unlockedJackets.ToCharArray();
                unlockArray[1] = '1';
                StaticVariables.unlockedJackets = new string(unlockArray);
                PlayerPrefs.SetString(playerprefsStrings.unlockedJackets.ToString(), StaticVariables.unlockedJackets);
                StaticVariables.currentJacket = 1;
                PlayerPrefs.SetInt(playerprefsStrings.currentSelectedJacket.ToString(), 1);

                SetCurrentCharacterUpgrades ();

                CheckUpdatesForCharacter();

                Invoke("AsksharePopUp", 1.0f);

            }


            Is_OnlyOnce = true;
        }
        else
        {
            Invoke("CheckFConnect", 0.5f);
        }

    }

    public void AsksharePopUp()
    {
        FreeCoinsShare_Page.gameObject.SetActive(true);
        Sharetext.text = GameConfigs2015.Share_text;
    }

    public void CheckShareDone()
    {
        Debug.Log("CheckShareDone" + GameConfigs2015.Coins_share);
        if (FBMainMenu.Is_Shared && GameConfigs2015.Coins_share > 0)
        {
            PlayerPrefs.SetInt(
                playerprefsStrings.totalScore.ToString(),
                StaticVariables.totalScore = PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + GameConfigs2015.Coins_share);
        }
    }
	// Update is called once per frame
	void Update () {

		
	}

    public void CheckUpdatesForCharacter()
    {

        switch (MenuManager._instance._currentUpgradePage)
        {
            case upgradePageList.glouses:

                if (StaticVariables.unlockedGloues[selectedItem] != '0')
                {

                    MenuManager._instance.upgradeBtn.SetActive(false);
                    MenuManager._instance.upgradeCost.text = string.Empty;
                    MenuManager._instance.equipBtn.SetActive(true);

                    if (selectedItem == StaticVariables.currentglouse)
                        MenuManager._instance.equipText.text = "Equipped";
                    else
                        MenuManager._instance.equipText.text = "Equip";
                }
                else
                {
                    MenuManager._instance.upgradeBtn.SetActive(true);
                    MenuManager._instance.equipBtn.SetActive(false);

                    //Upgrade Btn
                }

                break;
            case upgradePageList.jackets:


                if (StaticVariables.unlockedJackets[selectedItem] != '0')
                {

                    MenuManager._instance.upgradeBtn.SetActive(false);
                    MenuManager._instance.upgradeCost.text = string.Empty;
                    MenuManager._instance.equipBtn.SetActive(true);

                    if (selectedItem == StaticVariables.currentJacket)
                        MenuManager._instance.equipText.text = "Equipped";
                    else
                        MenuManager._instance.equipText.text = "Equip";

                }
                else if (selectedItem == 1)
                {
                    print("Making True : " + StaticVariables.unlockedJackets[selectedItem]);
                    MenuManager._instance.Btn_Buy.SetActive(true);
                }
                else
                {
                    MenuManager._instance.upgradeBtn.SetActive(true);
                    MenuManager._instance.equipBtn.SetActive(false);
                }

                break;

            case upgradePageList.strength:


                if (StaticVariables.unlockedStrength[selectedItem] != '0')
                {

                    MenuManager._instance.upgradeBtn.SetActive(false);
                    MenuManager._instance.upgradeCost.text = string.Empty;
                    MenuManager._instance.equipBtn.SetActive(true);

                    if (selectedItem == StaticVariables.currentPower)
                        MenuManager._instance.equipText.text = "Equipped";
                    else
                        MenuManager._instance.equipText.text = "Equip";

                    print("here buying");

                }
                else
                {
                    MenuManager._instance.upgradeBtn.SetActive(true);
                    MenuManager._instance.equipBtn.SetActive(false);
                }

                break;

            case upgradePageList.tattoos:


                print("selectedItem" + StaticVariables.unlockedtattoos[selectedItem]);
                print("selectedItemsss" + StaticVariables.unlockedtattoos[selectedItem].GetType());
                if (selectedItem == 2 && StaticVariables.unlockedtattoos[selectedItem] == '0')
                {
                    MenuManager._instance.watchtounlockbtn.SetActive(true);
                }
                else
                {
                    MenuManager._instance.watchtounlockbtn.SetActive(false);
                }
                if (StaticVariables.unlockedtattoos[selectedItem] != '0')
                {

                    MenuManager._instance.upgradeBtn.SetActive(false);
                    MenuManager._instance.upgradeCost.text = string.Empty;
                    MenuManager._instance.equipBtn.SetActive(true);

                    if (selectedItem == StaticVariables.currenttattoo)
                        MenuManager._instance.equipText.text = "Equipped";
                    else
                        MenuManager._instance.equipText.text = "Equip";

                }
                else
                {
                    MenuManager._instance.upgradeBtn.SetActive(true);
                    MenuManager._instance.equipBtn.SetActive(false);
                }

                break;
        }
    }
	// Unlocking Functionality

	public void CheckLocksForLevel()
	{
		
		if(StaticVariables.selectedThemeNumber==0)
		{
		}
		
		if(StaticVariables.selectedThemeNumber==1)
		{
		}
		
		if(StaticVariables.selectedThemeNumber==2)
		{
		}
		
		if(StaticVariables.selectedThemeNumber==3)
		{
		}
		
	}
	
	
	public void OnUpgradeBuyButton()
	{
        switch (MenuManager._instance._currentUpgradePage)
        {
            case upgradePageList.glouses:

                if (StaticVariables.totalScore >= glousesCosts[selectedItem])
                {

                    StaticVariables.totalScore -= glousesCosts[selectedItem];
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);


                    glouseTarget.mainTexture = glousesTextures[selectedItem];

                    if (selectedItem > 2)
                    {
                        spikes[0].SetActive(true);
                        spikes[1].SetActive(true);

                    }
                    else
                    {
                        spikes[0].SetActive(false);
                        spikes[1].SetActive(false);
                    }


                    char[] unlockArray = StaticVariables.unlockedGloues.ToCharArray();
                    unlockArray[selectedItem] = '1';
                    StaticVariables.unlockedGloues = new string(unlockArray);
                    PlayerPrefs.SetString(playerprefsStrings.unlockedGlouses.ToString(), StaticVariables.unlockedGloues);


                    StaticVariables.currentglouse = selectedItem;
                    PlayerPrefs.SetInt(playerprefsStrings.currentSelectedGlouse.ToString(), selectedItem);

                }
                else
                {
                    OnStoreCall();
                }

                break;
            case upgradePageList.jackets:

                if (StaticVariables.totalScore >= jacketCosts[selectedItem])
                {

                    StaticVariables.totalScore -= jacketCosts[selectedItem];
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);


                    jacketTarget.mainTexture = jacketsTextures[selectedItem];

                    if (selectedItem > 0)
                    {
                        jacket.gameObject.SetActive(true);

                    }
                    else
                    {
                        jacket.gameObject.SetActive(false);
                    }


                    char[] unlockArray = StaticVariables.unlockedJackets.ToCharArray();
                    unlockArray[selectedItem] = '1';
                    StaticVariables.unlockedJackets = new string(unlockArray);
                    PlayerPrefs.SetString(playerprefsStrings.unlockedJackets.ToString(), StaticVariables.unlockedJackets);

                    StaticVariables.currentJacket = selectedItem;
                    PlayerPrefs.SetInt(playerprefsStrings.currentSelectedJacket.ToString(), selectedItem);

                }
                else
                {
                    OnStoreCall();
                }

                break;

            case upgradePageList.strength:

                if (StaticVariables.totalScore >= strengthCosts[selectedItem])
                {

                    StaticVariables.totalScore -= strengthCosts[selectedItem];
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);


                    char[] unlockArray = StaticVariables.unlockedStrength.ToCharArray();
                    unlockArray[selectedItem] = '1';
                    StaticVariables.unlockedStrength = new string(unlockArray);
                    PlayerPrefs.SetString(playerprefsStrings.unlockedStrength.ToString(), StaticVariables.unlockedStrength);

                    StaticVariables.currentPower = selectedItem;
                    PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);
                }
                else
                {
                    OnStoreCall();
                }

                break;

            case upgradePageList.tattoos:

                if (StaticVariables.totalScore >= tatooCosts[selectedItem])
                {

                    StaticVariables.totalScore -= tatooCosts[selectedItem];
                    PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);


                    tatooTarget.mainTexture = tatooTextures[selectedItem];

                    char[] unlockArray = StaticVariables.unlockedtattoos.ToCharArray();
                    unlockArray[selectedItem] = '1';
                    StaticVariables.unlockedtattoos = new string(unlockArray);
                    PlayerPrefs.SetString(playerprefsStrings.unlockedTatoos.ToString(), StaticVariables.unlockedtattoos);


                    StaticVariables.currenttattoo = selectedItem;
                    PlayerPrefs.SetInt(playerprefsStrings.currentSelectedTatoo.ToString(), selectedItem);

                }
                else
                {
                    OnStoreCall();
                }

                break;
        }

        CheckUpdatesForCharacter();
    }
	
	public void Videounlocktatoo()
	{
		tatooTarget.mainTexture = tatooTextures[selectedItem];

		char[] unlockArray = StaticVariables.unlockedtattoos.ToCharArray ();
		unlockArray[selectedItem] = '1';
		StaticVariables.unlockedtattoos = new string(unlockArray);
		PlayerPrefs.SetString(playerprefsStrings.unlockedTatoos.ToString(),StaticVariables.unlockedtattoos);
		
		StaticVariables.currenttattoo = selectedItem;
		PlayerPrefs.SetInt(playerprefsStrings.currentSelectedTatoo.ToString(),selectedItem);
		MenuManager._instance.watchtounlockbtn.SetActive(false);
		
		MenuManager._instance.upgradeBtn.SetActive(false);
		MenuManager._instance.equipBtn.SetActive(true);

	}

	void OnStoreCall()
	{
		MenuManager._instance.upgradePage.PlayAnimations (true);
		MenuManager._instance.storePage.gameObject.SetActive (true);
		MenuManager._instance.storePage.PlayAnimations (false);
        MenuManager._instance.onfromUpgradePage = true;
    }

    public void SetEquipButton()
    {
        switch (MenuManager._instance._currentUpgradePage)
        {
            case upgradePageList.glouses:
                if (StaticVariables.unlockedGloues[selectedItem] != '0')
                {
                    glouseTarget.mainTexture = glousesTextures[selectedItem];

                    if (selectedItem > 2)
                    {
                        spikes[0].SetActive(true);
                        spikes[1].SetActive(true);

                    }
                    else
                    {
                        spikes[0].SetActive(false);
                        spikes[1].SetActive(false);
                    }

                    StaticVariables.currentglouse = selectedItem;
                    PlayerPrefs.SetInt(playerprefsStrings.currentSelectedGlouse.ToString(), selectedItem);
                }
                break;
            case upgradePageList.jackets:

                if (StaticVariables.unlockedJackets[selectedItem] != '0')
                {

                    jacketTarget.mainTexture = jacketsTextures[selectedItem];

                    if (selectedItem > 0)
                    {
                        jacket.gameObject.SetActive(true);

                    }
                    else
                    {
                        jacket.gameObject.SetActive(false);
                    }

                    StaticVariables.currentJacket = selectedItem;
                    PlayerPrefs.SetInt(playerprefsStrings.currentSelectedJacket.ToString(), selectedItem);


                }
                break;
            case upgradePageList.strength:

                StaticVariables.currentPower = selectedItem;
                PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);

                break;
            case upgradePageList.tattoos:

                if (StaticVariables.unlockedtattoos[selectedItem] != '0')
                {

                    tatooTarget.mainTexture = tatooTextures[selectedItem];

                    StaticVariables.currenttattoo = selectedItem;
                    PlayerPrefs.SetInt(playerprefsStrings.currentSelectedTatoo.ToString(), selectedItem);

                }
                break;
        }

        CheckUpdatesForCharacter();
    }
	
}
