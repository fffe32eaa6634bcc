/*
 * Serializable pairing of a transform with a value the Inspector limits to 0–1.
 */
using UnityEngine;

[System.Serializable]
public class SpecialAttack {
	public Transform SpecialAttackTF;
	[Range(0f,1f)]
	public float SpecialAttackAnima;
}
