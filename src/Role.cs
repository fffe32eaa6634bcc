/*
 * Plain pair of a role type and an index.
 */
using UnityEngine;

public class Role
{
	public RoleType roleType;
	public int roleI;
}
