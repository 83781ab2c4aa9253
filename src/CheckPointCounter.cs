/*
 * Counts objects tagged lowercase checkpoint that enter this trigger, and hides each one so it is
 * counted only once.
 */
using UnityEngine;

public class CheckPointCounter : MonoBehaviour
{
    public int counter;
    public GameObject[] chkarray;
    public GameObject finish;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("checkpoint"))
        {
            other.gameObject.SetActive(false);
            counter++;
        }
    }
}
