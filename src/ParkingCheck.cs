/*
 * Counts Truck-tagged colliders inside this trigger in a static counter shared by every
 * ParkingCheck. When entries reach exactly 4, it waits three seconds and then reports the task
 * complete. Any exit lowers the count and cancels the waits this component started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkingCheck : MonoBehaviour
{
    public static int parkingTrigger;
    // Start is called before the first frame update
    void Start()
    {
        parkingTrigger = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Truck")
        {
            parkingTrigger++;
            // Only the entry that makes the count exactly 4 starts the wait.
            if (parkingTrigger==4)
            {
                StartCoroutine(ParkingWait(other));
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Truck")
        {
            parkingTrigger--;
            // StopAllCoroutines only affects this component, so an exit elsewhere leaves its wait
            // running.
            StopAllCoroutines();
        }
    }
    void Update()
    {

        
    }


    IEnumerator ParkingWait(Collider col)
    {
        yield return new WaitForSeconds(3f);
        GameManager.Instance.TaskComplete();
    }
}
