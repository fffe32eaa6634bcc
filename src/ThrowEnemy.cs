/*
 * Serializable entry for one enemy prefab, its spawn delay and its movement paths.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ThrowEnemy 
{
    public GameObject nomalEnemy;
	[Tooltip("下个小怪出现时间")]
	public float ThrowNextTime;
	public List<AddMovePath> addMovePaths;
}
