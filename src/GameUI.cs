/*
 * Marks its GameObject DontDestroyOnLoad so this UI survives scene changes.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
