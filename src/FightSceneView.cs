/*
 * Drives the fight screen HUD. While enabled it listens for event-manager notifications:
 * "NextProcess" refreshes the distance or speed, level and life displays, and "ShootMiss" shows a
 * miss message for three seconds. It also pushes game-over, pause, quit or versus-end contexts
 * onto the context stack. InitOnce must look up the child Text, Button and Transform references
 * before UpdateText or RefreshLife can use them. Duel mode swaps the distance and level labels for
 * heart rows, Move and Escape show speed, and the other modes show distance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using ZendaRa;

public class FightSceneView : BaseView
{
    /// <summary>
    /// Set in Awake to the most recently awakened view; VersusModeEndView.Restart calls UpdateText
    /// through it.
    /// </summary>
    public static FightSceneView Instance;
    RectTransform anchorRect;

    public Text angle;

    public Text force;

    public GameObject energy;

    public GameObject missTextGameObj;

    public Button Pause_Button;

    public Text lengthOrSpeed;
    public Text Length_Text;
    public Text Level_Text;

    public Transform playerLifeGameObj;
    public Transform enemyLifeGameObj;
    /// <summary>
    /// Hearts last read from the characters by UpdateText or RefreshLife; RefreshLife uses them to
    /// decide how many heart icons to light.
    /// </summary>
    public static int playerLifeRes = 3;
    public static int enemyLifeRes = 3;
    /// <summary>
    /// Reciprocal of the main character's attack time, set in Start; an attackTime of 0.5 gives 2.
    /// </summary>
    float timeDev;
    bool pullBow;

    /// <summary>
    /// True only in Duel mode; InitUIComponents, UpdateText and WinOrLose all branch on it.
    /// </summary>
    public bool isSpecialMode;
    /// <summary>
    /// Seconds left to show the miss text; ShootMiss sets it to 3 and Update subtracts frame time
    /// from it.
    /// </summary>
    float missShootCountDown;

    ZendaRa.StrategyGameKit.Character character;
    void Awake()
    {
        // Read once on wake, so a later change to GameData.gameMode does not change this view's
        // layout.
        isSpecialMode = GameData.Instance.gameMode == GameMode.Duel;

        if (Instance != this)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Re-reads the main character from GameData when a "StartAttack" notification arrives, so the
    /// field follows the current dataUnion.
    /// </summary>
    public void EnergyActive(object o, System.EventArgs args)
    {
        character = GameData.Instance.dataUnion.mainCharacter;
    }

    public void EnergyDissmiss(object o, System.EventArgs args)
    {
    }


    /// <summary>
    /// Keeps the miss text visible while the countdown is positive and hides it once it reaches
    /// zero or below; the activeSelf checks avoid calling SetActive every frame.
    /// </summary>
    void Update()
    {
        if (missShootCountDown > 0)
        {
            missShootCountDown -= Time.deltaTime;
            if (!missTextGameObj.activeSelf)
            {
                missTextGameObj.SetActive(true);
            }
        }
        else
        {
            // time`s up
            if (missTextGameObj.activeSelf)
            {
                missTextGameObj.SetActive(false);
            }
        }

        // Q posts "ShootMiss" and W posts "EnemyDead" through the event manager, so both reach
        // this view's own ShootMiss and GameOver listeners as well as any others.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Singleton<XJEventManager>.Instance.PostNotification("ShootMiss", this, new System.EventArgs());
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            Singleton<XJEventManager>.Instance.PostNotification("EnemyDead", this, new System.EventArgs());
        }

        // Escape toggles the quit dialog: it pushes QuitGameContext if no QuitGameView exists,
        // otherwise it pops the top context; an interstitial is requested in either case.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.Instance.PlayTone("ButtonClick");
            if (QuitGameView.Instance == null)
            {
                Singleton<ContextManager>.Instance.Push(new QuitGameContext());                
            }
            else
            {
                Singleton<ContextManager>.Instance.Pop();
            }
            PluginManager.Instance.RequestInterstitial(AdsPosition.GameEnd);
        }
    }

    void Start()
    {
        character = GameData.Instance.dataUnion.mainCharacter;
        timeDev = 1 / character.Attacks.attackTime;
    }

    /// <summary>
    /// Listeners added here are removed in OnDisable with the same handlers, so a disabled view
    /// receives no notifications and re-enabling does not subscribe twice.
    /// </summary>
    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("NextProcess", UpdateText);    
        Singleton<XJEventManager>.Instance.AddListener("EnemyDead", GameOver);
        Singleton<XJEventManager>.Instance.AddListener("ShootMiss", ShootMiss);
        Singleton<XJEventManager>.Instance.AddListener("GameOver", WinOrLose);
        Singleton<XJEventManager>.Instance.AddListener("StartAttack", EnergyActive);
        Singleton<XJEventManager>.Instance.AddListener("EndAttack", EnergyDissmiss);

        // The banner is shown only outside Duel and Escape modes, but OnDisable hides it whatever
        // the mode.
        if (GameData.Instance.gameMode != GameMode.Duel && GameData.Instance.gameMode != GameMode.Escape)
        {
            PluginManager.Instance.ShowBanner(false);
        }
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("NextProcess", UpdateText);
        Singleton<XJEventManager>.Instance.RemoveListener("EnemyDead", GameOver);
        Singleton<XJEventManager>.Instance.RemoveListener("ShootMiss", ShootMiss);
        Singleton<XJEventManager>.Instance.RemoveListener("GameOver", WinOrLose);
        Singleton<XJEventManager>.Instance.RemoveListener("StartAttack", EnergyActive);
        Singleton<XJEventManager>.Instance.RemoveListener("EndAttack", EnergyDissmiss);
        
        PluginManager.Instance.HideBanner();
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Hides the view by scaling it to zero and blocks the pause button; OnResume reverses both
    /// around the base call.
    /// </summary>
    public override void OnPause(BaseContext context)
    {
        Pause_Button.interactable = false;
        base.OnPause(context);
        transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Order matters: components must be found before they are set up, and UpdateText needs
    /// Length_Text, Level_Text and the life transforms already assigned.
    /// </summary>
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        GetUIComponents();
        InitUIComponents();
        UpdateText(null, new System.EventArgs());
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        
    }

    public override void OnResume(BaseContext context)
    {
        transform.localScale = Vector3.one;
        Pause_Button.interactable = true;
        base.OnResume(context);
    }

    /// <summary>
    /// Paths are relative to this view's root; lengthOrSpeed is the label child of the LengthText
    /// object, whose own Text shows the value.
    /// </summary>
    void GetUIComponents()
    {
        Pause_Button = findComponentInChildren<Button>("Pause_Button");
        Length_Text = findComponentInChildren<Text>("LengthText");
        Level_Text = findComponentInChildren<Text>("LevelText");
        angle = findComponentInChildren<Text>("AngleText");
        force = findComponentInChildren<Text>("ForceText");
        missTextGameObj = transform.Find("MissText").gameObject;
        playerLifeGameObj = transform.Find("Mode5/PlayerLife");
        enemyLifeGameObj = transform.Find("Mode5/EnemyLife");
        lengthOrSpeed = findComponentInChildren<Text>("LengthText/Length");

    }

    /// <summary>
    /// The Escape and Move check comes first, and isSpecialMode is set only in Duel, so the three
    /// branches never overlap; in the first branch the visibility of the labels and of Mode5 stays
    /// as the prefab has it.
    /// </summary>
    void InitUIComponents()
    {
        Pause_Button.gameObject.SetActive(true);
        Pause_Button.onClick.AddListener(PauseGame);

        if(GameData.Instance.gameMode == GameMode.Escape || GameData.Instance.gameMode == GameMode.Move)
        {
            lengthOrSpeed.text = "Speed:";
        }
        else if (isSpecialMode) {

            Length_Text.gameObject.SetActive(false);
            Level_Text.gameObject.SetActive(false);
            transform.Find("Mode5").gameObject.SetActive(true);
        }
        else
        {
            lengthOrSpeed.text = "Distance:";
            Length_Text.gameObject.SetActive(true);
            Level_Text.gameObject.SetActive(true);
            transform.Find("Mode5").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The signature matches the event-manager callback, so it is also called directly with null.
    /// In Duel it only redraws hearts; otherwise it writes the speed with two decimals (3.456 shows
    /// "3.46") or the distance, stores both hearts, and shows the process index plus one, so
    /// process 0 shows "1".
    /// </summary>
    public void UpdateText(object obj, System.EventArgs args)
    {
        if (isSpecialMode) {
            RefreshLife();
            return;
        }

        if (GameData.Instance.gameMode == GameMode.Move || GameData.Instance.gameMode == GameMode.Escape)
        {
            Length_Text.text = string.Format("{0:N2}", GameData.Instance.dataUnion.moveSpeed);
        }
        else
        {
            // Horizontal gap between the player's round position (where ResetDistance moves him)
            // and the opponent. Convert.ToInt32 rounds half to even, so 12.5 shows "12 FT" and
            // 13.5 shows "14 FT".
            var dis = Mathf.Abs(FightSceneManager.instance.mainCharacterPos.x - FightSceneManager.instance.enemyCharacter.transform.position.x);
            Length_Text.text = Convert.ToInt32(dis).ToString() + " FT";
        }
        playerLifeRes = GameData.Instance.dataUnion.mainCharacter.Heart;
        enemyLifeRes = GameData.Instance.dataUnion.enemyCharacter.Heart;
        Level_Text.text = (GameData.Instance.dataUnion.currEnterProcess + 1).ToString();
    }

    /// <summary>
    /// Answers "EnemyDead", not the "GameOver" notification, which goes to WinOrLose, by pushing
    /// GameOverViewContext.
    /// </summary>
    public void GameOver(object obj, System.EventArgs args)
    {
        Singleton<ContextManager>.Instance.Push(new GameOverViewContext());
    }

    public void ShootMiss(object obj, System.EventArgs args)
    {
        // A second miss during the countdown restarts it at three seconds rather than adding to
        // it.
        missShootCountDown = 3;
    }

    void PauseGame()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        Singleton<ContextManager>.Instance.Push(new PauseViewContext());
    }

    /// <summary>
    /// Children 3 to 5 of each life row are the heart icons, and the first three children are left
    /// untouched. All three hearts are hidden, then the first Heart of them are shown: Heart 2
    /// lights children 3 and 4, and Heart 0 lights none.
    /// </summary>
    void RefreshLife()
    {
        playerLifeRes = GameData.Instance.dataUnion.mainCharacter.Heart;
        enemyLifeRes = GameData.Instance.dataUnion.enemyCharacter.Heart;
        for (int i = 3; i < 6; i++)
        {
            playerLifeGameObj.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 3; i < 3 + playerLifeRes; i++)
        {
            playerLifeGameObj.GetChild(i).gameObject.SetActive(true);
        }

        for (int i = 3; i < 6; i++)
        {
            enemyLifeGameObj.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 3; i < 3 + enemyLifeRes; i++)
        {
            enemyLifeGameObj.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reacts to "GameOver" only in Duel, where it locks the pause button and pushes the versus end
    /// view.
    /// </summary>
    void WinOrLose(object obj, EventArgs args)
    {
        if (!isSpecialMode){
            return;
        }

        Pause_Button.interactable = false;

        Singleton<ContextManager>.Instance.Push(new VersusModeEndViewContext());
    }

    /// <summary>
    /// Looks up a child by slash-separated path relative to this view and returns its component of
    /// type T.
    /// </summary>
    T findComponentInChildren<T>(string path)
    {
        var pathTransform = transform.Find(path);
        if (pathTransform == null) {
            print("sdfsdf");
        }
        return transform.Find(path).GetComponent<T>();
    }

    IEnumerator IEnergyStrip()
    {
        while (true)
        {
            yield return null;
        }
    }


}
