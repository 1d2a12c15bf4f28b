/*
 * Controls the player body in a descending-tower game. It bounces off ring walls, smashes through
 * them when in the fire or aura state, scores on passing gap triggers, and handles death, revive
 * and level completion. Each physics step, FixedUpdate casts a short ray downward and branches on
 * the name or tag of what it hits, then shapes the vertical speed and pulls the "3DCamera" down
 * behind the body. OnTriggerEnter applies the same smash, shield or death rules to "ZhangAi"
 * obstacles and handles pickups. Death runs through GameOver游戏失败, whose countdown offers a
 * rewarded-ad revive (jindutiao进度条, then ContinueBtn, then CreateNewWall); success stores the
 * score and reloads "Main".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RENLAVO;

/// <summary>
/// Relies on a fixed child order on this object: child 0 is a ball-mode fire-state object, child 1
/// is the role-mode equivalent (and also the trail for character 10), child 2 is the shield and
/// child 3 is the aura, which has two particle sub-children. Scene lookups by absolute path assume
/// the Canvas layout resolved in Start.
/// </summary>
public class BallRebound : MonoBehaviour {
    private Rigidbody rigidbodyCom;
    private GameObject go;
    private GameObject camPos;
    private float camwithballlength;
    private bool isvelocity;
    private bool isFail;
    private bool isSuccess;
    /// <summary>
    /// Counts gap passes since the last plain bounce. Each Trigger pass adds 1 while no aura is
    /// active; at 3 the fire look turns on, and at 3 or more the next obstacle or wall is smashed.
    /// A plain bounce resets it to 0 and a smash resets it to 1. For example, three gaps in a row
    /// give 3, so the fourth contact smashes.
    /// </summary>
    private int zoneIndex;
    private int CurrentScore;
    private int BestScore;
    public Text currentScoreText;
    public Text bestScoreText;
    private bool isCamMove;
    public GameObject scheduleImg;
    private float scheduleIndex;
    private int stepIndex;
    public GameObject gameoverImg;
    public GameObject successImg;
    public GameObject continueBtn;
    private GameObject continueImg;
    private GameObject otherGo;
    private GameObject gongnengBtn;
    private GameObject guangquanImg;
    private GameObject taptoStartGo;
    private GameObject completedText;
    private GameObject mubiaojinduImg;
    private TrailRenderer tra;
    private float vectortimer;
    public ParticleSystemRenderer par;
    private float camMoveTimer;
    private Animator anim;
    private bool isContinue;
    /// <summary>
    /// Set on the first death. Nothing in this class clears it, so the five-second continue offer
    /// appears only once per loaded instance; any later death goes straight to the TapToStart
    /// prompt.
    /// </summary>
    private bool isContineFail;
    /// <summary>
    /// Set when a rewarded ad finishes. The end callback of the death countdown sequence checks it,
    /// so a revived run keeps its carried-over score and its continue widgets are not hidden a
    /// second time.
    /// </summary>
    private bool isjindutiao进度条中;
    private bool isFirstJump;
    private bool isXiaLuo;
    private bool iswudifantan;
    private bool iswudifantanhoumove;
    private bool isDeathCamMove;
    private int colorRan;
    private GameObject wallMoveGo;
    private Vector3 posDeath;
    private float chushiCamPos;
    private bool isCanCamMove;
    private bool isContinueCamMove;
    private bool isProtective;
    /// <summary>
    /// Aura charges. A Zone pickup or the Space key adds 4, and each smash made while it is
    /// positive removes one. Worked through: 4→3 and 3→2 only decrement, 2→1 also dims the aura
    /// particles, and 1→0 hides the aura. A smash made while it is 0 makes the body rebound
    /// instead.
    /// </summary>
    private int isZone;
    private Sequence seq;
    private bool isNewZhangAiFanTan;
    private bool isNewZhangAiDeath;
    private bool isDeathDontFanTan;
    private float camposWithWallLength;
    private float camposWithNewZhangAi;
    private int camposWithNewZHangAiIndex;
    private int triggerDragonIndex;
    private Material ballColor;
    private Material colorRole;
    private Material colorIndex;
    private bool isHideAllDeath;
    public bool isXiaoHuoLongProtective;
    private bool isDeathContinue;
    private GameObject cylinderGo;
    private bool isNewVersionGameOver;
    private bool isCanPanDuanNewVersionDeath;
    private bool isNewVersionTriggerDeath;
    private float cylinderMoveSpeedNewVersion;
    private float camMoveSpeedLerp;
    private float camMoveTimeScale;
    private bool isNewVersion;
    private Vector3 m_preVelocity = Vector3.zero;
    private bool iscollision = true;
    /// <summary>
    /// Base launch speed. Start overwrites it with 6.5 in ball mode and 5 in role mode. The rise
    /// easing in FixedUpdate always starts from this value.
    /// </summary>
    private float upvelocity = 7.5f;
    /// <summary>
    /// Terminal fall speed. Start recomputes it so that it grows very slightly with the level
    /// number.
    /// </summary>
    private float downlocity = -5f;
    private bool isFirst = true;
    private bool isShake = true;
    private bool isZhangAiShake = true;
    /// <summary>
    /// Shared gate that is cleared for 0.1 s after every smash or gap pass. Only the OnTriggerEnter
    /// "ZhangAi" check reads it, so a trigger obstacle touched in that window is ignored.
    /// </summary>
    private bool isCanUseNewZhangAi = true;
    /// <summary>
    /// Per-physics-step camera offset applied while iswudifantan is set. At -0.1 the camera drops
    /// 0.1 units each fixed step.
    /// </summary>
    private float camMoveSpeed = -0.1f;
    private bool isCanCamMoveNewVersion = true;

    void Start () {
        rigidbodyCom = transform.GetComponent<Rigidbody>();
        camPos = GameObject.Find("3DCamera");
        currentScoreText = GameObject.Find("/Canvas/Game/CurrentS/CurrentScore").GetComponent<Text>();
        bestScoreText = GameObject.Find("/Canvas/Game/BestS/BestScore").GetComponent<Text>();
        scheduleImg = GameObject.Find("/Canvas/Game/jindu/jindutiao/Image");
        gameoverImg = GameObject.Find("/Canvas/Game/GameOver");
        successImg = GameObject.Find("/Canvas/Game/OtherGo/Success");
        continueBtn = GameObject.Find("/Canvas/Game/GameOver/ContinueButton");
        otherGo = GameObject.Find("/Canvas/Game/OtherGo");
        continueImg = GameObject.Find("/Canvas/Game/OtherGo/continue");
        gongnengBtn = GameObject.Find("/Canvas/Game/OtherGo/gongnengBtn");
        guangquanImg = GameObject.Find("/Canvas/Game/OtherGo/guangquanImg");
        taptoStartGo = GameObject.Find("/Canvas/Game/OtherGo/TapToStart");
        completedText = GameObject.Find("/Canvas/Game/Completed/Text");
        mubiaojinduImg = GameObject.Find("/Canvas/Game/jindu/MuBiaog/Image/Image");

        // Only character 10 gets the trail. It is enabled by a coroutine after 0.3 s, so tra stays
        // null until then, and every later use checks for null.
        if (GamePref.sInstance.PlayerIndex哪个角色 == 10)
        {
            StartCoroutine(TrailTime());
        }
          
            
        camwithballlength = camPos.transform.position.y - this.transform.position.y;
        currentScoreText.text = "0";
        bestScoreText.text = "BestScore:" + GamePref.sInstance.BestScore最高分.ToString();        
        anim = transform.GetComponent<Animator>();
        GamePref.sInstance.CurrentRoleIndex = GamePref.sInstance.PlayerIndex哪个角色;

        // A positive value here means the previous level completed and stored its score through
        // the FinalItem branch, so the run continues from that total instead of 0.
        if (DontDestroyReal.Instance.currentScore > 0)
        {
            CurrentScore = DontDestroyReal.Instance.currentScore;
        }
        currentScoreText.text = CurrentScore.ToString();

        // Mode 0 is the ball body and any other value is the role body. The mode decides launch
        // speed, materials, effect children and the death effect throughout the class.
        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            upvelocity = 6.5f;
        }
        else
        {
            upvelocity = 5f;

        }

        // The fall gets 0.0001 faster per level. For example, level 100 gives -5 - 0.01 = -5.01.
        downlocity = -5f - GamePref.sInstance.CurrentGuanQia当前关卡 * 0.0001f;

        seq = DOTween.Sequence();

        ballColor = RENLAVO.DDResourcesDD.Load<Material>("Materials/BallColor");

        // colorRole and colorIndex are cached here. colorIndex goes onto the ball after a smash,
        // and ballColor or colorRole is painted onto the smashed wall segment.
        colorRole = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/ColorRole{0}", GamePref.sInstance.PlayerIndex哪个角色));
        colorIndex = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex));

        // A subscription starts the run with the shield already active. The shield is used up by
        // the first lethal obstacle contact.
        if (GamePref.sInstance.IsSubscription是否有订阅保护罩 == 1)
        {
            isProtective = true;
            transform.GetChild(2).gameObject.SetActive(true); //保护罩
        }

        camMoveSpeed=-0.1f;

        cylinderGo = GameObject.Find("Cylinder");

        // These shared values are read by other components through the DontDestroy singleton. The
        // cylinder speed set here is also copied into DontDestroy.Instance.cylinderMoveSpeed on
        // every wall, obstacle or trigger contact.
        DontDestroy.Instance.chushiCamPosAddLength = 0.5f;

        cylinderMoveSpeedNewVersion = 0.01f;
        DontDestroy.Instance.cylinderMoveSpeedNewVersion = cylinderMoveSpeedNewVersion;

        // Stays false until the first Trigger pass sets it, and any surface contact clears it
        // again.
        isCanCamMoveNewVersion = false;
    }





    private void Update()
    {
        // The Space key grants the same four aura charges and orange aura colour as a Zone pickup.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            isZone = isZone + 4;
            transform.GetChild(3).gameObject.SetActive(true); //光环  
            transform.GetChild(3).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 69 / 255f, 0 / 255f, 255 / 255f);
            transform.GetChild(3).GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 69 / 255f, 0 / 255f, 255 / 255f);
            transform.GetChild(3).GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 69 / 255f, 0 / 255f, 255 / 255f);
        }
        //保护罩
        if (Input.GetKeyDown(KeyCode.B))
        {
            isProtective = true;
            transform.GetChild(2).gameObject.SetActive(true); //保护罩
        }

        // Deactivating the object also stops its Update, FixedUpdate and running coroutines.
        if (Input.GetKeyDown(KeyCode.M))
        {
            gameObject.SetActive(false);
        }
        if (isCanPanDuanNewVersionDeath)
        {
            // Fails the run when the top wall rises to within 0.3 below the camera;
            // isNewVersionGameOver keeps this from firing more than once until a revive
            // (CreateNewWall) clears it, and the check is only armed 0.3 s after a scoring gap.
            if (cylinderGo.transform.GetChild(0).position.y - camPos.transform.position.y > -0.3f && !isNewVersionGameOver)
            {
                isNewVersionGameOver = true;
                GameOver();

            }
        }
       
    }
    //触发器
    private void OnTriggerEnter(Collider collider)
    {
        // Shield pickup. The pickup object is destroyed so it can only be collected once.
        if (collider.transform.tag == "Protective")
        {
            isProtective = true;
            transform.GetChild(2).gameObject.SetActive(true); //保护罩
            Destroy(collider.gameObject);
        }

        // Aura pickup. The aura colour is reset to orange on the root and both sub-particles,
        // undoing the dimmed colour set when only one charge is left.
        if (collider.transform.tag == "Zone")
        {
            isZone = isZone + 4;
            transform.GetChild(3).gameObject.SetActive(true); //光环  
            transform.GetChild(3).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 69 / 255f, 0 / 255f, 255 / 255f);
            transform.GetChild(3).GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 69 / 255f, 0 / 255f, 255 / 255f);
            transform.GetChild(3).GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 69 / 255f, 0 / 255f, 255 / 255f);
            Destroy(collider.gameObject);
        }

        // Obstacle reached through a trigger collider. The isCanUseNewZhangAi gate stops a second
        // trigger from counting within 0.1 s of a smash or gap pass. In vibration mode 1,
        // isZhangAiShake lets this vibrate only once until the next Trigger pass re-arms it.
        if (collider.transform.tag == "ZhangAi"&&isCanUseNewZhangAi)
        {
            if (GamePref.sInstance.Shake震动方式 == 1 && isZhangAiShake)
            {
                Shake();
                isZhangAiShake = false;
            }
            DontDestroy.Instance.isHideDeath = false;
            iswudifantan = false;
            isCamMove = false;
            camposWithNewZhangAi = 0;
            isCanCamMoveNewVersion = false;
            camMoveTimeScale = 0;
            // Smash case, taken when the fire state has built up (zoneIndex of 3 or more) or aura
            // charges remain. Otherwise the shield, then the dragon, then death are tried in that
            // order.
            if (zoneIndex>=3||isZone>0)
            {

                float y = GameObject.Find("/Cylinder").transform.GetChild(0).gameObject.transform.position.y;

                // Distance from the camera down to the top wall of the Cylinder. A gap larger than
                // 2.4 is replaced by the small value 0.03.
                camposWithNewZhangAi = camPos.transform.position.y - y;
                if (camposWithNewZhangAi > 2.4f)
                {
                    camposWithNewZhangAi = 0.03f;
                    DDLog.Log(camposWithNewZhangAi);
                }

                StartCoroutine(DontUseZhangAi());
                if (tra!=null)
                {
                    tra.time = 0.3f;

                }
                GamePool.Music无敌撞();
                if (GamePref.sInstance.Shake震动方式 == 2)
                {
                    Shake();

                }
               
                StartCoroutine(BallAnimation());
                stepIndex++;
                Schedule();
                // The camera target is set just below the smashed obstacle, and CameraMove is
                // asked to follow it.
                DontDestroy.Instance.currentCameraY = collider.transform.position.y - 0.1f;  
                DontDestroy.Instance.CameraMove();
                camMoveTimer = 0;
                zoneIndex = 1;
                if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                {
                    transform.GetComponent<MeshRenderer>().material = colorIndex;
                    transform.GetChild(0).gameObject.SetActive(false);
                    // Obstacles sit either two or three levels below their segment root. A
                    // "WallShow" first child under the grandparent marks the grandparent as the
                    // root; otherwise the great-grandparent is used. The same test picks the
                    // visible wall mesh to recolour.
                    if (collider.transform.parent.parent.GetChild(0).name == "WallShow")
                    {
                        collider.transform.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = ballColor;
                    }
                    else
                    {
                        collider.transform.parent.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = ballColor;
                    }
                }
                else
                {
                    transform.GetChild(1).gameObject.SetActive(false);
                    if (collider.transform.parent.parent.GetChild(0).name == "WallShow")
                    {
                        collider.transform.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = colorRole;
                    }
                    else
                    {
                        collider.transform.parent.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = colorRole;
                    }

                }
                //销毁这段墙壁和身体特效和障碍物
                GameObject DestoryObj = collider.transform.parent.parent.gameObject;
                if (collider.transform.parent.parent.GetChild(0).name == "WallShow")
                {
                    DestoryObj = collider.transform.parent.parent.gameObject;

                }
                else
                {
                    DestoryObj = collider.transform.parent.parent.parent.gameObject;
                }
                DestoryObj.GetComponent<DestoryCollider>().DestoryChildCollider();
                WallParticle(DestoryObj, true); //添加特效和销毁这段墙壁和身体特效和障碍物
                Destroy(DestoryObj.gameObject, 0.2f);
                RoleLiZi人物无敌效果();
                // With no aura charges the body rebounds and the camera scroll starts after the
                // delay in wudifantanTime(true). With charges left, no velocity is set, so the
                // body keeps falling through the broken segment while one charge is spent.
                if (isZone <= 0)
                {
                    isvelocity = true;
                    vectortimer = 0;
                    isZone = 0;
                    rigidbodyCom.velocity = new Vector3(0, upvelocity, 0);
                    if (anim!=null)
                    {
                        anim.SetBool("IsJump", true);
                    }
                    StartCoroutine(wudifantanTime(true));
                }
                else if (isZone > 2)
                {
                    isZone--;

                    // Only the touched collider is removed here, which leaves the rest of the
                    // obstacle in place while charges remain. The last-charge branch below instead
                    // destroys the obstacle's parent.
                    chushiCamPos = collider.transform.parent.position.y;
                    if (collider.transform.GetComponent<BoxCollider>() != null)
                    {
                        Destroy(collider.transform.GetComponent<BoxCollider>());
                    }
                    else
                    {
                        Destroy(collider.transform.GetComponent<MeshCollider>());
                    }
                }
                else if (isZone > 1)
                {
                    isZone--;
                    chushiCamPos = collider.transform.parent.position.y;
                    transform.GetChild(3).GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                    transform.GetChild(3).GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                }
                else
                {
                    chushiCamPos = collider.transform.parent.position.y;
                    isZone--;
                    transform.GetChild(3).gameObject.SetActive(false); //光环

                    Destroy(collider.transform.parent.gameObject);
                }


            }
            else if (isProtective)
            {
                transform.GetChild(2).gameObject.SetActive(false); //保护罩

                DDDelay.DelayCall(0.2f, () =>
                {
                    isProtective = false;
                });
            }
            else if (isXiaoHuoLongProtective)
            {
                GameObject go = GameObject.Find("role/dragon");
                if (go!=null)
                {
                    go.transform.GetComponent<XiaoHuoLong>().DragonLeave();
                }
                


                DDDelay.DelayCall(0.2f, () =>
                {
                    isXiaoHuoLongProtective = false;
                });
            }
            else
            {
                
                isNewZhangAiDeath = true;
                isCanCamMove = false;

                iswudifantan = false;
                DontDestroy.Instance.isFail = true;
                if (!isFail)
                {
                    wallMoveGo = collider.transform.parent.parent.gameObject;
                    posDeath = transform.position;
                    // If the segment moves on its own, the body is parented to it so the corpse
                    // travels with the wall. ContinueBtn detaches it again.
                    if (wallMoveGo.transform.GetComponent<WallMove>() != null)
                    {
                        posDeath = transform.position;
                        transform.SetParent(wallMoveGo.transform);
                    }
                    if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                    {
                        StartCoroutine(BallDeath());
                    }
                    else
                    {
                        Blood();
                    }


                     // Physics is frozen before the game-over UI runs. iskinematicTime turns it
                     // back on after a revive.
                     rigidbodyCom.isKinematic = true;
                    isFail = true;
                    GameOver游戏失败();     
                }
            }

        }
    }

    private void FixedUpdate()
    {



        // Role bodies use a slightly longer ray to clear the "IsXiaLuo" animation flag on landing.
        // Only "Wall" and "FinalItem" hits do that; the empty branches ignore "zhangai" and
        // "Trigger".
        if (GamePref.sInstance.PlayerMode小球还是人物 == 1)
        {
            RaycastHit hit1;

            bool haveWallMoveCollider = Physics.Raycast(transform.position, -Vector3.up, out hit1, 0.3f);
            if (haveWallMoveCollider)
            {
                if (hit1.collider.gameObject.name == "zhangai")
                {

                }
                else if (hit1.collider.gameObject.name == "Wall")
                {
                    if (isXiaLuo)
                    {
                        isXiaLuo = false;
                        anim.SetBool("IsXiaLuo", false);
                    }
                }
                else if (hit1.collider.gameObject.name == "Trigger")
                {

                }
                else if (hit1.collider.gameObject.name == "FinalItem")
                {
                    if (isXiaLuo)
                    {
                        isXiaLuo = false;
                        anim.SetBool("IsXiaLuo", false);
                    }

                }

            }

        }

        RaycastHit hit;

        // The main contact test runs every physics step with a 0.2-unit downward ray. The hit is
        // matched against "zhangai", "Wall", the three tags, "Trigger" and "FinalItem" in that
        // order, and only the first match is handled.
        bool haveCollider = Physics.Raycast(transform.position, -Vector3.up, out hit, 0.2f);
        if (haveCollider)
        {
            // Obstacle touched from above. This mirrors the trigger path in OnTriggerEnter, but
            // the shield and dragon branches here also bounce the body, since the raycast means it
            // is resting on the obstacle.
            if (hit.collider.gameObject.name == "zhangai")
            {
                if (GamePref.sInstance.Shake震动方式 == 1 && isZhangAiShake)
                {
                    Shake();
                    isZhangAiShake = false;
                }

                iswudifantan = false;
                isCamMove = false;
                DontDestroy.Instance.isHideDeath = false;
                isCanCamMoveNewVersion = false;
                camMoveTimeScale = 0;
                
                if (zoneIndex >= 3 || isZone > 0)
                {
                    


                    if (tra != null)
                    {
                        tra.time = 0.3f;

                    }
                    GamePool.Music无敌撞();
                    if (GamePref.sInstance.Shake震动方式 == 2)
                    {
                        Shake();

                    }
                    stepIndex++;
                    Schedule();
                    DontDestroy.Instance.currentCameraY = hit.collider.transform.position.y - 0.1f;
                    DontDestroy.Instance.CameraMove();
                    camMoveTimer = 0;
                    zoneIndex = 1;
                    if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                    {
                        transform.GetComponent<MeshRenderer>().material = colorIndex;
                        transform.GetChild(0).gameObject.SetActive(false);
                        if (hit.collider.transform.parent.parent.GetChild(0).name == "WallShow")
                        {
                            hit.collider.transform.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = ballColor;
                        }
                        else
                        {
                            hit.collider.transform.parent.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = ballColor;
                        }

                    }
                    else
                    {

                        transform.GetChild(1).gameObject.SetActive(false);

                        if (hit.collider.transform.parent.parent.GetChild(0).name == "WallShow")
                        {
                            hit.collider.transform.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = colorRole;
                        }
                        else
                        {
                            hit.collider.transform.parent.parent.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = colorRole;
                        }
                    }
                    //销毁这段墙壁和身体特效和障碍物
                    GameObject DestoryObj = hit.collider.transform.parent.parent.gameObject;
                    if (hit.collider.transform.parent.parent.GetChild(0).name == "WallShow")
                    {
                        DestoryObj = hit.collider.transform.parent.parent.gameObject;
                        // The 0.1 s trigger gate is started together with the smash, so
                        // OnTriggerEnter does not handle this obstacle a second time.
                        StartCoroutine(DontUseNewZhangAi(hit.collider.transform.parent.parent));
                    }
                    else
                    {
                        DestoryObj = hit.collider.transform.parent.parent.parent.gameObject;
                        StartCoroutine(DontUseNewZhangAi(hit.collider.transform.parent.parent.parent));
                    }
                    DestoryObj.GetComponent<DestoryCollider>().DestoryChildCollider();
                    WallParticle(DestoryObj, true);//添加特效和销毁这段墙壁和身体特效和障碍物
                    Destroy(DestoryObj.gameObject, 0.2f);
                    RoleLiZi人物无敌效果();
                    if (isZone <= 0)
                    {
                        isvelocity = true;
                        vectortimer = 0;
                        isZone = 0;

                        if (anim!=null)
                            {
                                anim.SetBool("IsJump", true);
                            }
                        // Launch speed is the base plus 100 times the cylinder speed: 6.5 + 0.01 ×
                        // 100 = 7.5 in ball mode. On the next step the rise easing restarts from
                        // upvelocity alone.
                        rigidbodyCom.velocity = new Vector3(0, upvelocity + cylinderMoveSpeedNewVersion*100f, 0);
                        StartCoroutine(wudifantanTime(false));
                    }
                    else if (isZone > 2)
                    {
                        DDLog.Log(hit.collider.transform.name, hit.collider.transform.parent.name);
                        isZone--;
                        chushiCamPos = hit.collider.transform.parent.position.y;
                    }
                    else if (isZone > 1)
                    {
                        DDLog.Log(hit.collider.transform.name, hit.collider.transform.parent.name);
                        isZone--;
                        chushiCamPos = hit.collider.transform.parent.position.y;
                        transform.GetChild(3).GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                        transform.GetChild(3).GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                    }
                    else
                    {
                        DDLog.Log(hit.collider.transform.name, hit.collider.transform.parent.name);
                        chushiCamPos = hit.collider.transform.parent.position.y;
                        isZone--;
                        transform.GetChild(3).gameObject.SetActive(false);    //光环
                    }
                    // Pieces whose parent is named "zhangaishuzhi" are removed at once rather than
                    // after the segment's 0.2 s delay.
                    if (hit.collider.transform.parent.name == "zhangaishuzhi")
                    {
                        GameObject.DestroyImmediate(hit.collider.gameObject);
                    }
                }
                else if (isProtective)
                {
                    transform.GetChild(2).gameObject.SetActive(false); //保护罩

                    DDDelay.DelayCall(0.2f, () =>
                    {
                        isProtective = false;
                    });
                    isDeathCamMove = false;
                    iswudifantan = false;
                    isCamMove = false;

                    StartCoroutine(BallAnimation());
                    xiaoqiu小球碎片();
                    GamePool.Music跳();
                    isvelocity = true;
                    vectortimer = 0;
                    zoneIndex = 0;
                    rigidbodyCom.velocity = new Vector3(0, upvelocity + cylinderMoveSpeedNewVersion * 100f, 0);
                    if (anim != null)
                    {
                        anim.SetBool("IsJump", true);
                    }
                }
                else if (isXiaoHuoLongProtective)
                {
                    GameObject go = GameObject.Find("role/dragon");
                    if (go != null)
                    {
                        go.transform.GetComponent<XiaoHuoLong>().DragonLeave();
                    }

                    DDDelay.DelayCall(0.2f, () =>
                    {
                        isXiaoHuoLongProtective = false;
                    });
                    isDeathCamMove = false;
                    iswudifantan = false;
                    isCamMove = false;
                    xiaoqiu小球碎片();
                    GamePool.Music跳();
                    isvelocity = true;
                    vectortimer = 0;
                    zoneIndex = 0;


                    rigidbodyCom.velocity = new Vector3(0, upvelocity + cylinderMoveSpeedNewVersion * 100f, 0);
                    if (anim != null)
                    {
                        anim.SetBool("IsJump", true);
                    }
                }
                else if (!isNewZhangAiDeath)
                {
                    DontDestroy.Instance.isFail = true;
                    if (!isFail)
                    {
                        wallMoveGo = hit.collider.transform.parent.parent.gameObject;
                        posDeath = transform.position;
                        if (wallMoveGo.transform.GetComponent<WallMove>() != null)
                        {
                            posDeath = transform.position;
                            transform.SetParent(wallMoveGo.transform);
                        }
                        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                        {
                            StartCoroutine(BallDeath());
                        }
                        else
                        {


                            Blood();
                        }

                        rigidbodyCom.isKinematic = true;
                        isFail = true;
                        GameOver游戏失败();
                    }


                }




            }


            else if (hit.collider.gameObject.name == "Wall")     //碰到墙壁刷新速度
            {
                DontDestroy.Instance.cylinderMoveSpeed = cylinderMoveSpeedNewVersion;
                if (!isFail)
                {
                    
                    if (GamePref.sInstance.Shake震动方式 == 1 && isShake)
                    {
                        Shake();
                        isShake = false;
                    }

                    // Walls tagged "HideAllWall" are revealed on contact.
                    if (hit.collider.transform.tag == "HideAllWall")
                    {
                        hit.collider.transform.GetComponent<HideAllWall>().Show();
                    }
                    DontDestroy.Instance.isHideDeath = false;
                    isDeathCamMove = false;
                    iswudifantan = false;
                    isCamMove = false;

                    StartCoroutine(BallAnimation());

                    isCanCamMoveNewVersion = false;
                    camMoveTimeScale = 0;
                    // Unlike the obstacle branches, this one sets a launch velocity before
                    // checking aura charges, so the body rebounds even while charges remain. The
                    // ball gets upvelocity - 3, which is 3.5 with the ball default.
                    if (zoneIndex >= 3 || isZone > 0)
                    {
                        if (GameObject.Find("role/BoomText") != null)
                        {
                            GameObject.DestroyImmediate(GameObject.Find("role/BoomText").gameObject) ;
                        }
                        if (tra != null)
                        {
                            tra.time = 0.3f;

                        }
                        GamePool.Music无敌撞();
                        if (GamePref.sInstance.Shake震动方式 == 2)
                        {
                            Shake();

                        }

                        stepIndex++;
                        Schedule();
                        DontDestroy.Instance.CameraMove();
                        camMoveTimer = 0;
                        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                        {
                            transform.GetComponent<MeshRenderer>().material = colorIndex;
                            transform.GetChild(0).gameObject.SetActive(false);
                        }
                        else
                        {
                            transform.GetChild(1).gameObject.SetActive(false);
                        }
                        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                        {
                            hit.collider.transform.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = ballColor;

                            rigidbodyCom.velocity = new Vector3(0, upvelocity - 3f, 0);
                        }
                        else
                        {
                            hit.collider.transform.parent.GetChild(0).transform.GetComponent<MeshRenderer>().material = colorRole;
                            rigidbodyCom.velocity = new Vector3(0, upvelocity + cylinderMoveSpeedNewVersion*100f , 0);
                        }
                        zoneIndex = 1;

                        StartCoroutine(DontUseNewZhangAi(hit.collider.transform.parent));
                        if (isZone <= 0)
                        {
                            isvelocity = true;
                            vectortimer = 0;
                            isZone = 0;
                            if (anim != null)
                            {
                                anim.SetBool("IsJump", true);
                            }
                            StartCoroutine(wudifantanTime(false));
                        }
                        else if (isZone > 2)
                        {
                            
                            isZone--;
                           chushiCamPos = hit.collider.transform.parent.position.y;
                        }
                        else if (isZone > 1)
                        {
                            isZone--;
                            chushiCamPos = hit.collider.transform.parent.position.y;
                            transform.GetChild(3).GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                            transform.GetChild(3).GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                        }
                        else
                        {
                            chushiCamPos = hit.collider.transform.parent.position.y;
                            isZone--;
                            transform.GetChild(3).gameObject.SetActive(false);    //光环
                        }
                       

                        // Here the segment root is the collider's parent, one level up, unlike the
                        // obstacle hierarchy.
                        GameObject go = hit.collider.transform.parent.gameObject;
                        hit.collider.transform.parent.GetComponent<DestoryCollider>().DestoryChildCollider();
                        WallParticle(go, true);
                        Destroy(go.gameObject, 0.2f);
                        RoleLiZi人物无敌效果();
                    }
                    else
                    {
                        xiaoqiu小球碎片();
                        GamePool.Music跳();
                        isvelocity = true;
                        vectortimer = 0;
                        zoneIndex = 0;

                        rigidbodyCom.velocity = new Vector3(0, upvelocity + cylinderMoveSpeedNewVersion * 100f, 0);
                        if (anim != null)
                        {
                            anim.SetBool("IsJump", true);
                        }
                    }
                }



            }
            else if (hit.collider.tag == "mutiao" || hit.collider.tag == "TriggerDragon" || hit.collider.tag == "Glass")
            {
                DontDestroy.Instance.cylinderMoveSpeed = cylinderMoveSpeedNewVersion;
                if (GamePref.sInstance.Shake震动方式 == 1 && isShake)
                {
                    Shake();
                    isShake = false;
                }
                if (!isFail)
                {
                    DontDestroy.Instance.isHideDeath = false;
                    isDeathCamMove = false;
                    iswudifantan = false;
                    isCamMove = false;

                    StartCoroutine(BallAnimation());
                    isCanCamMoveNewVersion = false;
                    camMoveTimeScale = 0;
                    if (zoneIndex >= 3 || isZone > 0 )
                    {
                        if (GameObject.Find("role/BoomText") != null)
                        {
                            GameObject.DestroyImmediate(GameObject.Find("role/BoomText").gameObject);
                        }
                        if (tra != null)
                        {
                            tra.time = 0.3f;

                        }
                        
                        if (GamePref.sInstance.Shake震动方式 == 2)
                        {
                            Shake();

                        }

                        stepIndex++;
                        Schedule();
                        DontDestroy.Instance.CameraMove();
                        camMoveTimer = 0;
                        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                        {
                            transform.GetComponent<MeshRenderer>().material = colorIndex;
                            transform.GetChild(0).gameObject.SetActive(false);
                        }
                        else
                        {
                            transform.GetChild(1).gameObject.SetActive(false);
                        }


                        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                        {
                            rigidbodyCom.velocity = new Vector3(0, upvelocity - 3f, 0);
                        }
                        else
                        {
                            rigidbodyCom.velocity = new Vector3(0, upvelocity + cylinderMoveSpeedNewVersion * 100f, 0);
                        }
                        zoneIndex = 1;
                        StartCoroutine(DontUseNewZhangAi(hit.collider.transform.parent));
                        if (isZone <= 0)
                        {
                            isvelocity = true;
                            vectortimer = 0;
                            isZone = 0;
                            if (anim != null)
                            {
                                anim.SetBool("IsJump", true);
                            }
                            StartCoroutine(wudifantanTime(false));
                        }
                        else if (isZone > 2)
                        {
                            isZone--;
                            chushiCamPos = hit.collider.transform.parent.position.y;
                        }
                        else if (isZone > 1)
                        {
                            isZone--;
                            chushiCamPos = hit.collider.transform.parent.position.y;
                            transform.GetChild(3).GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                            transform.GetChild(3).GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 61 / 255f);
                        }
                        else
                        {
                            chushiCamPos = hit.collider.transform.parent.position.y;
                            isZone--;
                            transform.GetChild(3).gameObject.SetActive(false);    //光环
                        }
                        GameObject go = hit.collider.transform.parent.gameObject;

                        // Glass shatters with its own particles and sound, and the segment's
                        // parent is removed immediately instead of after a delay.
                        if (hit.collider.tag == "Glass")
                        {
                            xiaoqiu小球碎片(true);
                            GamePool.MusicGlass();
                            GameObject go1 = GameObject.Instantiate(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/WallParticleGlass"));
                            go1.transform.localScale = Vector3.one;
                            go1.transform.position = hit.collider.transform.position;
                            Destroy(go1.gameObject, 1.5f);

                            GameObject.DestroyImmediate(go.transform.parent.gameObject);
                        }
                        else
                        {
                            // For a dragon pad, the colliders are stripped from the grandparent,
                            // but the parent of the segment is what gets destroyed 0.2 s later.
                            if (hit.collider.tag == "TriggerDragon")
                            {
                                hit.collider.transform.parent.parent.GetComponent<DestoryCollider>().DestoryChildCollider();
                                GamePool.Music无敌撞();
                                WallParticle(go, false);

                                Destroy(go.transform.parent.gameObject, 0.2f);

                            }
                            else
                            {
                                hit.collider.transform.parent.GetComponent<DestoryCollider>().DestoryChildCollider();
                                GamePool.Music无敌撞();
                                WallParticle(go, false, true);
                                Destroy(go.gameObject, 0.2f);
                            }
                        }




                        RoleLiZi人物无敌效果();
                    }
                    else
                    {
                        isvelocity = true;
                        vectortimer = 0;
                        zoneIndex = 0;

                        rigidbodyCom.velocity = new Vector3(0, upvelocity + cylinderMoveSpeedNewVersion * 100f, 0);
                        if (anim != null)
                        {
                            anim.SetBool("IsJump", true);
                        }
                        // Renaming the collider makes the name test fail on later bounces, so each
                        // pad counts once and is nudged down. The counter is shared across pads:
                        // the third counted pad destroys its parent and resets the count, and a
                        // Trigger pass also resets it.
                        if (hit.collider.name == "TriggerDragon")
                        {
                            GamePool.Music跳();
                            triggerDragonIndex ++;
                            hit.collider.name = "triggerDragon";
                            hit.collider.transform.DOLocalMoveY(0.00031f, 0.3f);
                            if (triggerDragonIndex == 3)
                            {
                                DontDestroy.Instance.cylinderMoveSpeed = cylinderMoveSpeedNewVersion;
                                triggerDragonIndex = 0;
                                Destroy(hit.collider.transform.parent.gameObject);
                            }
                        }
                        if (hit.collider.tag == "mutiao")
                        {

                            GamePool.Music跳();
                            hit.collider.transform.GetComponent<NewObstacle>().DkgoAnimaiton();
                        }
                        // Glass breaks even without the fire state. Its grandparent is destroyed,
                        // the camera scroll is scheduled, and one progress step is counted as for
                        // a gap.
                        if (hit.collider.tag == "Glass")
                        {
                            xiaoqiu小球碎片(true);
                            GamePool.MusicGlass();
                            GameObject go1 = GameObject.Instantiate(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/WallParticleGlass"));
                            go1.transform.localScale = Vector3.one;
                            go1.transform.position = hit.collider.transform.position;
                            Destroy(go1.gameObject, 1.5f);

                            Destroy(hit.collider.transform.parent.parent.gameObject);


                            StartCoroutine(wudifantanTime(false));

                            stepIndex++;     //加入进度条
                            Schedule();
                        }

                    }
                }




            }

            else if (hit.collider.gameObject.name == "Trigger")
            {
                if (DontDestroyReal.Instance.isTrigger)
                {
                    triggerDragonIndex = 0;
                    DontDestroy.Instance.cylinderMoveSpeed = cylinderMoveSpeedNewVersion;
                    DontDestroy.Instance.mulCylinderMoveSpeed = 0;
                    isCanCamMoveNewVersion = true;
                    // A pending hidden death is not applied here. HideDeathTime waits 1 s and then
                    // calls GameOver, so the body falls through the gap before the run ends.
                    if (DontDestroy.Instance.isHideDeath)
                    {
                        
                        if (GameObject.Find("role/BoomText")!=null)
                        {
                            Destroy(GameObject.Find("role/BoomText").gameObject);
                        }
                        StartCoroutine(HideDeathTime());
                    }
                    else if (!DontDestroy.Instance.isFail)
                    {
                        

                        // After a revive from a hidden death, the HideAllWall on the top segment
                        // is told it is no longer in the death state.
                        if (isDeathContinue)
                        {
                            isDeathContinue = false;
                            GameObject.Find("Cylinder").transform.GetChild(0).transform.GetChild(1).transform.GetComponent<HideAllWall>().isDeath = false;
                            
                        }
                        if (GameObject.Find("role/BoomText") != null)
                        {
                            GameObject.Destroy(GameObject.Find("role/BoomText").gameObject);
                        }
                        if (camposWithNewZhangAi!=0)
                        {
                            camposWithNewZhangAi = 0;
                        }
                        // Camera rest height, placed 0.2 above the passed segment.
                        chushiCamPos = hit.collider.transform.parent.position.y + 0.2f;

                        if (!isCanCamMove)
                        {
                            isCanCamMove = true;
                        }
                        // Passing a gap re-arms vibration mode 1 for both walls and obstacles.
                        isZhangAiShake = true;
                        isShake = true;
                        isDeathCamMove = false;
                        iswudifantan = false;
                        DontDestroy.Instance.isCylinderMove = true;
                        StartCoroutine(NewVersionDeathTimeOfTrigger());
                        // On the first gap of the scene, the start overlay is hidden and the
                        // best-score text faded out instantly.
                        if (isFirst)         //第一次开始时刷新
                        {
                            
                            isFirst = false;
                            if (GameObject.Find("/Canvas/Start") != null)
                            {
                                GameObject.Find("/Canvas/Start").gameObject.SetActive(false);
                                bestScoreText.DOFade(0, 0);
                            }
                            
                        }

                        // The gap streak only grows while no aura is active. It is checked against
                        // 3 right after the progress step.
                        if (isZone <= 0)
                        {
                            zoneIndex++;
                        }


                        stepIndex++;
                        Schedule();     //加入进度条
                        // Reaching exactly 3 switches on the fire look: trail length 0, ball
                        // material ballColor and the child 0 effect (child 1 for role bodies). The
                        // look is undone by the next smash or by death.
                        if (zoneIndex == 3)
                        {
                            if (tra != null)
                            {
                                tra.time = 0f;

                            }

                            if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                            {
                                transform.GetComponent<MeshRenderer>().material = ballColor;
                                transform.GetChild(0).gameObject.SetActive(true);
                            }
                            else
                            {
                                transform.GetChild(1).gameObject.SetActive(true);
                            }
                        }








                        // Each gap adds the current level number, so on level 7 every gap is worth
                        // 7. A higher total immediately overwrites the stored best score and its
                        // label.
                        CurrentScore = CurrentScore + GamePref.sInstance.CurrentGuanQia当前关卡;
                        currentScoreText.text = CurrentScore.ToString();
                        if (CurrentScore > GamePref.sInstance.BestScore最高分)
                        {
                            GamePref.sInstance.BestScore最高分 = CurrentScore;
                            bestScoreText.text = "BestScore:" + GamePref.sInstance.BestScore最高分.ToString();
                        }
                        DontDestroy.Instance.currentCameraY = hit.collider.transform.position.y - 0.1f;
                        DontDestroy.Instance.CameraMove();
                        isCamMove = true;
                        camMoveTimer = 0;

                        GameObject go = hit.collider.transform.parent.gameObject;
                        hit.collider.transform.parent.GetComponent<DestoryCollider>().DestoryChildCollider();


                        // The popup shows "+level"; the zoneIndex × 10 value passed in does not
                        // change the text.
                        Score分数(go, zoneIndex * 10);
                        WallParticle(go, false);

                        StartCoroutine(DontUseNewZhangAi(hit.collider.transform.parent));
                        Destroy(go.gameObject, 0.2f);



                    }

                }


            }
            else if (hit.collider.gameObject.name == "FinalItem")
            {
                isDeathCamMove = false;
                iswudifantan = false;
                isCamMove = false;
                isCanCamMove = false;
                isCanCamMoveNewVersion = false;

                if (GamePref.sInstance.Shake震动方式 == 1 && isShake)
                {
                    Shake();
                    isShake = false;
                }

                if (GamePref.sInstance.Shake震动方式 == 2 && zoneIndex>3)
                {
                    Shake();
                    zoneIndex = 0;
                }

                mubiaojinduImg.gameObject.SetActive(true);
                rigidbodyCom.isKinematic = true;
                rigidbodyCom.isKinematic = false;
                isvelocity = true;
                vectortimer = 0;
                rigidbodyCom.velocity = new Vector3(0, upvelocity, 0);

                xiaoqiu小球碎片();
                // isSuccess makes the finish run once. The score is stored in DontDestroyReal so
                // the next level's Start continues from it.
                if (!isSuccess)
                {
                    DontDestroyReal.Instance.currentScore = CurrentScore;
                    if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                    {

                        transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex));
                        transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.GetChild(1).gameObject.SetActive(false);
                    }

                    isSuccess = true;
                    DDLog.Log("Success");
                    Success游戏过关();
                }



            }
        }

        // The flag is set just before it is tested, so the first branch runs. When the camera is
        // more than 2 above the body, it moves halfway toward body + 2 each step. For example,
        // camera at 10 and body at 7 gives a target of 9 and a new height of 9.5.
        isNewVersion = true;
        if (isNewVersion)
        {
            if (camPos.transform.position.y > this.transform.position.y +2f  )
        {
                camPos.transform.position = Vector3.Lerp(camPos.transform.position,new Vector3(camPos.transform.position.x, this.transform.position.y + 2f, camPos.transform.position.z), 0.5f);

            

            }
        }
        else
        {
            if (isCanCamMove)
            {
                if (camPos.transform.position.y > chushiCamPos + DontDestroy.Instance.chushiCamPosAddLength)
                {


                    camMoveSpeedLerp = camMoveSpeed;
                    camPos.transform.position = (new Vector3(0, camMoveSpeedLerp, 0) + camPos.transform.position);

                }
            }
        }

        // After a delayed rebound (wudifantanTime), the camera keeps sliding down by camMoveSpeed
        // per step until the next contact clears the flag.
        if (iswudifantan)
        {
            camPos.transform.position = new Vector3(0, camMoveSpeed, 0) + camPos.transform.position;
        }

        // After a revive, the camera drifts by 0.06 - camposWithWallLength per step. With the 0.03
        // from the 3.2 gap example in CreateNewWall, that is 0.03 per step.
        if (isDeathCamMove)
        {
            camPos.transform.position = new Vector3(0, 0.06f - camposWithWallLength, 0) + camPos.transform.position;
        }

        // Once dead, both scroll flags are cleared on every step. CreateNewWall resets this flag
        // on revive.
        if (isDeathDontFanTan)   //在camera移动的情况下，角色死掉了
        {
            iswudifantan = false;
            isCanCamMove = false;
        }

        // Rising: speed follows Lerp(upvelocity, 0, 3t), so with fixed steps it reaches 0 after
        // about 1/3 s. Time.deltaTime here returns the fixed step. When the speed drops to 0.01 or
        // below, falling starts with the timer reset.
        if (isvelocity)
        {
            vectortimer += Time.deltaTime;
            if (rigidbodyCom.velocity.y > 0.01f)
            {
                rigidbodyCom.velocity = new Vector3(0, Mathf.Lerp(upvelocity, 0, 3 * vectortimer), 0);
            }
            else
            {
                vectortimer = 0;
                isvelocity = false;
                if (anim != null)
                {
                    anim.SetBool("IsJump", false);
                }
            }
        }
        else
        {
            vectortimer += Time.deltaTime;
            if (rigidbodyCom.velocity.y > downlocity - 0.01f)
            {
                rigidbodyCom.velocity = new Vector3(0, Mathf.Lerp(0, downlocity, 3 * vectortimer), 0);
            }
            else
            {
                rigidbodyCom.velocity = new Vector3(0, downlocity, 0);
            }

        }
    }
    /// <summary>
    /// Moves the progress bar one step of 370 / guanqiaCount units at once (zero duration). For
    /// example, 10 levels give 37 units per gap. ContinueBtn subtracts the same amount.
    /// </summary>
    private void Schedule()     //计算进度条
    {
        scheduleImg.transform.DOLocalMoveX(scheduleImg.transform.localPosition.x + 370f / DontDestroy.Instance.guanqiaCount, 0);

    }



    /// <summary>
    /// Shared failure handler for every death path. It plays effects, sets the end-of-run UI,
    /// raises the difficulty counter and resets the aura and fire state. Callers set isFail first,
    /// so it runs once per life.
    /// </summary>
    private void GameOver游戏失败()   //游戏失败界面
    {
        if (!DontDestroy.Instance.isBomb)
        {
            GamePool.MusicRoleDeath();
        }
        if (GameObject.Find("role/dragon")!=null)
        {
            GameObject.Find("role/dragon").transform.GetComponent<XiaoHuoLong>().DragonLeaveDeath();

        }

        if (!DontDestroy.Instance.isBomb)
        {
            if (GameObject.Find("role/BoomText")!=null)
            {
                GameObject.DestroyImmediate(GameObject.Find("role/BoomText").gameObject);
            }
        }
        DontDestroy.Instance.isBomb = false;
        // Hidden deaths skip the slide onto the top wall, and the flag is consumed here.
        if (!isHideAllDeath)
        {
            StartCoroutine(BallDeathMove());//死亡时和死亡特效中间移动 小球
        }
        else
        {
            isHideAllDeath = false;
        }
        
        isCanCamMove = false;

        iswudifantan = false;

        isDeathDontFanTan = true;
        GamePool.Music死亡();
        // Failure raises the difficulty counter; Success游戏过关 resets it to 0.
        GamePref.sInstance.GuanQiaNanDu ++;
        //将bestScore隐藏
        bestScoreText.gameObject.SetActive(false);
        completedText.gameObject.SetActive(true);
        StartCoroutine(DaoJiShiTime());
        // The percentage assumes the bar spans 370 units and ends at 0. For example, a bar x of
        // -185 gives round(185 × 100 / 370) = 50, shown as "completed 50%".
        completedText.GetComponent<Text>().text = "completed " + Mathf.Round(((scheduleImg.transform.localPosition.x + 370)*100) / 370) + "%";

        
        // First death: show the continue offer. A ring drains over 5 s, alongside a countdown.
        if (!isContineFail)
        {           
                isContineFail = true;

            otherGo.gameObject.SetActive(true);
            continueImg.gameObject.SetActive(true);
            gongnengBtn.gameObject.SetActive(true);
            guangquanImg.gameObject.SetActive(true);

            Sequence seq = DOTween.Sequence();

            isjindutiao进度条中 = false;

            // Timeline: the fill drains over 0–5 s, the continue image shrinks over 5–5.2 s,
            // TapToStart appears at 1 s, and at 5.2 s the final callback clears the carried score
            // unless an ad revive has set isjindutiao进度条中.
            seq.Append(guangquanImg.transform.GetComponent<Image>().DOFillAmount(0, 5).SetEase(Ease.Linear))
            .Append(continueImg.transform.DOScale(0, 0.2f).SetEase(Ease.Linear)).InsertCallback(1f, () =>
             {
                 
                 taptoStartGo.gameObject.SetActive(true);
             }).InsertCallback(5.2f, () =>
             {
             }).AppendCallback(() =>
             {
                 if (!isjindutiao进度条中)
                 {
                     DontDestroyReal.Instance.currentScore = 0;
                     continueImg.gameObject.SetActive(false);
                     guangquanImg.gameObject.SetActive(false);
                 }
             });
        }
        else
        {
            otherGo.gameObject.SetActive(true);
            
            taptoStartGo.gameObject.SetActive(true);
            StartCoroutine(taptoStartGo.transform.GetComponent<TapToStart>().XuanGuanAnimTime(taptoStartGo.gameObject));

        }
  


        if (anim!=null)
        {
            anim.SetBool("IsDeath", true);
        }
        
        // Aura charges and the gap streak are reset, and the body's look goes back to the plain
        // level colour.
        isZone = 0;
        transform.GetChild(3).gameObject.SetActive(false);
        zoneIndex = 0;
        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            transform.GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex));
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Level cleared: plays the success sound, shows the banner, bumps the level number and reloads
    /// after one second. Character 0 reuses the jump animation instead of "IsVictory".
    /// </summary>
    public void Success游戏过关()
    {
        GamePool.Music成功();
        GamePref.sInstance.GuanQiaNanDu = 0;
        otherGo.gameObject.SetActive(true);
        taptoStartGo.gameObject.SetActive(false);
        successImg.gameObject.SetActive(true);

        successImg.GetComponent<Text>().text = "LEVEL " + GamePref.sInstance.CurrentGuanQia当前关卡 + " PASSED";
        successImg.transform.DOMoveY(3f, 0.5f).SetEase(Ease.OutBounce);



        if (anim!=null)
        {
            if (GamePref.sInstance.PlayerIndex哪个角色 == 0)
            {
                DDLog.Log(12);
                anim.SetBool("IsJump", true);
            }
            else
            {
                anim.SetBool("IsVictory", true);
            }

        }

        
        GamePref.sInstance.IsAgain是否重复游戏 = 0;
        GamePref.sInstance.CurrentGuanQia当前关卡++;

        StartCoroutine(nextGuanQia());
    }
    /// <summary>
    /// Colours cycle 10, 20, 30, 40, 50 and back to 10. At 50 the value drops to 0 before the +10.
    /// Every level material path is built from this index.
    /// </summary>
    IEnumerator nextGuanQia()
    {
        yield return new WaitForSeconds(1f);

        if (GamePref.sInstance.ColorIndex == 50)
        {
            GamePref.sInstance.ColorIndex = 0;
        }
        GamePref.sInstance.ColorIndex = GamePref.sInstance.ColorIndex + 10;

        DDLoadLevel.LoadRoot("Main");
    }

    /// <summary>
    /// Only acts during a rise: it ends the rise, and after 0.5 s forces a -20 vertical speed.
    /// </summary>
    IEnumerator velocityTime()
    {

        if (isvelocity)
        {
            isvelocity = false;
            yield return new WaitForSeconds(0.5f);

            rigidbodyCom.velocity = new Vector3(0, -20f, 0);
        }

    }
    public void AgainBtn()
    {
        DDLoadLevel.LoadRoot("Main");

    }


    public void NextBtn()
    {
        DDLoadLevel.LoadRoot("Main");
    }


    /// <summary>
    /// Revive. The body is detached from any moving wall, a fresh wall is placed under it, the
    /// game-over panel is moved away, the progress step from the death is rolled back, the blood
    /// decal is removed and the slow camera drift starts. Calling this without a prior death still
    /// rolls the progress bar back one step.
    /// </summary>
    public void ContinueBtn()
    {
        GamePool.Music按钮();
        transform.SetParent(null);
        StopCoroutine(BallDeath());

        isContinue = true;
        CreateNewWall();
        gameoverImg.transform.DOMoveY(12, 0).SetEase(Ease.OutBounce);
        if (anim != null)
        {
            anim.SetBool("IsDeath", false);
        }
        // Undoes one Schedule step.
        scheduleImg.transform.DOLocalMoveX(scheduleImg.transform.localPosition.x - 
            370f / 
            DontDestroy.Instance.guanqiaCount,0);

        continueImg.gameObject.SetActive(false);
        otherGo.gameObject.SetActive(false);
        bestScoreText.gameObject.SetActive(true);
        completedText.gameObject.SetActive(false);
        if (GameObject.Find("Blood") != null)
        {
            Destroy(GameObject.Find("Blood").gameObject);
        }

        isDeathCamMove = true;
        isCanCamMove = false;
        isNewZhangAiDeath = false;
    }

    /// <summary>
    /// Revives only after a completed rewarded ad. The flag is set before ContinueBtn so the
    /// countdown sequence's final callback keeps the score. When no ad is ready, only a log entry
    /// is written.
    /// </summary>
    public void jindutiao进度条()
    {

        if (RENLAVO.DDAd.sInstance.RewardAdIsReady())
        {
            RENLAVO.DDAd.sInstance.RewardAdShow((bool aSuccess) =>
            {
                if (aSuccess)
                {
                    //看完广告后游戏复活
                    isjindutiao进度条中 = true;
                    ContinueBtn();
                    guangquanImg.gameObject.SetActive(false);

                }
            });
        }
        else
        {
            DDLog.Log("没有广告");
        }


    }

    /// <summary>
    /// Ball-only squash and stretch: 0.85 over 0.1 s, 1.15 over 0.2 s, then back to 1 over 0.1 s.
    /// </summary>
    IEnumerator BallAnimation()
    {
        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            transform.DOScaleY(0.85f, 0.1f);
            yield return new WaitForSeconds(0.1f);
            transform.DOScaleY(1.15f, 0.2f);
            yield return new WaitForSeconds(0.2f);
            transform.DOScaleY(1f, 0.1f);
        }
    }

    /// <summary>
    /// Spawns a 1.5 s burst at the segment. Fire bursts use the body's colour (ballColor, or the
    /// role colour); plain bursts use level colour + 2 for the ball, or the green set for roles.
    /// Wooden bars get their own prefab.
    /// </summary>
    private void WallParticle(GameObject obj, bool isFire, bool ismutiao = false)     //墙壁特效
    {
        if (!ismutiao)
        {
            GameObject go = GameObject.Instantiate<GameObject>(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/WallParticle"));
            go.transform.localScale = Vector3.one;
            go.transform.position = obj.transform.position;

            if (isFire)
            {
                if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                {
                    go.GetComponent<ParticleSystemRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/BallColor"));
                }
                else
                {
                    DDLog.Log(GamePref.sInstance.PlayerIndex哪个角色);
                    go.GetComponent<ParticleSystemRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/ColorRole{0}", GamePref.sInstance.PlayerIndex哪个角色));
                }
            }
            else
            {
                if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
                {
                    go.GetComponent<ParticleSystemRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex+2));
                }
                else
                {
                    go.GetComponent<ParticleSystemRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/ColorGreen{0}", GamePref.sInstance.ColorIndex));
                }
            }

            Destroy(go.gameObject, 1.5f);

        }
        else
        {
            GameObject go = GameObject.Instantiate<GameObject>(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/WallParticlemutiao"));
            go.transform.localScale = Vector3.one;
            go.transform.position = obj.transform.position;
            Destroy(go.gameObject, 1.5f);
        }


    }

    /// <summary>
    /// Places a fresh wallItem0 under the Cylinder for a revive. Top-wall death checking and
    /// cylinder motion are paused until the next Trigger pass re-arms them, and the camera and body
    /// are moved onto the new wall.
    /// </summary>
    public void CreateNewWall()
    {
        DontDestroy.Instance.isCylinderMove = false;
        isCanPanDuanNewVersionDeath = false;
        isNewVersionGameOver = false;

        {

            // The index comes from the top segment's name after its first eight characters;
            // int.Parse throws if that remainder is not an integer.
            int index = int.Parse(GameObject.Find("/Cylinder").transform.GetChild(0).name.Remove(0, 8));
            GameObject wall = Instantiate(RENLAVO.DDResourcesDD.Load<GameObject>(string.Format("Prefabs/wallItem{0}", 0)));
            wall.transform.SetParent(GameObject.Find("Cylinder").transform);
            wall.ddexSetLayer把父Layer赋给本对象及其子孙();
            wall.transform.localScale = new Vector3(5, 3.5f, 5);
            // Height is CylinderCopy's y scale / 20 - 0.2 - (index - 1) × 0.1. For example, a
            // scale of 40 and index 3 give 2 - 0.2 - 0.2 = 1.6.
            wall.transform.localPosition = new Vector3(0, GameObject.Find("CylinderCopy").transform.localScale.y / 20 - 0.2f - (index - 1) * 0.1f, 0);
            wall.transform.GetChild(0).GetComponent<MeshRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex + 2));
            camMoveTimer = 0;
            chushiCamPos = wall.transform.position.y +3f-(chushiCamPos - camPos.transform.position.y);
            chushiCamPos = camPos.transform.position.y;
            // The camera is tweened to 2.5 above the new wall over 1 s, and the body is placed 1
            // above it at its death depth.
            camPos.transform.DOMoveY(wall.transform.position.y + 2.5f, 1);
           
            transform.position = new Vector3(0, wall.transform.position.y + 1f, posDeath.z);

            isDeathDontFanTan = false;
            StartCoroutine(iskinematicTime());
           

            // When the camera sits more than 2.3 above the top wall, the drift per step is (gap -
            // 2.2) / 33.33. For example, a 3.2 gap gives 0.03.
            float y = GameObject.Find("/Cylinder").transform.GetChild(0).gameObject.transform.position.y;
            if (camPos.transform.position.y - y > 2.3f)
            {
                camposWithWallLength = (camPos.transform.position.y - y - 2.2f)/33.33f;
                DDLog.Log(camposWithWallLength);
            }
            
        }
    }

    /// <summary>
    /// Fail flags are cleared immediately so contacts register again. After 0.5 s the body is
    /// turned to its character's facing and physics is turned back on.
    /// </summary>
    public  IEnumerator iskinematicTime()
    {
        isContinue = false;
        isFail = false;
        DontDestroy.Instance.isFail = false;
        isvelocity = false;
        yield return new WaitForSeconds(0.5f);

        if (GamePref.sInstance.PlayerIndex哪个角色 == 0 || GamePref.sInstance.PlayerIndex哪个角色 == 2)
        {
            transform.DORotate(new Vector3(0, 180, 0), 0);
        }
        else if (GamePref.sInstance.PlayerIndex哪个角色 == 10)
        {
            transform.DORotate(new Vector3(0, 0, 0), 0);
        }
        else
        {
            transform.DORotate(new Vector3(-15, 180, 0), 0);
        }
        rigidbodyCom.isKinematic = false;

    }

    /// <summary>
    /// Floating "+level" label under the Canvas. It rises from y 3 to 5 over 0.8 s, fades in for
    /// 0.2 s and out for 0.6 s, and is destroyed at 0.8 s.
    /// </summary>
    public void Score分数(GameObject hitGo, int score)
    {
        GameObject go = Instantiate(RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/Score"));
        go.transform.SetParent(GameObject.Find("/Canvas").transform);
        go.transform.localScale = Vector3.one;
        go.transform.position = new Vector3(0, 3f, 0);
        go.transform.GetComponent<Text>().text = "+" + GamePref.sInstance.CurrentGuanQia当前关卡;

        go.transform.DOMoveY(5f, 0.8f, false);

        Sequence seq1 = DOTween.Sequence();

        seq1.Append(go.transform.GetComponent<Text>().DOFade(1, 0.2f))
                                                        .Append(go.transform.GetComponent<Text>().DOFade(0, 0.6f));

        Destroy(go.gameObject, 0.8f);


    }


    /// <summary>
    /// Bounce fragments from GamePool, coloured like the plain wall burst unless isGlass is set,
    /// and destroyed after 0.75 s. Ball bodies also get a colour-specific effect chosen by
    /// ColorIndex 10–50, parented to the Cylinder and destroyed after 0.5 s.
    /// </summary>
    public void xiaoqiu小球碎片(bool isGlass = false)
    {
        GameObject go = null;
        if (isGlass)
        {
             go = GamePool.xiaoqiusuipianGlass(this);
           
        }
        else
        {
             go = GamePool.xiaoqiusuipian(this);
        }
        go.transform.localScale = Vector3.one;
        go.transform.position = transform.position + new Vector3(0f, 0f, 0);
        go.transform.Rotate(-90f, 0f, 0f);

        if (isGlass)
        {
            
        }
        else if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            go.transform.GetComponent<ParticleSystemRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex+2));
        }
        else
        {
            go.transform.GetComponent<ParticleSystemRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/ColorGreen{0}", GamePref.sInstance.ColorIndex));
        }
        Destroy(go.gameObject, 0.75f);

        if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
        {
            GameObject go2 = null;
            switch (GamePref.sInstance.ColorIndex) //瓶盖
            {
                case 10:
                    go2 = GamePool.tan1(this);
                    break;
                case 20:
                    go2 = GamePool.tan2(this);
                    break;
                case 30:
                    go2 = GamePool.tan3(this);
                    break;
                case 40:
                    go2 = GamePool.tan4(this);
                    break;
                case 50:
                    go2 = GamePool.tan5(this);
                    break;
            }
           
            go2.transform.SetParent(GameObject.Find("/Cylinder").transform);
            go2.transform.Rotate(new Vector3(0, Random.Range(-360, 360), 0));
            go2.transform.localScale = Vector3.one;
            go2.transform.position = transform.position + new Vector3(0f, -0.04f, 0);
            go2.transform.GetChild(0).GetComponent<ParticleSystemRenderer>().material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/MAT_8BTSquareGlowTan{0}", GamePref.sInstance.ColorIndex));
            Destroy(go2.gameObject, 0.5f);
        }



    }

    /// <summary>
    /// The decal is parented to wallMoveGo so it moves with the wall the body died on. It is named
    /// "Blood" so ContinueBtn can find and remove it.
    /// </summary>
    public void Blood()
    {
        GameObject go = RENLAVO.DDResourcesDD.Load<GameObject>("Prefabs/Blood1");
        go = Instantiate(go);
        go.transform.SetParent(wallMoveGo.transform);
        go.transform.localScale = Vector3.one;
        go.transform.position = transform.position + new Vector3(0f, -0.1f, 0.2f);
        go.transform.Rotate(new Vector3(0, 0, 0));
        go.name = "Blood";
    }

    /// <summary>
    /// Squashes to 80% height over 0.3 s, then tweens to 1.2 times the then-current height,
    /// restarting three times.
    /// </summary>
    public IEnumerator BallDeath()
    {
        transform.DOScaleY(transform.localScale.y * 0.8f, 0.3f);
        yield return new WaitForSeconds(0.3f);
        transform.DOScaleY(transform.localScale.y * 1.2f, 0.3f).SetLoops(3);
    }

    /// <summary>
    /// Spawns a pooled particle effect at the body after every smash. Its scale is reset because
    /// pooled objects may carry an earlier scale.
    /// </summary>
    public void RoleLiZi人物无敌效果()
    {
        GameObject go = GamePool.RoleLiZi1(this);
        go.transform.localScale = Vector3.one;
        go.transform.position = transform.position;

    }
    /// <summary>
    /// Restarts the jump animation at normal speed, then freezes the animator after 0.35 s.
    /// </summary>
    IEnumerator JumpTime()
    {
        anim.speed = 1;
        anim.SetBool("IsJump", false);
        anim.SetBool("IsJump", true);
        yield return new WaitForSeconds(0.35f);
        anim.speed = 0;
    }

    /// <summary>
    /// Trail for character 10, coloured with level colour + 9. Its time is set to 0 during the fire
    /// state and 0.3 otherwise.
    /// </summary>
    IEnumerator TrailTime()
    {
        yield return new WaitForSeconds(0.3f);
        transform.GetChild(1).gameObject.SetActive(true); //拖尾
        tra = transform.GetChild(1).GetComponent<TrailRenderer>();
        tra.material = RENLAVO.DDResourcesDD.Load<Material>(string.Format("Materials/Color{0}", GamePref.sInstance.ColorIndex+9));
        tra.time = 0.3f;
    }

    /// <summary>
    /// Delay before the camera starts sliding after a rebound. Ball: 0.7 s, or 0.8 s for trigger
    /// obstacles. Role: 0.65 s, or 0.75 s.
    /// </summary>
    IEnumerator wudifantanTime(bool isza = false)
    {
        if (!isza)
        {
            if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
            {
                yield return new WaitForSeconds(0.7f);
            }
            else
            {
                yield return new WaitForSeconds(0.65f);
            }

            iswudifantan = true;
        }
        else
        {
            if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
            {
                yield return new WaitForSeconds(0.8f);
            }
            else
            {
                yield return new WaitForSeconds(0.75f);
            }

            iswudifantan = true;
        }
    }
    /// <summary>
    /// Writes 5 down to 1, one per second, to match the 5 s ring drain in the continue offer.
    /// </summary>
    IEnumerator DaoJiShiTime()
    {
        for (int i = 5; i > 0; i--)
        {
            continueImg.transform.GetChild(1).transform.GetComponent<Text>().text = i.ToString();
            yield return new WaitForSeconds(1f);
        }
    }


    /// <summary>
    /// Same 0.1 s gate as DontUseZhangAi; the transform argument is not read.
    /// </summary>
    private IEnumerator DontUseNewZhangAi(Transform tran)
    {
        isCanUseNewZhangAi = false;
        yield return new WaitForSeconds(0.1f);
        isCanUseNewZhangAi = true;
    }

    IEnumerator DontUseZhangAi()
    {
        isCanUseNewZhangAi = false;
        yield return new WaitForSeconds(0.1f);
        isCanUseNewZhangAi = true;
    }

    /// <summary>
    /// Ends the run when the top wall rises to the camera or a hidden death resolves. The blood
    /// decal attaches to the Cylinder's top segment, and the isFail guard keeps repeated calls from
    /// running the failure handler twice.
    /// </summary>
    public void GameOver()
    {
        DontDestroy.Instance.isFail = true;
        DontDestroy.Instance.isCylinderMove = false;
        if (!isFail)
        {
            wallMoveGo = GameObject.Find("/Cylinder").transform.GetChild(0).gameObject;
            posDeath = transform.position;
            if (GamePref.sInstance.PlayerMode小球还是人物 == 0)
            {
                StartCoroutine(BallDeath());
            }
            else
            {
                Blood();
            }
            rigidbodyCom.isKinematic = true;
            isFail = true;
            GameOver游戏失败();
        }
    }

    /// <summary>
    /// isFail is cleared so GameOver goes ahead even if set earlier. isDeathContinue lets the next
    /// successful Trigger pass reset the top wall's HideAllWall death state.
    /// </summary>
    IEnumerator HideDeathTime()
    {
        isHideAllDeath = true;
        isFail = false;
        yield return new WaitForSeconds(1f);
        GameOver();
        isDeathContinue = true;
    }

    /// <summary>
    /// After 0.2 s the body slides to 0.4 above the Cylinder's top wall over 0.3 s.
    /// </summary>
    IEnumerator BallDeathMove()
    {
        yield return new WaitForSeconds(0.2f);
        transform.DOMoveY(GameObject.Find("Cylinder").transform.GetChild(0).transform.position.y + 0.4f, 0.3f);
    }

    /// <summary>
    /// Disarms the top-wall death check for 0.3 s after each gap, so the wall just passed does not
    /// end the run at once.
    /// </summary>
    IEnumerator NewVersionDeathTimeOfTrigger()
    {
        isCanPanDuanNewVersionDeath = false;
        yield return new WaitForSeconds(0.3f);
        isCanPanDuanNewVersionDeath = true;
    }

    /// <summary>
    /// Uses the platform's default vibration. Callers decide when it fires from the vibration mode.
    /// </summary>
    public void Shake()
    {
        Handheld.Vibrate();
    }




}
