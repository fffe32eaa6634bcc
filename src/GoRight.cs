using UnityEngine;

public class GoRight : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows or hides this object, so passing false also stops its Update.
    /// </summary>
    public void showGoRight(bool beshow)
    {
        this.gameObject.SetActive(beshow ? true : false);
    }
}
