/*
 * Keeps the crash object and publishes the last awoken instance statically.
 */
using UnityEngine;

public class FinalGameOver : MonoBehaviour
{
    public GameObject crash;

    public static FinalGameOver instance;

    private void Awake()
    {
        instance = this;
    }
}
