/*
 * Moves the player toward a chosen point on its own height plane at moveSpeed, outside MainScene
 * only. MoveTo sets the flattened direction and the target. Update then calls Move every frame,
 * which steps toward the target until within 2 units and uses CanMove's raycast to halt in front
 * of blocking objects. On each start and stop, Move fires the matching GameController coroutine
 * and plays or stops the run sound. The static my is set in Start, and other scripts reach this
 * instance through it.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public float moveSpeed;
	public static PlayerController my;

	public bool isCanMove=false;
	public GameObject moveRangeRestriction;
	Vector3 targetPosition;
	Vector3 direction;
	/// <summary>
	/// These two flags alternate so that each start and each stop is handled once rather than every
	/// frame.
	/// </summary>
	bool doMoveOnce = false;
	bool doStopMoveOnce = false;
	Animator anim;

	public GameObject deathEffect;
	public AudioClip moveSound;
	AudioSource audioSource;
	// Use this for initialization
	void Start () {
		my = this;
		isCanMove = false;

		anim = transform.GetChild(0).GetComponent<Animator>();
		anim.SetFloat("RoleOneRun",-1);
		if(!Application.loadedLevelName.Equals("MainScene"))
		{
			// Looked up only outside MainScene, where Move, its only user, also runs.
			audioSource = GameObject.Find("/MusicAndSound/RoleRun").GetComponent<AudioSource>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!Application.loadedLevelName.Equals("MainScene"))
		{
			Move();
		}
	}

	void Move()
	{
		if(isCanMove&&CanMove(direction))
		{
			if(!doMoveOnce)
			{
				doMoveOnce = true;
				doStopMoveOnce = false;

				StartCoroutine (GameController.my.RoleMoveControl());
				if(audioSource.enabled)
				{
					audioSource.Play();
				}
			}
			transform.position = Vector3.MoveTowards(transform.position,targetPosition,Time.deltaTime*moveSpeed);
			if(Vector3.Distance(transform.position,targetPosition)<2.0f)
			{
				isCanMove=false;
			}
		}
		else
		{
			if(!doStopMoveOnce)
			{
				doStopMoveOnce = true;
				doMoveOnce = false;

				StartCoroutine(GameController.my.RoleStopControl());

				if(audioSource.enabled)
				{
					audioSource.Stop();
				}
			}

		}
	}

	bool CanMove(Vector3 dir)
	{
		Ray moveRay = new Ray(transform.position,dir);
		RaycastHit checkObstacleHit;
		if(Physics.Raycast(moveRay,out checkObstacleHit))
		{
			// A hit blocks only if it is within 2 units or on a Role-tagged object, and even then
			// the listed tags, such as Wood or Car, still allow the move. No hit at all also
			// allows it.
			if(Vector3.Distance(checkObstacleHit.point,transform.position)<=2.0f||checkObstacleHit.transform.tag.Equals("Role"))
			{
				if(checkObstacleHit.transform.tag.Equals("Success")||checkObstacleHit.transform.tag.Equals("Wood")||checkObstacleHit.transform.tag.Equals("Coal")
				   ||checkObstacleHit.transform.tag.Equals("PoisonCloud")||checkObstacleHit.transform.tag.Equals("Car") ||  checkObstacleHit.transform.tag.Equals("Fragment"))
				{
					return true;
				}
				return false;
			}
			return true;
		}
		return true;
	}
	public void MoveTo(Vector3 target)
	{
		Vector3 flatDirection = new Vector3(target.x,transform.position.y,target.z) -transform.position;
		direction = flatDirection.normalized;

		if(CanMove(direction))
		{
			isCanMove = true;
			target.y = transform.position.y;
			targetPosition = target;
		}
	}

	public void RoleMove()
	{
		isCanMove=true;
		transform.LookAt(new Vector3(GameController.my.targetPos.x,0.68f,GameController.my.targetPos.z));
		transform.localRotation = Quaternion.Euler(0,transform.localRotation.eulerAngles.y,transform.localRotation.eulerAngles.z);
	}

	public void RoleCancelMove()
	{
		// Sets the target 2 units behind the player, opposite the current target direction. For
		// example, a player at the origin with a target at (10,0,0) gets a new target of (-2,0,0).
		GameController.my.targetPos = transform.position - 	new Vector3(GameController.my.targetPos.x-transform.position.x,
		                                                           GameController.my.targetPos.y-transform.position.y,
		                                                           GameController.my.targetPos.z-transform.position.z).normalized*2 ;
	}

	public void RoleDeath()
	{
		Destroy(gameObject,1f);
	}

	public void RoleSpeedController(float speed)
	{
		// Scales by 10, so 1.6 gives a moveSpeed of 16.
		moveSpeed = speed*10;
	}
		
}
