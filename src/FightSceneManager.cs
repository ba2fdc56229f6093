/*
 * Runs an archery fight scene in the Classical, Move, Obstacle, Escape and Duel modes. It builds
 * the player, opponent, apple, wall and mode props from Resources prefabs, moves the enemy and
 * frames the camera each frame, and advances through numbered stages. Start and the "GameStart"
 * event both call Init, which tears down the previous round and rebuilds it from the StageData
 * picked for the mode. A "ShootApple" event starts NextProcess, which pays coins, records best
 * stages, increments the shared currEnterProcess and calls RefreshScene to lay out the next stage.
 * Most state is shared through GameData.Instance.dataUnion, and isFinishGame gates Update and the
 * timers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Spine.Unity;
using System.Linq;
using DG.Tweening;
using ZendaRa.StrategyGameKit;
using ZendaRa;
using UnityEngine.UI;



public class FightSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the live manager; a later Awake on another instance
    /// would replace it.
    /// </summary>
    public static FightSceneManager instance;
    List<Character> middleMonster = null;
    bool isStartGame = false;
    /// <summary>
    /// True once a round has ended; Update skips all per-mode movement and camera work while it is
    /// set, and EatApple stops counting. RefreshScene and ResetData clear it.
    /// </summary>
    public bool isFinishGame = false;
    public bool isShootApple = false;
    StageData stage;

    /// <summary>
    /// Props created for the current round, such as walls, the conveyor belt, the up-down machine
    /// and Classical or Obstacle apples; ResetData destroys each entry and Init then replaces the
    /// list.
    /// </summary>
    public List<GameObject> otherList;

    GameMode gameMode;
  
    string sceneName;
    public Character mainCharacter;
    public Character enemyCharacter;
    /// <summary>
    /// Local copy of dataUnion.currEnterProcess, refreshed in Init and RefreshScene, that drives
    /// arrow power, player distance and camera size and height.
    /// </summary>
    int currProcess;
    Transform upDownMachine = null;
    /// <summary>
    /// Either 1 or -1; the Move-mode enemy flips it at y 0 and y -5, and it also multiplies the
    /// Escape-mode x step.
    /// </summary>
    float dir = 1;
    Text moveSpeed;
    bool isCarStartMove = false;
    List<Transform> obstacles = null;
    /// <summary>
    /// Base number of stacked obstacles in Obstacle mode; the stage number is added to it when the
    /// stack is first built.
    /// </summary>
    float obstacleInitNum = 6;
    /// <summary>
    /// Vertical spacing between stacked obstacles, measured up from the enemy's y.
    /// </summary>
    float obstacleHeight = 0.735f;
    /// <summary>
    /// Destination that ResetDistance tweens the player to; midpoints use it instead of the live
    /// transform because the 0.15 s tween may not have finished yet.
    /// </summary>
    public Vector3 mainCharacterPos;
    /// <summary>
    /// Escape mode ends once the enemy's x reaches this value minus 2.5, which is 21.5 with the
    /// default.
    /// </summary>
    float stonePositionX = 24;
    /// <summary>
    /// Opponent position recorded in CreateOpponent before the mode shift; Escape RefreshScene adds
    /// the same +2 on x to return the enemy to its starting spot.
    /// </summary>
    Vector3 preEnemyPos;
    /// <summary>
    /// Stays false for 1.5 s after Init (DeulDelay), so MoveCameraFollow leaves the duel camera
    /// where Init placed it.
    /// </summary>
    bool isDuelFinishDelay = false;
    /// <summary>
    /// Holds the opponent's apple only; AppleDrop and EatApple act on it, and the player's head
    /// apple is never stored here.
    /// </summary>
    public GameObject apple;
    //苹果初始的下落速度
    public Vector3 appleDownV;
    //main camera
    Camera sceneCamera;

    // scene props
    GameObject scene;
    GameObject ground;
    GameObject itemsScene;
    int Max_ItemScene;
    int Max_Ground;
    List<GameObject> itemsSceneList;
    List<GameObject> groundList;

    //camera info 
    float orgSize;
    /// <summary>
    /// Target orthographic size for the current stage, set by ResetDistance; it grows with
    /// currProcess.
    /// </summary>
    float currSize;
    float orgPos;
    /// <summary>
    /// Minimum x distance the camera centre keeps from each character while an arrow flies in
    /// MoveCameraFoward.
    /// </summary>
    float orgMiddleHalfLength;
    /// <summary>
    /// Subscribes to four named events; OnDisable removes the same handler references, so a
    /// disabled manager no longer receives them.
    /// </summary>
    void OnEnable()
    {
        XJEventManager.Instance.AddListener("MonsterKilled", MonsterKilled);
        XJEventManager.Instance.AddListener("ShootApple", ShootApple);
        XJEventManager.Instance.AddListener("GameStart", GameStart);
        XJEventManager.Instance.AddListener("ShootMiss", ShootMiss);
    }

    void OnDisable()
    {
        XJEventManager.Instance.RemoveListener("MonsterKilled", MonsterKilled);
        XJEventManager.Instance.RemoveListener("ShootApple", ShootApple);
        XJEventManager.Instance.RemoveListener("GameStart", GameStart);
        XJEventManager.Instance.RemoveListener("ShootMiss", ShootMiss);
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The prefab name is "10" followed by the GameMode integer plus one, so a mode value of 0
        // loads "ScenePrefabs/101".
        GameObject sceneObj = Resources.Load<GameObject>("ScenePrefabs/10" + (1 + (int)GameData.Instance.gameMode));
        scene = GameObject.Instantiate(sceneObj);
        Max_ItemScene = - 1;
        Max_Ground = - 1;

        // Indexes the second enabled camera, so at least two enabled cameras must exist.
        sceneCamera = Camera.allCameras [1];
        isFinishGame = false;


        // Every scene entry starts at stage 0 with no coin reward; Init reads currEnterProcess
        // straight after.
        GameData.Instance.dataUnion.currEnterProcess = 0;
        GameData.Instance.dataUnion.currCoinReward = 0;
      
        Init();
        UIManager.Instance.Init();
        ContextManager.Instance.Push(new FightSceneViewContext());
    }

    /// <summary>
    /// Rebuilds the whole round through Init. RefreshScene(false) then applies the stage layout
    /// without adding an obstacle, and the view text is refreshed.
    /// </summary>
    void GameStart(object sender, EventArgs args)
    {
        Init();
        RefreshScene(false);
        FightSceneView.Instance.UpdateText(null, new EventArgs());
    }

    /// <summary>
    /// Timeout for the apple: if no hit ends the round within stage.eatAppleTime seconds, the
    /// opponent eats the apple and the round is reported as ended.
    /// </summary>
    IEnumerator EatApple()
    {
        float time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1);
            // Counts whole seconds; with eatAppleTime 5 the apple is eaten after the fifth
            // one-second wait unless isFinishGame is set first.
            time++;
            if (isFinishGame)
            {
                break;
            }
            if (time >= stage.eatAppleTime)
            {
                SkeletonAnimation sa = enemyCharacter.transform.Find("skeleton").GetComponent<SkeletonAnimation>();
                if (sa != null)
                {
                    sa.AnimationName = "eatapple";
                    if (apple != null)
                    {
                        Destroy(apple);
                    }
                }
                // specialTrigger tells EnemyDead listeners how the round ended. This file sets 3
                // here, 1 for the Escape trip, 2 for a duel loss and 0 when the opponent is
                // killed.
                GameData.Instance.dataUnion.specialTrigger = 3;
                XJEventManager.Instance.PostNotification("EnemyDead", this, null);
                break;
            }
        }
    }

    /// <summary>
    /// In Classical mode, stops every coroutine on this component and starts EatApple again, so the
    /// eat timer restarts from zero; other modes do nothing.
    /// </summary>
    public void StopEatApple()
    {
        if (gameMode == GameMode.Classical)
        {
            StopAllCoroutines();
            StartCoroutine(EatApple());
        }
    }

    IEnumerator EnemyUpDownMove()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Rebuilds a round: ResetData clears the old one, the stage is looked up by mode, the
    /// characters are created, and distance, speed and timers are set for the mode. gameMode must
    /// be assigned before CreatePlayer and CreateOpponent, since both switch on it for offsets and
    /// props.
    /// </summary>
    void Init()
    {
        ResetData();

        gameMode = GameData.Instance.gameMode;
        switch (GameData.Instance.gameMode)
        {
            case GameMode.Classical:
                // Stage keys are fixed strings per mode, and the dictionary lookup throws if a key
                // is missing.
                stage = GameData.Instance.stageDataDictionary["101"];
                GameData.Instance.dataUnion.isPlayerStart = true;
                break;
            case GameMode.Move:
                stage = GameData.Instance.stageDataDictionary["102"];
                GameData.Instance.dataUnion.isPlayerStart = true;
                break;
            case GameMode.Obstacle:
                stage = GameData.Instance.stageDataDictionary["103"];
                GameData.Instance.dataUnion.isPlayerStart = true;
                break;
            case GameMode.Escape:
                stage = GameData.Instance.stageDataDictionary["104"];
                GameData.Instance.dataUnion.isPlayerStart = true;
                break;
            case GameMode.Duel:
                stage = GameData.Instance.stageDataDictionary["105"];
                // Duel does not set isPlayerStart; it puts the duel state machine into PlayerReady
                // instead.
                GameData.Instance.dataUnion.duelState.state = DuelStateEnum.PlayerReady;
                break;
        }

        if (itemsSceneList == null)
        {
            itemsSceneList = new List<GameObject>();
        }

        if (groundList == null)
        {
            groundList = new List<GameObject>();
        }

        // The list must exist before CreateOpponent, because CreateApple and CreateWall add to it.
        otherList = new List<GameObject>();
        CreatePlayer("", new Vector3(-9, -5, 0));
        // The opponent comes from profileData.CurrCharacterId, which CreateOpponent also looks up
        // in npcDataDictionary for its model.
        CreateOpponent(GameData.Instance.profileData.CurrCharacterId, new Vector3(7, -5, 0));


        switch (GameData.Instance.gameMode)
        {
            case GameMode.Classical:
                currProcess = GameData.Instance.dataUnion.currEnterProcess;
                ChangeArrowPower();
                ResetDistance();
                StartCoroutine(EatApple());
                break;
            case GameMode.Move:
                currProcess = GameData.Instance.dataUnion.currEnterProcess;
                StartCoroutine(CarMove());
                ResetDistance();
                // Same speed Update uses for the Move-mode enemy. For example, horizontalDeltaTime
                // 1, horizontalTotalTime 10 and stage 3 give (5 + 3) / 10 = 0.8.
                GameData.Instance.dataUnion.moveSpeed = (5.0f + stage.horizontalDeltaTime * GameData.Instance.dataUnion.currEnterProcess) / stage.horizontalTotalTime;
                break;
            case GameMode.Obstacle:
                // Must exist before CreateObstacle below, which fills it while it is empty.
                obstacles = new List<Transform>();
                currProcess = GameData.Instance.dataUnion.currEnterProcess;
                ResetDistance();
                ChangeArrowPower();
                break;
            case GameMode.Escape:
                currProcess = GameData.Instance.dataUnion.currEnterProcess;             
                Camera.allCameras[1].orthographicSize = 14;
                // Each stage cuts 0.08 s from the escape time. Mathf.Clamp returns the lower bound
                // for values under 0.1, so this acts as a floor of 0.1. For example, escapeTime 2
                // at stage 5 gives 1.6 s and a speed of 13 / 1.6 = 8.125.
                float escapeTime = stage.escapeTime - 0.08f * GameData.Instance.dataUnion.currEnterProcess;
                escapeTime = Mathf.Clamp(escapeTime, 0.1f, escapeTime);
                // 13 is the same enemyMoveSpeed Update uses in Escape mode, so dataUnion.moveSpeed
                // matches the enemy's x speed per second.
                GameData.Instance.dataUnion.moveSpeed = 13.0f / escapeTime;
                StartCoroutine(CarMove());
                ResetDistanceRealtime();
                break;
            case GameMode.Duel:
                currProcess = GameData.Instance.dataUnion.currEnterProcess;
                sceneCamera.orthographicSize = 13.505f;
                sceneCamera.transform.position = new Vector3(sceneCamera.transform.position.x, 7.35f, sceneCamera.transform.position.z);
                // Centres the camera between the two characters stored in dataUnion, which already
                // include the ±10 Duel shifts from CreatePlayer and CreateOpponent.
                sceneCamera.transform.position = new Vector3((GameData.Instance.dataUnion.mainCharacter.transform.position.x + GameData.Instance.dataUnion.enemyCharacter.transform.position.x) / 2, sceneCamera.transform.position.y, sceneCamera.transform.position.z);
                StartCoroutine(DeulDelay());
                break;
        }


        // Acts only in Obstacle mode, the only mode in which obstacles was assigned above.
        CreateObstacle();
        sceneCamera = Camera.allCameras [1];

        var aspect = sceneCamera.aspect;
        var minAspect = 4 / 3.0f;
        var maxAspect = 16 / 9.0f;
        aspect = Mathf.Clamp(aspect, minAspect, maxAspect);
        var deltaAspect = (aspect - minAspect) / (maxAspect - minAspect);
        // Maps the aspect ratio, clamped to 4:3..16:9, linearly from 8.3 down to 6.0. A 16:10
        // screen gives deltaAspect of about 0.6 and a size of about 6.92.
        orgSize = 8.3f + (-2.3f) * deltaAspect;
        orgMiddleHalfLength = 8;
        // Update starts moving the camera and enemy only once this is set.
        isStartGame = true;



        isDuelFinishDelay = false;
    }

    /// <summary>
    /// Gives the duel camera 1.5 s in Init's framing before MoveCameraFollow takes over.
    /// </summary>
    IEnumerator DeulDelay()
    {
         yield return new WaitForSeconds(1.5f);
         isDuelFinishDelay = true;
    }

    /// <summary>
    /// Picks a base power from the stage band and stores (base + 10) * 3 as the player's maximum
    /// power scale. For example, stage 15 falls in the under-20 band with base 25, giving 105, and
    /// stage 200 or more gives 330.
    /// </summary>
    void ChangeArrowPower()
    {
        int attackPower = 20;
        int powerAdd = 10;
        if (currProcess < 10)
        {
            attackPower = 20;
        }
        else if (currProcess < 20)
        {
            attackPower = 25;
        }
        else if (currProcess < 50)
        {
            attackPower = 30;
        }
        else if (currProcess < 100)
        {
            attackPower = 40;
        }
        else if (currProcess < 150)
        {
            attackPower = 50;
        }
        else if (currProcess < 200)
        {
            attackPower = 60;
        }
        else
        {
            attackPower = 100;
        }

        mainCharacter.Attacks.maxPowerScale = (attackPower + powerAdd) * 3;
    }

    /// <summary>
    /// Moves the player left as stages rise, then widens and raises the camera so both characters
    /// stay in view, all with 0.15 s tweens. In Move mode currProcess counts as 0 for the duration
    /// and is restored at the end, so that mode keeps the first-stage layout.
    /// </summary>
    public void ResetDistance()
    {
        int savedProcess = currProcess;
        if (gameMode == GameMode.Move)
        {
            currProcess = 0;
        }
       
        var round100PlayerOffsetX = 134;
        var startPlayerOffsetX = 9;
        // Player x = -9 - 1.25 * currProcess, since (134 - 9) * 2 / 200 = 1.25; stage 0 gives -9
        // and stage 100 gives -134.
        var playerX = -startPlayerOffsetX + (-currProcess * (round100PlayerOffsetX - startPlayerOffsetX) * 2 / 200.0f);
        mainCharacterPos = new Vector3(playerX, mainCharacter.transform.position.y, mainCharacter.transform.position.z);
        mainCharacter.transform.DOMove(mainCharacterPos, 0.15f);

        var maxCameraSize = 85;

        sceneCamera = Camera.allCameras [1];

        var aspect = sceneCamera.aspect;
        var minAspect = 4 / 3.0f;
        var maxAspect = 16 / 9.0f;
        aspect = Mathf.Clamp(aspect, minAspect, maxAspect);
        var deltaAspect = (aspect - minAspect) / (maxAspect - minAspect);
        // Same aspect-based base size as in Init.
        var preSize = 8.3f + (-2.3f) * deltaAspect;

        orgSize = preSize;
       
        if (Camera.allCameras.Length > 1)
        {
            if (gameMode != GameMode.Move)
            {
                // Camera x goes to the midpoint of the player's destination and the enemy; Move
                // mode leaves camera x alone.
                sceneCamera.transform.DOMoveX((mainCharacterPos.x + enemyCharacter.transform.position.x) / 2, 0.15f);
            }

            switch (gameMode)
            {
                case GameMode.Classical:
                case GameMode.Obstacle:
                    // Camera height rises 0.393 per stage; the expression equals 0.393 *
                    // currProcess.
                    sceneCamera.transform.DOMoveY(0.393f * (currProcess + 1) - 0.393f, 0.15f);
                  
                    break;
            }
            // Size rises linearly from the aspect base to 85 at stage 200. At 16:9 (base 6), stage
            // 10 gives 6 + 10 * 79 / 200 = 9.95.
            currSize = preSize + currProcess * (maxCameraSize - preSize) / 200;

            DOTween.To(() => sceneCamera.orthographicSize, x => sceneCamera.orthographicSize = x, currSize, 0.15f);
        }

        currProcess = savedProcess;
    }

    public void ResetDistanceRealtime()
    {
      
    }



    void GameEnd(object sender, EventArgs args)
    {

    }

    /// <summary>
    /// Destroys every object owned by the previous round, resets flags and obstacle constants to
    /// their defaults, and stops all coroutines on this component. Stopping the coroutines keeps
    /// old timers such as EatApple, CarMove and DeulDelay from acting on the new round.
    /// </summary>
    void ResetData()
    {
        if (otherList != null)
        {
            for (int i = 0; i < otherList.Count; i++)
            {
                if (otherList [i] != null)
                {
                    Destroy(otherList [i]);
                }
            }
        }

        if (obstacles != null)
        {
            for (int i = 0; i < obstacles.Count; i++)
            {
                if (obstacles [i] != null)
                {
                    Destroy(obstacles [i].gameObject);
                }
            }
        }

        if (mainCharacter != null)
        {
            Destroy(mainCharacter.gameObject);
        }

        if (enemyCharacter != null)
        {
            Destroy(enemyCharacter.gameObject);
        }

        isFinishGame = false;
        isStartGame = false;
        isShootApple = false;
        isCarStartMove = false;
        stonePositionX = 24;
        obstacleHeight = 0.735f;
        obstacleInitNum = 6f;

      
        StopAllCoroutines();
    }

    /// <summary>
    /// Waits 2 s after a round starts before Update begins moving the enemy in Move and Escape
    /// modes.
    /// </summary>
    IEnumerator CarMove()
    {
        yield return new WaitForSeconds(2);
        isCarStartMove = true;
      
    }

    void GameFightStart()
    {
        
    }

    /// <summary>
    /// Camera for Classical and Obstacle modes. While isPlayerStart is set, it eases back to the
    /// stage framing; otherwise it tracks the arrow toward the enemy and zooms with the arrow's
    /// progress.
    /// </summary>
    public void MoveCameraFoward(Transform arrow)
    {
        var midx = (mainCharacter.transform.position.x + enemyCharacter.transform.position.x) / 2;

        if (sceneCamera != null)
        {
            var speed = 0.5f;
            var returnSpeed = 3;// if player start, camera size from small to fix size
            if (GameData.Instance.dataUnion.isPlayerStart)
            {
                // Lerp by deltaTime * 3 each frame eases toward currSize and toward the
                // characters' midpoint at height 0.393 * currProcess, the same targets
                // ResetDistance tweens to.
                sceneCamera.orthographicSize = Mathf.Lerp(sceneCamera.orthographicSize, currSize, Time.deltaTime * returnSpeed);
                sceneCamera.transform.position = Vector3.Lerp(sceneCamera.transform.position, new Vector3(midx, 0.393f * (currProcess + 1) - 0.393f , sceneCamera.transform.position.z), Time.deltaTime * returnSpeed);
                
            }
            else
            {
                var tmidx = (enemyCharacter.transform.position.x + arrow.position.x) / 2;
                // Centres between the arrow and the enemy, kept at least orgMiddleHalfLength in
                // from each character.
                tmidx = Mathf.Clamp(tmidx, mainCharacter.transform.position.x + orgMiddleHalfLength, enemyCharacter.transform.position.x - orgMiddleHalfLength);
                var mag = (enemyCharacter.transform.position - arrow.position).magnitude;
                var maxMag = (enemyCharacter.transform.position - mainCharacter.transform.position).magnitude;
                // deltaMag is the arrow's remaining distance to the enemy as a fraction of the
                // player-to-enemy distance, near 1 at the bow and 0 at the target. Halfway gives
                // 0.5, putting the size halfway between orgSize and currSize, so the view zooms in
                // as the arrow nears.
                var deltaMag = Mathf.Clamp(mag / maxMag, 0, 1);

                DOTween.To(() => sceneCamera.orthographicSize, x => sceneCamera.orthographicSize = x, Mathf.Clamp(orgSize + (currSize - orgSize) * deltaMag, orgPos, currSize), speed / 10);

                // Camera y rises by however much the size exceeds orgSize, and never goes below 0.
                sceneCamera.transform.DOMove(new Vector3(tmidx, Mathf.Clamp(sceneCamera.orthographicSize - orgSize, 0, sceneCamera.orthographicSize - orgSize), sceneCamera.transform.position.z), speed / 10);            
            }
        }
    }



/// <summary>
/// Duel camera: each frame it eases the size toward orgSize and follows whichever side the duel
/// state marks as active. The arrow argument is replaced by dataUnion.currArrow, and nothing
/// happens until DeulDelay sets isDuelFinishDelay.
/// </summary>
public void MoveCameraFollow(Transform arrow)
    {
        if (!isDuelFinishDelay) return;

        arrow = GameData.Instance.dataUnion.currArrow;
        if (sceneCamera != null)
        {
            var returnSpeed = 2 ;// if player continue to shoot
            sceneCamera.orthographicSize = Mathf.Lerp(sceneCamera.orthographicSize, orgSize, Time.deltaTime * returnSpeed);

            switch (GameData.Instance.dataUnion.duelState.state)
            {
                case DuelStateEnum.PlayerReady:
                    
                       // In the ready states the camera slides to the acting character's x at y 0.
                       sceneCamera.transform.position = Vector3.Lerp(sceneCamera.transform.position, new Vector3(mainCharacter.transform.position.x, 0, sceneCamera.transform.position.z), Time.deltaTime * returnSpeed);
                    break;
                case DuelStateEnum.PlayShoot:
                    
                        if(arrow != null)
                        {
                            Rigidbody2D rgd = arrow.GetComponent<Rigidbody2D>();
                            if(rgd != null)
                            {   
                               // Target size is the arrow's speed capped at 25: Clamp(v, v, 25)
                               // returns v when v is at most 25 and 25 otherwise.
                               sceneCamera.orthographicSize = Mathf.Lerp(sceneCamera.orthographicSize, Mathf.Clamp(rgd.velocity.magnitude, rgd.velocity.magnitude, 25), Time.deltaTime * returnSpeed);
                                sceneCamera.transform.position = Vector3.Lerp(sceneCamera.transform.position, new Vector3(arrow.position.x, Mathf.Clamp(sceneCamera.orthographicSize - orgSize, 0, sceneCamera.orthographicSize - orgSize), sceneCamera.transform.position.z), Time.deltaTime * returnSpeed);

                                sceneCamera.transform.position = new Vector3(sceneCamera.transform.position.x, 0, sceneCamera.transform.position.z );
                            }

                            // This last assignment sets the position for the frame: x on the
                            // arrow, and y at the arrow's y but not below max(size - orgSize, 0).
                            sceneCamera.transform.position = new Vector3(arrow.position.x, Mathf.Clamp(arrow.position.y, Mathf.Clamp(sceneCamera.orthographicSize - orgSize, 0, sceneCamera.orthographicSize - orgSize), arrow.position.y), sceneCamera.transform.position.z);
                            
                        }  
                    
                    break;
                case DuelStateEnum.EnemyReady:
                    
                        // Same as PlayerReady but centred on the enemy.
                        sceneCamera.transform.position = Vector3.Lerp(sceneCamera.transform.position, new Vector3(enemyCharacter.transform.position.x, 0, sceneCamera.transform.position.z), Time.deltaTime * returnSpeed);
                    
                    break;
                case DuelStateEnum.EnemyShoot:
                   
                        if(arrow != null)
                        {
                                 Rigidbody2D rgd = arrow.GetComponent<Rigidbody2D>();
                            if(rgd != null)
                            {   
                               sceneCamera.orthographicSize = Mathf.Lerp(sceneCamera.orthographicSize, Mathf.Clamp(rgd.velocity.magnitude, rgd.velocity.magnitude, 25), Time.deltaTime * returnSpeed);
                                sceneCamera.transform.position = Vector3.Lerp(sceneCamera.transform.position, new Vector3(arrow.position.x, Mathf.Clamp(sceneCamera.orthographicSize - orgSize, 0, sceneCamera.orthographicSize - orgSize), sceneCamera.transform.position.z), Time.deltaTime * returnSpeed);
                                sceneCamera.transform.position = new Vector3(sceneCamera.transform.position.x, 0 , sceneCamera.transform.position.z );
                            }

                            // Mirror of the PlayShoot branch for the enemy's arrow.
                            sceneCamera.transform.position = new Vector3(arrow.position.x, Mathf.Clamp(arrow.position.y, Mathf.Clamp(sceneCamera.orthographicSize - orgSize, 0, sceneCamera.orthographicSize - orgSize), arrow.position.y), sceneCamera.transform.position.z);
                        }               
                    
                    break;
            }       
        }
    }

    /// <summary>
    /// Handles the debug keys first. Then, while a round has started and is not finished, it runs
    /// the per-mode frame work: the camera for Classical, Obstacle and Duel, and enemy motion for
    /// Move and Escape.
    /// </summary>
    void Update()
    {
        // Space both posts ShootApple, which ends the round as a hit, and advances the duel state
        // machine.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            XJEventManager.Instance.PostNotification("ShootApple", this, null);
             
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            GameData.Instance.dataUnion.duelState.GoNext();
        }

        // K costs the player a heart and posts NextProcess; at 0 hearts the game is lost.
        // mainCharacter and dataUnion.mainCharacter are the same object, set together in
        // CreatePlayer.
        if (Input.GetKeyDown(KeyCode.K))
        {
            mainCharacter.Heart -= 1;
            XJEventManager.Instance.PostNotification("NextProcess", this, null); 
            if(GameData.Instance.dataUnion.mainCharacter.Heart <= 0)
            {
                GameData.Instance.dataUnion.isWin = false;
                XJEventManager.Instance.PostNotification("GameOver", this, null);
            }
            
        }



        if (!isFinishGame)
        {
            if (isStartGame)
            {
                // The camera reference is refreshed every frame from the second enabled camera.
                sceneCamera = Camera.allCameras [1];
                float enemyMoveSpeed = 5;
                var arrow = GameData.Instance.dataUnion.currArrow;
                switch (gameMode)
                {
                    case GameMode.Classical:
                        MoveCameraFoward(arrow);
                        break;
                    case GameMode.Move:
                        if (isCarStartMove)
                        { 
                            enemyMoveSpeed = 5;
                            // Vertical speed is (5 + horizontalDeltaTime * stage) /
                            // horizontalTotalTime, the same value Init and RefreshScene store as
                            // dataUnion.moveSpeed.
                            enemyCharacter.transform.position += new Vector3(0, dir * (enemyMoveSpeed + stage.horizontalDeltaTime* GameData.Instance.dataUnion.currEnterProcess) / stage.horizontalTotalTime * Time.deltaTime, 0);
                            // Keeps the enemy between y -5 and 0, snapping it to the bound and
                            // reversing dir at each end.
                            if (enemyCharacter.transform.position.y >= 0)
                            {
                                enemyCharacter.transform.position = new Vector3(enemyCharacter.transform.position.x, 0, enemyCharacter.transform.position.z);
                                dir *= -1;
                            }
                            else if (enemyCharacter.transform.position.y <= -5)
                            {
                                enemyCharacter.transform.position = new Vector3(enemyCharacter.transform.position.x, -5, enemyCharacter.transform.position.z);
                                dir *= -1;
                            }

                            if (upDownMachine != null)
                            {
                                // The machine moves opposite to the enemy at 0.78 of its speed.
                                upDownMachine.position += new Vector3(0, dir * -1 * (enemyMoveSpeed + stage.horizontalDeltaTime * GameData.Instance.dataUnion.currEnterProcess) / stage.horizontalTotalTime * Time.deltaTime * 0.78f, 0);
                            }
                        }

                        break;
                    case GameMode.Obstacle:
                        MoveCameraFoward(arrow);
                        break;
                    case GameMode.Escape:
                        if (isCarStartMove)
                        {
                            // Reaching stonePositionX - 2.5 ends the round: the trip animation
                            // plays, the apple falls, specialTrigger becomes 1, EnemyDead is
                            // posted, and isFinishGame stops further movement.
                            if (enemyCharacter.transform.position.x  >= stonePositionX  - 2.5f)
                            {
                                SkeletonAnimation sa = enemyCharacter.transform.Find("skeleton").GetComponent<SkeletonAnimation>();
                                if (sa != null)
                                {
                                    sa.AnimationName = "Trip";
                                }
                                AppleDrop();
                                GameData.Instance.dataUnion.specialTrigger = 1;
                                XJEventManager.Instance.PostNotification("EnemyDead", this, null);
                                isFinishGame = true;
                            } 
                            else
                            {
                                enemyMoveSpeed = 13;
                                var escapeTime = stage.escapeTime - 0.08f * GameData.Instance.dataUnion.currEnterProcess;
                                escapeTime = Mathf.Clamp(escapeTime, 0.1f, escapeTime);
                                // The x step per frame is dir * 13 / escapeTime * deltaTime, using
                                // the same floored escapeTime as Init and RefreshScene.
                                enemyCharacter.transform.position = enemyCharacter.transform.position + new Vector3(dir * (enemyMoveSpeed / escapeTime) * Time.deltaTime, 0, 0);
                                
                            }
                           
                        }

                        break;
                    case GameMode.Duel:
                        MoveCameraFollow(arrow);
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Spawns the player prefab at the given point and initialises it with id "0". It publishes the
    /// player as both mainCharacter and dataUnion.mainCharacter, then shifts it 6 left in Escape
    /// and 10 left in Duel.
    /// </summary>
    void CreatePlayer(string characterId, Vector3 position)
    {
        var prefab = Resources.Load("Prefab/Character/player") as GameObject;
        var instance = GameObject.Instantiate(prefab);
        instance.transform.localScale = Vector3.one;
        var character = instance.GetComponent<Character>();
        character.Initialize(CharacterType.Player, "0");
        instance.transform.position = position;
        GameData.Instance.dataUnion.mainCharacter = character;
        this.mainCharacter = character;

        switch (gameMode)
        {
            case GameMode.Escape: 
                instance.transform.position += new Vector3(-6, 0, 0); 
                break;
            case GameMode.Duel:
                instance.transform.position += new Vector3(-10, 0, 0); 
                break;
         
        }
    }

    /// <summary>
    /// Loads the opponent prefab whose name ends with the NPC's modelAction, then places,
    /// initialises and publishes it. Its apple and wall are built around the unshifted position.
    /// The Escape (+2) and Duel (+10) shifts come last, so parented props move with the opponent
    /// and unparented ones keep their spot.
    /// </summary>
    Character CreateOpponent(string characterId, Vector3 position, int layer = 0, CharacterType type = CharacterType.Opponent)
    {
        var prefab = Resources.Load("Prefab/Character/opponent" + GameData.Instance.npcDataDictionary[characterId].modelAction) as GameObject;
        var instance = GameObject.Instantiate(prefab);
        instance.transform.position = position;
        var character = instance.GetComponent<Character>();

        character.Initialize(type, characterId);
        GameData.Instance.dataUnion.enemyCharacter = character;
     
        enemyCharacter = character;

        preEnemyPos = enemyCharacter.transform.position;

        CreateApple(instance.transform, false, true);
        CreateWall(instance.transform);
        switch (gameMode)
        {
            case GameMode.Escape:
                instance.transform.position += new Vector3(2, 0, 0); 
                break;
            case GameMode.Duel:
                instance.transform.position += new Vector3(10, 0, 0); 
                break;
        }

        return character;
    }

    /// <summary>
    /// Spawns an apple for the opponent, or on the player's head when isPlayer is set, and decides
    /// per mode how it arrives and what it is attached to.
    /// </summary>
    void CreateApple(Transform opponent, bool isPlayer = false, bool isFirst = false)
    {
        var applePrefab = Resources.Load("Prefab/Item/Apple") as GameObject;
        var instance = GameObject.Instantiate(applePrefab);
        var appleOffsetX = 0.13f;
        float heightDelta = 4.85f;
        var time = 0.2f;
        if (isPlayer)
        {
            instance.transform.position = mainCharacter.characterPartController.head.position + new Vector3(0, 1.0f, 0);
            instance.transform.SetParent(mainCharacter.transform, true);
        }
        else
        {
            this.apple = instance;
            // Starts 3 units above its resting height, 4.85 above the opponent, so the modes that
            // tween it down show a 0.2 s drop.
            instance.transform.position = opponent.position + new Vector3(appleOffsetX, heightDelta + 3.0f, 0);
        }

        switch (gameMode)
        {
            case GameMode.Classical:
                
                instance.transform.DOMoveY(opponent.position.y + heightDelta, time);
                // Not parented in Classical and Obstacle, so it goes into otherList for ResetData
                // to destroy.
                otherList.Add(instance);
                break;
            case GameMode.Move:
                instance.transform.position = opponent.position + new Vector3(appleOffsetX, heightDelta, 0);
                // In Move and Escape the apple is placed at rest right away and parented so it
                // rides with the moving opponent.
                instance.transform.SetParent(opponent, true);
                break;
            case GameMode.Obstacle:
                instance.transform.DOMoveY(opponent.position.y + heightDelta, time);
                otherList.Add(instance);
                break;
            case GameMode.Escape:
                instance.transform.position = opponent.position + new Vector3(appleOffsetX, heightDelta, 0);
                instance.transform.SetParent(opponent, true);
                break;
            case GameMode.Duel:

                // The player's Duel apple is parented to the player's body and flagged isPlayer on
                // its AppleScript.
                if (isPlayer)
                {
                    instance.transform.DOMoveY(opponent.position.y + heightDelta, time);
                    instance.transform.SetParent(mainCharacter.characterPartController.body, true);
                    var appleScr = instance.GetComponent<AppleScript>();
                    Debug.Log(appleScr.isPlayer);
                    if(appleScr != null)
                    {
                        Debug.Log("start to create");
                        appleScr.isPlayer = true;
                    }
                }
                else
                {
                    instance.transform.DOMoveY(opponent.position.y + heightDelta, time);
                    instance.transform.SetParent(opponent, true);
                    // On the first creation from CreateOpponent, a second apple is also made on
                    // the player's head so both sides carry one; calls from NextProcess leave
                    // isFirst false.
                    if(isFirst)
                    {
                        applePrefab = Resources.Load("Prefab/Item/Apple") as GameObject;
                        instance = GameObject.Instantiate(applePrefab);
                        instance.transform.position = mainCharacter.characterPartController.head.position + new Vector3(0, 1.0f, 0);

                         var appleScr = instance.GetComponent<AppleScript>();
                               
                         
                        if(appleScr != null)
                        {
                            appleScr.isPlayer = true;
                        }

                        instance.transform.DOMoveY(opponent.position.y + heightDelta, time);
                        instance.transform.SetParent(mainCharacter.characterPartController.body, true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Shows the next stage number (currEnterProcess + 1) on the Move wall, left-padded with zeros
    /// to three digits and spaced out; stage 4 gives "005" and then "0  0  5". It does nothing
    /// unless the Move wall's text was found.
    /// </summary>
    void SetMoveSpeed()
    {
        if (moveSpeed != null)
        {
            var speed = (GameData.Instance.dataUnion.currEnterProcess + 1).ToString();
            int len = speed.Length;
            for (int i = 0; i < 3 - len; i++)
            {
                speed = "0" + speed;
            }
            if (speed.Length >= 3)
            {
                speed = speed [0] + "  " + speed [1] + "  " + speed [2];
            }
            moveSpeed.text = speed;
        }
    }

    /// <summary>
    /// Builds the mode's wall and extra props next to the opponent.
    /// </summary>
    void CreateWall(Transform opponent)
    {
        GameObject prefab = null;
        GameObject instance = null;
        var wallHeight = 1.84f;
        switch (gameMode)
        {
            case GameMode.Classical:
                prefab = Resources.Load("Prefab/Item/Classical/Wall") as GameObject;
                instance = GameObject.Instantiate(prefab);
                instance.transform.position = opponent.position + new Vector3(2.37f, wallHeight, 0);
                otherList.Add(instance);
                break;
            case GameMode.Move:
                prefab = Resources.Load("Prefab/Item/Move/LongWall") as GameObject;
                instance = GameObject.Instantiate(prefab);
                instance.transform.position = opponent.position + new Vector3(2.0f, wallHeight + 2.62f, 0);
                // The long wall's text becomes the stage counter that SetMoveSpeed writes.
                moveSpeed = instance.transform.Find("skeleton/Canvas/Text").GetComponent<Text>();
                SetMoveSpeed();
                otherList.Add(instance);

                prefab = Resources.Load("Prefab/Item/Move/UpDown Machine") as GameObject;
                instance = GameObject.Instantiate(prefab);
                instance.transform.position = opponent.position + new Vector3(2.32f, wallHeight + 5.6f, 0);
                // Kept so Update can move the machine opposite to the enemy.
                upDownMachine = instance.transform;
                otherList.Add(instance);


                prefab = Resources.Load("Prefab/Item/Move/Car") as GameObject;
                instance = GameObject.Instantiate(prefab);
                // The car is parented to the opponent, so it is destroyed along with the opponent
                // in ResetData without being in otherList.
                instance.transform.SetParent(opponent, true);
                instance.transform.localPosition = new Vector3(-1.75f, 0.28f, 0);
                break;
            case GameMode.Obstacle:
                prefab = Resources.Load("Prefab/Item/Obstacle/Wall") as GameObject;
                instance = GameObject.Instantiate(prefab);
                instance.transform.position = opponent.position + new Vector3(2.37f, wallHeight + 1.1f, 0);
                otherList.Add(instance);
                break;
            case GameMode.Escape:
                prefab = Resources.Load("Prefab/Item/Escape/Wall") as GameObject;
                instance = GameObject.Instantiate(prefab);
                instance.transform.position = opponent.position + new Vector3(0.95f, wallHeight - 2.04f + 0.07f, 0);
                instance.transform.SetParent(opponent, true);
                otherList.Add(instance);


                prefab = Resources.Load("Prefab/Item/Escape/ConveyerBelt") as GameObject;
                instance = GameObject.Instantiate(prefab);
                instance.transform.position = opponent.position + new Vector3(7.21f, -wallHeight + 1.28f, 0);
                // The conveyor belt is not parented, so it keeps the position computed before
                // CreateOpponent's Escape shift.
                otherList.Add(instance);

                break;
            case GameMode.Duel:
                prefab = Resources.Load("Prefab/Item/Duel/Wall") as GameObject;
                instance = GameObject.Instantiate(prefab);
                instance.transform.SetParent(opponent, true);
                instance.transform.position = opponent.position + new Vector3(2.0f, wallHeight, 0);
              
                otherList.Add(instance);

                break; 
        }
    }

    /// <summary>
    /// In Obstacle mode only, it builds the stack on the first call or re-centres the existing one.
    /// obstacles must be non-null, which Init ensures for this mode.
    /// </summary>
    public void CreateObstacle()
    {
        switch (gameMode)
        {
            case GameMode.Obstacle:
                GameObject prefab = null;
                GameObject instance = null;
                var midX = 0.0f;
                if (obstacles.Count == 0)
                {
                    // The first stack holds obstacleInitNum + stage pieces (6 at stage 0), each
                    // 0.735 above the last, starting at the enemy's y.
                    for (int i = 0; i < obstacleInitNum + GameData.Instance.dataUnion.currEnterProcess; i++)
                    {
                        prefab = Resources.Load("Prefab/Item/Obstacle/Obstacle") as GameObject;
                        instance = GameObject.Instantiate(prefab);
                        midX = (mainCharacter.transform.position.x + enemyCharacter.transform.position.x) / 2;
                        instance.transform.position = new Vector3(midX, enemyCharacter.transform.position.y + i * obstacleHeight, instance.transform.position.z);
                        obstacles.Add(instance.transform);
                    }
                }
                else
                {
                    // Re-centring uses mainCharacterPos, the player's tween target, so the stack
                    // sits midway once the player arrives.
                    midX = (mainCharacterPos.x + enemyCharacter.transform.position.x) / 2;
                    for (int i = 0; i < obstacles.Count; i++)
                    {
                        if (obstacles [i] != null)
                        {
                            obstacles [i].position = new Vector3(midX, enemyCharacter.transform.position.y + i * obstacleHeight, obstacles [i].position.z);
                        }
                    }
                }

                break;
            default:
                break;
        } 
        
    }

    /// <summary>
    /// The sender must be a Character, and only an opponent counts. Sets the win, drops the apple,
    /// sets specialTrigger to 0, and posts EnemyDead unless the round already finished (as
    /// ShootApple does). isFinishGame is then set through FishiGameDelay.
    /// </summary>
    void MonsterKilled(object sender, EventArgs args)
    {

        Character enemy = (Character)sender;
        if (enemy.CharacterType == CharacterType.Opponent)
        {
            GameData.Instance.dataUnion.isWin = true;
            AppleDrop();
            GameData.Instance.dataUnion.specialTrigger = 0;
            if (!isFinishGame)
            {
                
                XJEventManager.Instance.PostNotification("EnemyDead", this, null);
            }

            StartCoroutine(FishiGameDelay(0));
        }
    }

    IEnumerator FishiGameDelay(float time)
    {
        yield return new WaitForSeconds(time);
        isFinishGame = true;
    }

    /// <summary>
    /// Turns the opponent's apple into a falling solid: the collider stops being a trigger, the
    /// rigidbody becomes Dynamic with gravity 1, and it gets a one-time force of appleDownV. Does
    /// nothing when the apple is gone or was never made.
    /// </summary>
    void AppleDrop()
    {
        if (apple != null)
        {
            Collider2D col = apple.GetComponent<Collider2D>();
            if (col != null)
            {
                col.isTrigger = false;
            }
            Rigidbody2D rgd = apple.GetComponent<Rigidbody2D>();
            if (rgd != null)
            {
                rgd.bodyType = RigidbodyType2D.Dynamic;
                rgd.gravityScale = 1;
                rgd.AddForce(appleDownV);
            }
        }
    }



    void ShootMiss(object sender, EventArgs args)
    {
       
    }

    void PlayerKilled(object sender, EventArgs args)
    {
        isFinishGame = true;
        Character player = (Character)sender;
        if (player.CharacterType == CharacterType.Player)
        {
            if (!isFinishGame)
            {
                isFinishGame = true;
                GameData.Instance.dataUnion.isWin = false;
                GameData.Instance.dataUnion.mainCharacter.Attacks.Reset();
            }
        }
    }

    /// <summary>
    /// The submitted score is the sum of the best-stage counts for Classical, Move, Obstacle and
    /// Escape.
    /// </summary>
    void CalculatTotalMark()
    {
        int totalMark = GameData.Instance.profileData.MaxClassicalStageNum +
                        GameData.Instance.profileData.MaxMoveStageNum +
                        GameData.Instance.profileData.MaxObstacleStageNum +
                        GameData.Instance.profileData.MaxEscapeStageNum;
        PluginManager.Instance.SubmitScore(totalMark);
    }

    /// <summary>
    /// Raises the mode's best-stage count when the just-cleared stage reaches it, submits the new
    /// total, then updates the unlocked mode count. It must run before currEnterProcess is
    /// incremented, as NextProcess does.
    /// </summary>
    void CalculatePoint()
    {
        switch (gameMode)
        {
            case GameMode.Classical:
                if (GameData.Instance.dataUnion.currEnterProcess >= GameData.Instance.profileData.MaxClassicalStageNum)
                {
                    // For example, clearing stage 4 with a stored best of 4 records 5, while a
                    // stored best of 6 is left alone.
                    GameData.Instance.profileData.MaxClassicalStageNum = GameData.Instance.dataUnion.currEnterProcess + 1;
                    CalculatTotalMark(); 
                }
                break;
               
            case GameMode.Move:
                if (GameData.Instance.dataUnion.currEnterProcess >= GameData.Instance.profileData.MaxMoveStageNum)
                {
                    GameData.Instance.profileData.MaxMoveStageNum = GameData.Instance.dataUnion.currEnterProcess + 1;
                    CalculatTotalMark(); 
                }
                break;
            case GameMode.Obstacle:
                if (GameData.Instance.dataUnion.currEnterProcess >= GameData.Instance.profileData.MaxObstacleStageNum)
                {
                    GameData.Instance.profileData.MaxObstacleStageNum = GameData.Instance.dataUnion.currEnterProcess + 1;
                    CalculatTotalMark(); 
                }
                break;
            case GameMode.Escape:
                if (GameData.Instance.dataUnion.currEnterProcess >= GameData.Instance.profileData.MaxEscapeStageNum)
                {
                    GameData.Instance.profileData.MaxEscapeStageNum = GameData.Instance.dataUnion.currEnterProcess + 1;
                    CalculatTotalMark();
                }
                break;
        }

        var totalStage = GameData.Instance.profileData.MaxClassicalStageNum +
                         GameData.Instance.profileData.MaxMoveStageNum +
                         GameData.Instance.profileData.MaxObstacleStageNum +
                         GameData.Instance.profileData.MaxEscapeStageNum;


        if (GameData.Instance.profileData.CurrUnlockMode < 4)
        {
            for (int i = 0; i < 4; i++)
            {
                // Stage keys "102" to "105" hold the thresholds. Each threshold met sets
                // CurrUnlockMode to i + 1, so the last one met in the loop decides the value; the
                // loop is skipped once the count reaches 4.
                if (totalStage >= GameData.Instance.stageDataDictionary["" + (102 + i)].demandTotalPoint)
                {
                    GameData.Instance.profileData.CurrUnlockMode = i + 1;
                }
            } 
        }
        
    }

    /// <summary>
    /// Re-lays out the current round for currEnterProcess without rebuilding the characters,
    /// switching on the stage type. isNext is true after a cleared stage and adds one obstacle in
    /// Obstacle mode; non-Duel modes post NextProcess at the end.
    /// </summary>
    public void RefreshScene(bool isNext)
    {
        isFinishGame = false;
        
        GameObject prefab = null;
        GameObject instance = null;
        switch (stage.stageType)
        {
            case StageType.Classical:
  
                    currProcess = GameData.Instance.dataUnion.currEnterProcess;
                    if (itemsSceneList.Count <= Max_ItemScene )
                    {
                        prefab = Resources.Load("Prefab/Scene/itemsScene1") as GameObject;
                        instance = GameObject.Instantiate(prefab);
                        instance.transform.SetParent(scene.transform,  true);
                        instance.transform.localScale = Vector3.one;
                        instance.transform.position = scene.transform.position + new Vector3(-36 * (itemsSceneList.Count - 1), 0, 0);
                        itemsSceneList.Add(instance);
                    }

                

                    StopAllCoroutines();
                    // Restarts the eat timer for the new stage, after stopping every coroutine on
                    // this component.
                    StartCoroutine(EatApple());
               
                ChangeArrowPower();
                ResetDistance();  
                break;
            case StageType.Move:
                // Move mode keeps the player and camera fixed, and only the counter text and the
                // enemy speed change.
                SetMoveSpeed();
                GameData.Instance.dataUnion.moveSpeed = (5.0f + stage.horizontalDeltaTime * GameData.Instance.dataUnion.currEnterProcess) / stage.horizontalTotalTime;  
                break;
            case StageType.Obstacle:
                currProcess = GameData.Instance.dataUnion.currEnterProcess;
                ResetDistance();
                // Uses the player's tween target set by ResetDistance just above.
                var midX = (mainCharacterPos.x + enemyCharacter.transform.position.x) / 2;
                if (obstacles != null)
                {
                    for (int i = 0; i < obstacles.Count; i++)
                    {
                        if (obstacles [i] != null)
                        {
                            obstacles [i].position = new Vector3(midX, enemyCharacter.transform.position.y + i * obstacleHeight, obstacles [i].position.z);
                        }   
                    }
                    if (isNext)
                    {
                        var obstaclePrefab = Resources.Load("Prefab/Item/Obstacle/Obstacle") as GameObject;
                        var obstacle = GameObject.Instantiate(obstaclePrefab);

                        // The new obstacle goes at index obstacleInitNum + stage - 1 above the
                        // enemy. NextProcess has already incremented the stage, so at stage 1 it
                        // sits at index 6, just above the six initial ones at 0..5.
                        var tmpY = enemyCharacter.transform.position.y + (obstacleInitNum + currProcess - 1) * obstacleHeight;
                        obstacle.transform.position = new Vector3(midX, tmpY, obstacle.transform.position.z);
                        var spine = obstacle.GetComponentInChildren<SkeletonAnimation>();
                        if (spine != null)
                        {
                            spine.AnimationName = "animation";

                        }
                        obstacles.Add(obstacle.transform);
                    }
                }
                if (itemsSceneList.Count <= Max_ItemScene)
                {
                    prefab = Resources.Load("Prefab/Scene/itemsScene3") as GameObject;
                    instance = GameObject.Instantiate(prefab);
                    instance.transform.SetParent(scene.transform,  true);
                    instance.transform.localScale = Vector3.one;
                    instance.transform.position = scene.transform.position + new Vector3(-20 * (itemsSceneList.Count - 1), 0, 0);
                    itemsSceneList.Add(instance);
                }

                ChangeArrowPower();
                break;
            case StageType.Escape:
                currProcess = GameData.Instance.dataUnion.currEnterProcess;
                // Puts the escaping enemy back at its start (the recorded position plus the Escape
                // +2 shift) and recomputes the speed for the new stage.
                enemyCharacter.transform.position = preEnemyPos + new Vector3(2, 0, 0);
                ResetDistanceRealtime();
                var escapeTime = stage.escapeTime - 0.08f * GameData.Instance.dataUnion.currEnterProcess;
                escapeTime = Mathf.Clamp(escapeTime, 0.1f, escapeTime);
                GameData.Instance.dataUnion.moveSpeed = 13.0f / escapeTime;
                break;
            case StageType.Duel:
                 currProcess = GameData.Instance.dataUnion.currEnterProcess;

                break;
        }

        if(gameMode != GameMode.Duel)
        {
            XJEventManager.Instance.PostNotification("NextProcess", this, null); 
        }
    }

    /// <summary>
    /// Runs after a hit. In Duel it takes a heart from the loser and ends the match at 0; in the
    /// other modes it pays finishRewardNum * (stage + 1) coins. It then records best stages,
    /// advances currEnterProcess, waits 1 s, re-lays out the scene and gives the opponent a new
    /// apple.
    /// </summary>
    IEnumerator NextProcess()
    {
        AudioManager.Instance.PlayTone("ShootApple");



        switch (gameMode)
        {
            case GameMode.Duel:
               
                // winCharacter comes from dataUnion and must be set before ShootApple fires in
                // Duel.
                Character win = GameData.Instance.dataUnion.winCharacter;
                if(win.CharacterType == CharacterType.Player)
                {
                    GameData.Instance.dataUnion.enemyCharacter.Heart -= 1;
                    if(GameData.Instance.dataUnion.enemyCharacter.Heart <= 0)
                    {
                        GameData.Instance.dataUnion.isWin = true;
                        // Duel pays a flat finishRewardNum, and only for the final win.
                        GameData.Instance.profileData.Coin += (int)(stage.finishRewardNum); 
                        GameData.Instance.dataUnion.currCoinReward = (int)(stage.finishRewardNum);
                        XJEventManager.Instance.PostNotification("GameOver", this, null);
                    } 
                }

                if(win.CharacterType == CharacterType.Opponent)
                {
                    GameData.Instance.dataUnion.mainCharacter.Heart -= 1;
                    if(GameData.Instance.dataUnion.mainCharacter.Heart <= 0)
                    {
                        GameData.Instance.dataUnion.isWin = false;
                        GameData.Instance.dataUnion.specialTrigger = 2;
                        XJEventManager.Instance.PostNotification("EnemyDead", this, null);
                    }
                }
                XJEventManager.Instance.PostNotification("NextProcess", this, null); 

                break;
        }

        switch (gameMode)
        {
            case GameMode.Classical:
                // For example, finishRewardNum 10 at stage 2 pays 30, added both to saved coins
                // and to this session's currCoinReward.
                GameData.Instance.profileData.Coin +=(int)(stage.finishRewardNum) * (GameData.Instance.dataUnion.currEnterProcess + 1); 
                GameData.Instance.dataUnion.currCoinReward +=(int)(stage.finishRewardNum) * (GameData.Instance.dataUnion.currEnterProcess + 1);
                break;
               
            case GameMode.Move:
                GameData.Instance.profileData.Coin += (int)(stage.finishRewardNum) * (GameData.Instance.dataUnion.currEnterProcess + 1); 
                GameData.Instance.dataUnion.currCoinReward += (int)(stage.finishRewardNum) * (GameData.Instance.dataUnion.currEnterProcess + 1);
                break;
            case GameMode.Obstacle:
            case GameMode.Escape:
                GameData.Instance.profileData.Coin += (int)(stage.finishRewardNum) * (GameData.Instance.dataUnion.currEnterProcess + 1); 
               GameData.Instance.dataUnion.currCoinReward +=(int)(stage.finishRewardNum)* (GameData.Instance.dataUnion.currEnterProcess + 1);
                break;
 
        }


       

        CalculatePoint();

        // Incremented after CalculatePoint so the best-stage check uses the stage just cleared.
        GameData.Instance.dataUnion.currEnterProcess++;
        yield return new WaitForSeconds(1);
        RefreshScene(true);
        // The new apple is made as the player's when isPlayerHeadCreate is set; isFirst stays
        // false.
        CreateApple(GameData.Instance.dataUnion.enemyCharacter.transform, GameData.Instance.dataUnion.isPlayerHeadCreate);
    }

    /// <summary>
    /// Marks a hit and ends the round so Update and EatApple stop acting, then starts NextProcess
    /// by name.
    /// </summary>
    void ShootApple(object sender, EventArgs args)
    {
        isShootApple = true;
        isFinishGame = true;
        StartCoroutine("NextProcess");
    }
}
