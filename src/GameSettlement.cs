using UnityEngine;

/// <summary>
/// Has no fields and does no work in Start or Update.
/// </summary>
public class GameSettlement : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
