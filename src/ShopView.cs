/*
 * Character shop. InitOnce counts the characters in GameData, clones a character card per entry
 * into a scrolling list and wires the equip and back buttons. One frame later, a coroutine enables
 * scrolling, scrolls to the profile's current character, and selects and equips it. Setting
 * CurrentSelectCharacter refreshes the action buttons: EQUIP for owned characters, the ads and
 * coin unlock buttons otherwise. Setting CurrentEquipCharacter also writes that character's npcId
 * to the profile, and unlocking a character marks it owned and equips it at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class ShopView : BaseView
{
    /// <summary>
    /// Static reference, set by the first ShopView to wake while it is null.
    /// </summary>
    public static ShopView instance;
    public GameObject Character_Root_GameObj;
    public Button back_Button;

    public GameObject ADS_BUY, COIN_BUY, EQUIP;
    public List<GameObject> character_GameObjs = new List<GameObject>();
    public GameObject adsAndCoinDisplay;
    /// <summary>
    /// Number of entries in GameData's npcDataList, counted by GetMyCharacterData.
    /// InitCharactersButtons and rollHelper size the card list from it.
    /// </summary>
    public int containCharacter;
    private int currentSelectCharacter;

    private int currentEquipCharacter;
    public int KeyForEquiped = 110001;
    /// <summary>
    /// Text key written into the label's XJText by UnEquip.
    /// </summary>
    public int KeyForUnEquiped = 110002;

    public List<NPCData> myCharacterData = new List<NPCData>();

    /// <summary>
    /// Setting the selection re-runs ChangeSelectCharacter, so the buy or equip buttons follow the
    /// newly selected character.
    /// </summary>
    public int CurrentSelectCharacter
    {
        get { return currentSelectCharacter; }
        set { currentSelectCharacter = value; ChangeSelectCharacter(); }
    }

    /// <summary>
    /// The setter first stores the matching npcId in the profile, then refreshes the buttons so
    /// EQUIP is disabled for the equipped character.
    /// </summary>
    public int CurrentEquipCharacter
    {
        get { return currentEquipCharacter; }
        set
        {
            currentEquipCharacter = value;
            SetCurrentEquidedCharacterID();
            ChangeSelectCharacter();
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // A fresh copy of the coin and ads display prefab is parented under this view. Its name is
        // reset because Instantiate appends "(Clone)".
        GameObject adsAndCoinDisplayInstance = GameObject.Instantiate(adsAndCoinDisplay);
        adsAndCoinDisplayInstance.name = adsAndCoinDisplay.name;
        adsAndCoinDisplayInstance.transform.SetParent(transform);
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// The order matters. The count from GetMyCharacterData must exist before InitUIComponents
    /// clones the cards, and GetUIComponents must find the roots those steps use.
    /// </summary>
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        GetMyCharacterData();

        GetUIComponents();

        GetProperties();

        InitChooseButtons();

        InitUIComponents();
        StartCoroutine(rollHelper());
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        // Unity defers Destroy to the end of the frame, so base.OnExit still runs on a live
        // object.
        Destroy(gameObject);
        base.OnExit(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    private void GetUIComponents()
    {
        Character_Root_GameObj = findComponentInChildren<Transform>("Characters").gameObject;
        back_Button = findComponentInChildren<Button>("Back_Button");
        EQUIP = findComponentInChildren<Transform>("EQUIP").gameObject;
        COIN_BUY = findComponentInChildren<Transform>("BUY_GOLD").gameObject;
        ADS_BUY = findComponentInChildren<Transform>("BUY_ADS").gameObject;
    }

    private void InitUIComponents()
    {
        InitCharactersButtons();
        EQUIP.GetComponent<Button>().onClick.AddListener(Equip);

        back_Button.onClick.AddListener(Back);
    }

    private void InitCharactersButtons()
    {
        GameObject characterButtonTemplate = Character_Root_GameObj.transform.Find("Mask/RootList/Character").gameObject;
        // The loop runs containCharacter + 1 times; with 5 characters it makes 6 clones. The last
        // clone has its first child hidden and is removed from character_GameObjs below, but it
        // stays under RootList. The template's first child is hidden as well.
        for (int i = 0; i <= containCharacter; i++)
        {
            GameObject characterButton = GameObject.Instantiate(characterButtonTemplate, Character_Root_GameObj.transform.Find("Mask/RootList"), false);
            character_GameObjs.Add(characterButton);
        }
        characterButtonTemplate.transform.GetChild(0).gameObject.SetActive(false);
        character_GameObjs[containCharacter].transform.GetChild(0).gameObject.SetActive(false);

        character_GameObjs.RemoveAt(containCharacter);
    }

    private void ChangeSelectCharacter()
    {
        // CurrentSelectCharacter indexes npcDataList directly, so it must be in range.
        if (GameData.Instance.npcDataList[CurrentSelectCharacter].Own)
        {
            EQUIP.SetActive(true);
            // EQUIP is clickable only when the selected owned character is not already the
            // equipped one.
            EQUIP.GetComponent<Button>().interactable = CurrentEquipCharacter != CurrentSelectCharacter;
            ADS_BUY.SetActive(false);
            COIN_BUY.SetActive(false);
        }
        else
        {
            EQUIP.SetActive(false);
            ADS_BUY.SetActive(true);
            COIN_BUY.SetActive(true);
            // Both unlock buttons are initialised again on every selection change, with the
            // selected character's zendaRaObject and UnlockCharacter as the handler.
            ADS_BUY.transform.Find("Button").GetComponent<ButtonAds>().Init(GameData.Instance.npcDataList[currentSelectCharacter].zendaRaObject, UnlockCharacter);
            COIN_BUY.transform.Find("Button").GetComponent<ButtonCoin>().Init(GameData.Instance.npcDataList[currentSelectCharacter].zendaRaObject, UnlockCharacter);
        }
    }

    /// <summary>
    /// Marks the selected character owned, then equips it, which writes its npcId to the profile.
    /// The refresh then shows a disabled EQUIP button in place of the buy buttons.
    /// </summary>
    private void UnlockCharacter()
    {
        GameData.Instance.npcDataList[currentSelectCharacter].Own = true;
        Equip();
        ChangeSelectCharacter();
    }

    private void ChangeEquipCharacter(int a)
    {
    }

    private void ChangeEquipWeapon(int a)
    {
    }

    private void Equip(int num, List<GameObject> list)
    {
        list[num].transform.Find("Button_Equip").GetComponent<Button>().interactable = false;
        list[num].transform.Find("Button_Equip/EquipOrNot").GetComponent<Text>().text = "equiped";
    }

    private void UnEquip(int num, List<GameObject> list)
    {
        list[num].transform.Find("Button_Equip").GetComponent<Button>().interactable = true;
        list[num].transform.Find("Button_Equip/EquipOrNot").GetComponent<Text>().text = "equip";
        list[num].transform.Find("Button_Equip/EquipOrNot").GetComponent<XJText>().textKey = KeyForUnEquiped;
    }

    private void UnlockCharacter_()
    {
    }

    private void UnlockWeapon()
    {
    }

    /// <summary>
    /// Used by both the EQUIP button and UnlockCharacter. Copying the selection into
    /// CurrentEquipCharacter goes through its setter, which saves the id and refreshes the buttons.
    /// </summary>
    private void Equip()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        CurrentEquipCharacter = CurrentSelectCharacter;
    }

    private void Back()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        ContextManager.Instance.Pop();
    }

    private void InitWeaponButtons()
    {
    }

    private int GetCurrentWeaponIndex()
    {
        return GameData.Instance.weaponDataList.IndexOf(GameData.Instance.weaponDataDictionary[GameData.Instance.profileData.CurrWeaponId]);
    }

    private int GetCurrentCharcterIndex()
    {
        // Looks up the profile's CurrCharacterId in npcDataDictionary, then finds that object's
        // position in npcDataList. An unknown id throws KeyNotFoundException, and an object not in
        // the list gives -1.
        return GameData.Instance.npcDataList.IndexOf(GameData.Instance.npcDataDictionary[GameData.Instance.profileData.CurrCharacterId]);
    }

    private void SetCurrentEquidedCharacterID()
    {
        GameData.Instance.profileData.CurrCharacterId = GameData.Instance.npcDataList[CurrentEquipCharacter].npcId;
    }

    private void SetCurrentWeaponID()
    {
    }

    private void InitChooseButtons()
    {
    }

    private void HighLightTheButton(GameObject button, bool highLight)
    {
        button.transform.Find("HighLight").gameObject.SetActive(highLight);
    }

    private void GetMyWeaponData()
    {
    }

    /// <summary>
    /// Copies every NPC entry and counts them; containCharacter restarts at 0 on each call.
    /// </summary>
    private void GetMyCharacterData()
    {
        containCharacter = 0;
        foreach (NPCData item in GameData.Instance.npcDataList)
        {
            containCharacter++;
            myCharacterData.Add(item);
        }
    }

    private void GetProperties()
    {
    }

    private void RefreshUI()
    {
    }

    private void ClickToChooseTheWeapon()
    {
    }

    private void ClickToChooseTheCharacter()
    {
    }

    private T findComponentInChildren<T>(string path)
    {
        Debug.Log(path);
        var found = transform.Find(path);
        if (found == null)
        { print("sdfsdf"); }
        return transform.Find(path).GetComponent<T>();
    }

    private IEnumerator rollHelper()
    {
        yield return null;
        Character_Root_GameObj.GetComponent<ScrollRect>().enabled = true;
        // RollHelper is told containCharacter + 2 items, which matches RootList's children: the
        // template plus containCharacter + 1 clones, e.g. 7 for 5 characters.
        Character_Root_GameObj.transform.Find("Mask/RootList").GetComponent<RollHelper>().containsItem = containCharacter + 2;
        Character_Root_GameObj.transform.Find("Mask/RootList").GetComponent<RollHelper>().enabled = true;
        int index = GetCurrentCharcterIndex();
        // Each card is taken as 380 units wide, so the list shifts left by 380 per index; index 2
        // gives x = -760.
        Character_Root_GameObj.transform.Find("Mask/RootList").GetComponent<RectTransform>().anchoredPosition = new Vector2(-380 * index, 0f);
        // Selection is set before the equip index. The second assignment re-runs
        // ChangeSelectCharacter with both values final, so EQUIP ends in the right state, and it
        // also writes the same character id back to the profile.
        CurrentSelectCharacter = index;
        CurrentEquipCharacter = index;
    }
}
