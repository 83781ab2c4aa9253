/*
 * Holds the crane cutscene's object references, which other code fills in, and publishes the most
 * recently awoken instance through a static field.
 */
using UnityEngine;

public class CraneAnima : MonoBehaviour
{
    public GameObject Fade1, Fade2;
    public GameObject CraneChain, CraneMove, CraneMainLoader, CraneRotate, CraneHuk, CraneLowerLoader;
    public GameObject RoopBox1, RoopBox2;
    public GameObject LuggageOff, LuggageOn, itemOfOn;
    public GameObject CraneRotationReverse;

    public static CraneAnima instance;

    private void Awake()
    {
        instance = this;
    }
}
