/*
 * Copies BodyTF's local position onto its own transform each frame, writing only when the two
 * differ.
 */
using UnityEngine;

public class FollowByBody : MonoBehaviour {




    Transform MyTF;
    public Transform BodyTF;


    void Awake()
    {
        MyTF = transform;
    }



	void Update ()
    {
	    if (MyTF.localPosition != BodyTF.localPosition)
        {
            MyTF.localPosition = BodyTF.localPosition;
        }
	}
}
