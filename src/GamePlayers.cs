/*
 * Holds the player and car object arrays on an object that persists across scene loads, reached
 * through the static self set in Awake.
 */
using System;
using UnityEngine;

public class GamePlayers : MonoBehaviour
{
    public static GamePlayers self;

    public GameObject[] players;

    public GameObject[] cars;


    [NonSerialized]
    public GameObject tryGameObj;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }
}
