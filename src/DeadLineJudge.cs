/*
 * Trigger line that kills the role when the role enters it, in any scene except MainScene. It
 * plays the hit effect and the fall sound and starts the death animation on the first child of
 * GameController.my.currrentRole. Half a second later it raises OnFirstDeadLineFailure if this is
 * the first saved failure, and OnDeadLineFailure otherwise.
 */
using UnityEngine;
using System.Collections;


public class DeadLineJudge : MonoBehaviour {

    //声音设置和特效游戏对象
    public AudioClip hitSound;
    public GameObject particleEffectHitObj;

    //坠毁失败的代理事件定义
    public delegate void DeadLineCommand();
    public static event DeadLineCommand OnDeadLineFailure, OnFirstDeadLineFailure;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}


   

    //方便碰撞区内部的检测,Is Trigger must be ticked!
    void OnTriggerEnter(Collider other)
    {
      if(!Application.loadedLevelName.Equals("MainScene")){

        if (other.tag.Equals("Role"))
        {
                    HitSoundAndEffect(false);
                    // The animation runs on the controller's current role, not on the collider
                    // that entered.
                    StartCoroutine(WaitForAWhile(GameController.my.currrentRole.transform));
       }
      }
    }

    IEnumerator WaitForAWhile(Transform role)
    {
        AudioSource audioSource = GameObject.Find("/MusicAndSound/RoleFalldown").GetComponent<AudioSource>();
        audioSource.Play();
        // Unlike BlockScript, this does not set GameController.my.isAlreadyFailure.
        role.GetChild(0).GetComponent<Animator>().SetBool("RunToDead", true);
        yield return new WaitForSeconds(0.5f);

        if (!PlayerPrefs.HasKey("FirstFailure"))
        {
            PlayerPrefs.SetString("FirstFailure", "YES");
            if (OnFirstDeadLineFailure != null)
                OnFirstDeadLineFailure();
        }else{

            if (OnDeadLineFailure != null)
            {
                OnDeadLineFailure();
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
            // The effect is parented to the line, not to the role, so it stays where the role
            // crossed.
            particleEffect.transform.parent = transform;
            particleEffect.AddComponent<AutoDestory>();
        }

        if (isDisappear)
        {
            Destroy(gameObject);
        }
    }
}
