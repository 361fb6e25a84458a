/*
 * Adds nothing to Role; it only gives the inherited role fields their own component type.
 */
using UnityEngine;

public class PlayerDataRoleOne : Role
{
}
