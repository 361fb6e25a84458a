/*
 * Has empty Start and Update, so attaching it adds no behaviour.
 */
using UnityEngine;

public class RigidbodyContorl : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
