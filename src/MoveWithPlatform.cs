/*
 * Keeps this object on a target Transform's position every frame once SetMove has given it a
 * target.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

///<summary>
///自动移动的脚本
///</summary>
public class MoveWithPlatform : MonoBehaviour {
    private Transform targetTF;
    private Transform myTF;
    private bool isMoving;
    

    private void Awake () {
        myTF = transform;
        isMoving = false;
    }

    private void Update () {
        if (!isMoving)
            return;
        // A null or destroyed target stops the following and parks the object at the world origin,
        // as SetMove does for a null target.
        if (targetTF == null) {
            isMoving = false;
            myTF.position = Vector3.zero;
            return;
        }
        myTF.position = targetTF.position;
    }

    public void SetMove (Transform target) {
        if (target != null) {
            targetTF = target;
            isMoving = true;
        } else {
            isMoving = false;
            myTF.position = Vector3.zero;
        }
    }
}
