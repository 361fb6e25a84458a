/*
 * Plain data component for a role: id, price, name, and initial position, rotation and scale.
 */
using UnityEngine;

public class Role:MonoBehaviour
{
	public int roleId;
	public int rolePrice;//获取存储金币价格
	public string roleName;
	public Vector3 roleInitPos;
	public Vector3 roleInitRot;
	public Vector3 roleInitScale;
}
