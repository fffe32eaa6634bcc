/*
 * Shows exactly one of formAniObjs by index and deactivates the rest; an index at or past the
 * array length changes nothing.
 */
using UnityEngine;

public class DeformationAnima : MonoBehaviour
{
    public GameObject[] formAniObjs;
    void Start()
    {

    }

    void Update()
    {

    }

    public void SetDeformationAnima(int index)
    {
        if (index >= formAniObjs.Length)
            return;

        for (int i = 0; i < formAniObjs.Length; i++)
        {
            formAniObjs[i].SetActive(false);
        }

        formAniObjs[index].SetActive(true);

    }

}
