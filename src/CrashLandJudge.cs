/*
 * Trigger on a child of the role that detects a fall into water in any scene except MainScene. It
 * plays the hit effect and the fall sound, starts the death animation, and sinks the parent 3.74
 * units over half a second. After that it raises OnFirstCollisionFailure if this is the first
 * saved failure, and OnCollisionFailure otherwise.
 */
using UnityEngine;
using System.Collections;

public class CrashLandJudge : MonoBehaviour {

    //声音设置和特效游戏对象
    public AudioClip hitSound;
    public GameObject particleEffectHitObj;

    //坠毁失败的代理事件定义
    public delegate void CollisionCommand();
    public static event CollisionCommand OnCollisionFailure, OnFirstCollisionFailure;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}


   

    //方便碰撞区内部的检测,Is Trigger must be ticked!
    void OnTriggerEnter(Collider other)
    {
     
        // In MainScene the water trigger does nothing.
        if(!Application.loadedLevelName.Equals("MainScene")){
            if (other.tag.Equals("WaterArea"))
            {
                HitSoundAndEffect(false);
                StartCoroutine(WaitForAWhile(transform));
           }
        }
    }

    IEnumerator WaitForAWhile(Transform role)
    {
        AudioSource audioSource = GameObject.Find("/MusicAndSound/RoleFalldown").GetComponent<AudioSource>();
        audioSource.Play();
        // role is this collider's own transform, so the Animator is found on the first child of
        // its parent.
        role.transform.parent.GetChild(0).GetComponent<Animator>().SetBool("RunToDead", true);
        TweenPosition tweenPosition = transform.parent.gameObject.AddComponent<TweenPosition>();
        tweenPosition.from = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, transform.parent.localPosition.z);
        // Example: a parent at local y 2 sinks to y -1.74 over 0.5 s.
        tweenPosition.to = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y -3.74f, transform.parent.localPosition.z);
        tweenPosition.duration = 0.5f;
        tweenPosition.Play();
        yield return new WaitForSeconds(0.5f);

        // BlockScript and DeadLineJudge use the same FirstFailure key, so among the three scripts
        // the first-failure event fires only once per saved profile.
        if(!PlayerPrefs.HasKey("FirstFailure")){
           PlayerPrefs.SetString("FirstFailure", "YES");
           if(OnFirstCollisionFailure!=null)
           OnFirstCollisionFailure();
             
        }else{

            if (OnCollisionFailure != null)
            {
                OnCollisionFailure();
            }
        }
        

        
        
        
    }

    //碰撞特效和音乐设置
    void HitSoundAndEffect(bool isDisappear)
    {
        audio.PlayOneShot(hitSound);

        if (particleEffectHitObj != null)
        {
            GameObject particleEffect = Instantiate(particleEffectHitObj, new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity) as GameObject;
            // Parented to this object, so the effect moves with the sinking role.
            particleEffect.transform.parent = transform;
            particleEffect.AddComponent<AutoDestory>();
        }

        if (isDisappear)
        {
            Destroy(gameObject);
        }
    }
}
