/*
 * Serializable movement step made of an offset vector and a time value.
 */
using UnityEngine;

[System.Serializable]
public class MoveEvent
{
	public Vector3 distanceMoveV3;
    public float moveTM;

}
