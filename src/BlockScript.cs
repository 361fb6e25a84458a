/*
 * Handles an obstacle, finish marker or collectible fragment touching the role, and a car touching
 * another car. An obstacle kills the role unless a shield flag in StaticPropertyScript is set; in
 * that case the shield takes the hit and the obstacle bursts into fragments. A kill plays a fall
 * sound and the death animation, sets GameController.my.isAlreadyFailure so that later hits are
 * ignored, and then raises OnFirstFailure the first time a failure is saved and OnFailure after
 * that. Touching a Success object raises OnSuccess. Fragments fly to a target point and raise
 * OnPickUpFragment. The events are static, so listeners hear every instance.
 */
using UnityEngine;
using System.Collections;

public class BlockScript : MonoBehaviour {

    //声音设置和特效游戏对象
    public AudioClip hitSound;
    public AudioClip whistleSound;
    public GameObject particleEffectHitObj;
    private bool isDestroy = false;
    public GameObject fragmentEffectObj;


    /// <summary>
    /// Cached from the main camera in Start; InstantiateFragmentEffect takes its obstacle sounds
    /// from here.
    /// </summary>
    private MusicAndSound musicAndSound;

    //成功，失败的代理事件定义
    public delegate void GameCommand();
    public static event GameCommand OnSuccess,OnFailure,OnPickUpFragment,OnFirstFailure;
    
	// Use this for initialization
	void Start () {
        musicAndSound = Camera.main.GetComponent<MusicAndSound>();
   
	}
	
	// Update is called once per frame
	void Update () {
	  
	}

    void OnCollisionEnter(Collision other)
    {
        //检测如碰到障碍物及沉入深水
        if (other.gameObject.tag.Equals("Role"))
        {

            if (gameObject.tag.Equals("Car") || gameObject.tag.Equals("Coal") || gameObject.tag.Equals("Wood") || gameObject.tag.Equals("PoisonCloud"))
            {
                // With neither shield flag set, the hit kills the role, unless it is already dying.
                // Otherwise the shield absorbs it and this obstacle is destroyed.
                if (!StaticPropertyScript.isUseHuDun && !StaticPropertyScript.isUseWuDiFangHu && !GameController.my.isAlreadyFailure)
                {
                    //如果不是毒云特效，需要对角色和这个游戏物体的刚体进行一定设置, 是为了控制在毒云特效碰撞时不影响角色本身的移动 ，而其他特效就要
                    //使角色的刚体不受控制，并冻结自身的旋转，让角色右规定时间从刚体碰撞点弹开，具有一定的冲击感
                    if (!gameObject.tag.Equals("PoisonCloud"))
                    {
                        // Turning off gravity and freeing rotation on both bodies lets the
                        // collision response spin and push them apart instead of keeping them
                        // upright.
                        other.gameObject.rigidbody.useGravity = false;
                        other.gameObject.rigidbody.freezeRotation = false;

                        gameObject.rigidbody.useGravity = false;
                        gameObject.rigidbody.freezeRotation = false;
                    }
                    HitSoundAndEffect(false);
                    StartCoroutine(WaitForAWhile(other.transform));
                }
                else
                {
                    // HuDun is single-use: its flag is cleared and its UI icons and any
                    // HuDunEffect child on the role are removed. WuDiFangHu is not cleared here,
                    // so it keeps absorbing hits.
                    if (StaticPropertyScript.isUseHuDun)
                    {
                        StaticPropertyScript.isUseHuDun = false;


                        GameObject wuDiFangHuChildObj = GameObject.Find("/UI Root/DaoJuGroup/HuDun/WuDiFangHu");
                        if (wuDiFangHuChildObj!=null && wuDiFangHuChildObj.activeSelf)
                        {
                            wuDiFangHuChildObj.SetActive(false);
                        }


                        GameObject huDunObj = GameObject.Find("/UI Root/DaoJuGroup/HuDun/HuDun");
                        if (huDunObj != null && huDunObj.activeSelf)
                        {
                            huDunObj.SetActive(false);
                        }

                        if(GameController.my.currrentRole.transform.GetChildCount()>0){
                            // Iterating a transform visits only its direct children, so a
                            // HuDunEffect nested deeper is not removed.
                            foreach(Transform child in GameController.my.currrentRole.transform){
                                if(child.gameObject.tag.Equals("HuDunEffect")){
                                   Destroy(child.gameObject);
                                }
                            }
                        } 
                        
                        InstantiateFragmentEffect();

                    }

                    if (StaticPropertyScript.isUseWuDiFangHu)
                    {
                        InstantiateFragmentEffect();
                    }

                 


                }
            }

            // DeadLine ignores both shields and kills a role not already dying.
            if (gameObject.tag.Equals("DeadLine") && !GameController.my.isAlreadyFailure)
            {
                HitSoundAndEffect(false);
                StartCoroutine(WaitForAWhile(other.transform));
                Debug.Log(Vector3.Distance(transform.position, GameController.my.currrentRole.transform.position));
            }
        }



        //检测是否到达终点而使游戏胜利
        if (other.gameObject.tag.Equals("Role") && gameObject.tag.Equals("Success"))
        {
            if(OnSuccess != null)
                OnSuccess();
        
           
        }

        // When a car hits a car, the one running this script plays the hit sound and effect and
        // destroys itself, since isDisappear is true.
        if (other.gameObject.tag.Equals("Car") && gameObject.tag.Equals("Car"))
        {
            HitSoundAndEffect(true);
        }

        if (other.gameObject.tag.Equals("Role") && (gameObject.tag.Equals("Fragment")))
        {

     
               // The sound plays on a separate AudioSource found by path, so it keeps playing
               // after this fragment is destroyed.
               GameObject.Find("/MusicAndSound/EatPieces").GetComponent<AudioSource>().PlayOneShot(hitSound);

               GetComponent<TweenRotation>().duration =0.2f;
               
               GetComponent<TweenPosition>().enabled = true;
               GetComponent<TweenPosition>().from = transform.localPosition;
               // The end point is the local position moved by the world-space offset from this
               // piece to the target. For example, target (5,2,0) minus piece (3,0,0) gives (2,2,0).
               GetComponent<TweenPosition>().to = transform.localPosition + WorldCoordinateDifference(GameObject.Find("/CamParent/EatPiecesTargetPoint").transform.position, transform.position);

               // Rewinding before Play makes the tween start from the newly set from value.
               GetComponent<TweenPosition>().ResetToBeginning();
               GetComponent<TweenPosition>().Play();

               // The collider goes off at once, so the fragment can't be picked up again during
               // its 1.5 s flight before it is destroyed.
               GetComponent<BoxCollider>().enabled = false;
               Destroy(gameObject, 1.5f);

               if(OnPickUpFragment!=null){
                  OnPickUpFragment();
               }
        }
      
    }


    /// <summary>
    /// Plain component-wise subtraction, the same as from - to.
    /// </summary>
    public Vector3 WorldCoordinateDifference(Vector3 from, Vector3 to)
    {
        Vector3 resultVector3 = Vector3.zero;

        resultVector3.x = from.x - to.x;
        resultVector3.y = from.y - to.y;
        resultVector3.z = from.z - to.z;

        return resultVector3;

    }

    /// <summary>
    /// isAlreadyFailure is set before the wait, so the checks above ignore any obstacle hit during
    /// the 0.5 s delay. After the delay the saved FirstFailure key decides which event fires.
    /// </summary>
    IEnumerator WaitForAWhile(Transform role)
    {
        AudioSource audioSource = GameObject.Find("/MusicAndSound/RoleFalldown").GetComponent<AudioSource>();
        audioSource.Play();
        role.GetChild(0).GetComponent<Animator>().SetBool("RunToDead", true);
        GameController.my.isAlreadyFailure = true;
       
        yield return new WaitForSeconds(0.5f);


        role.GetChild(0).GetComponent<Animator>().SetBool("RunToDead", true);

        if(!PlayerPrefs.HasKey("FirstFailure")){
           PlayerPrefs.SetString("FirstFailure", "YES");

           if(OnFirstFailure!=null)
           OnFirstFailure();    
        }else{
            if(OnFailure!=null)
           OnFailure();
        
        }
        
        
       
    }

    //碰撞特效和音乐和碰撞物品销毁
    void HitSoundAndEffect(bool isDisappear)
    {
        // Plays on this object's own AudioSource. The effect spawns 1.5 units above the object and
        // gets AutoDestory, so it removes itself after one or two seconds depending on its tag.
        audio.PlayOneShot(hitSound);

        if (particleEffectHitObj != null)
        {
            GameObject particleEffect = Instantiate(particleEffectHitObj, new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z), Quaternion.identity) as GameObject;
            particleEffect.AddComponent<AutoDestory>();
        }

        if (isDisappear)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// When a shield breaks, the sound is picked by tag, and Car or any unmatched tag uses the car
    /// sound. Hit particles appear only for Car and PoisonCloud, the fragment effect appears for
    /// every tag, and the obstacle is then destroyed.
    /// </summary>
    void InstantiateFragmentEffect()
    {
        //音效和特效
        if (gameObject.tag.Equals("Car"))
        {

            musicAndSound.carSound.GetComponent<AudioSource>().Play();

            if (particleEffectHitObj != null)
            {
                GameObject particleEffect = Instantiate(particleEffectHitObj, new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity) as GameObject;
                particleEffect.AddComponent<AutoDestory>();
            }
        }
        else
        {

            if (gameObject.tag.Equals("Coal"))
            {
                musicAndSound.coalSound.GetComponent<AudioSource>().Play();
            }
            else if (gameObject.tag.Equals("Wood"))
            {
                musicAndSound.woodSound.GetComponent<AudioSource>().Play();
            }
            else if (gameObject.tag.Equals("PoisonCloud"))
            {
                musicAndSound.poisonCloudSound.GetComponent<AudioSource>().Play();
                if (particleEffectHitObj != null)
                {
                    GameObject particleEffect = Instantiate(particleEffectHitObj, new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity) as GameObject;
                    particleEffect.AddComponent<AutoDestory>();
                }
            }
            else
            {
                musicAndSound.carSound.GetComponent<AudioSource>().Play();
            }
        }

        if (fragmentEffectObj != null)
        {
            GameObject fragmentEffect = Instantiate(fragmentEffectObj, new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity) as GameObject;
            fragmentEffect.AddComponent<AutoDestory>();
        }

        Destroy(gameObject);

    }
}
