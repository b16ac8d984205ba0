/*
 * A parking zone counts the player's colliders inside it. When the count reaches four and holds
 * for two seconds, it freezes the vehicle, turns off its control and shows parked props before
 * reporting the task complete. OnTriggerEnter and OnTriggerExit keep the count. ParkingWait checks
 * it again after the delay, and CompleteWait works out the vehicle type from the controller
 * component on the collider. The count, the completion flag and the last parked prop are static,
 * so every instance of this component shares them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TriggerCheck : MonoBehaviour
{
    /// <summary>
    /// Shared by every zone and reset to zero in OnEnable. It counts Player-tagged colliders that
    /// have entered minus those that have left.
    /// </summary>
    public static int parkingTrigger;
    public GameObject parkingSlider;
    GameObject ParkedBoat;
    /// <summary>
    /// Holds the "Parked 1" object from the last truck, trailer or boat. A later bike or other car
    /// completion hides it.
    /// </summary>
    static GameObject secondObject;
    /// <summary>
    /// Blocks a second completion until some instance's OnEnable resets it.
    /// </summary>
    static bool complete;
    static int BoatCount;
    vehicleType type;
    private enum vehicleType
    {
        Bike,
        Vehicle,
        Boat
    }
    void Start()
    {
    }
    void OnEnable()
    {

        // Any zone being enabled clears the shared count and flag for all zones.
        parkingTrigger = 0;
        complete = false;
    }
    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "Player")
        {
            if (!GSF_GameController.TimeOver)
            {
                parkingTrigger++;
                // Only the exact step to four starts the timer, so a fifth collider entering does
                // not start a second one.
                if (parkingTrigger == 4)
                {
                    parkingSlider.SetActive(true);
                    StartCoroutine(ParkingWait(Col));
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!GSF_GameController.TimeOver)
            {
                parkingTrigger--;
                parkingSlider.SetActive(false);
                // Leaving within the two seconds cancels this zone's pending ParkingWait and hides
                // the slider.
                StopAllCoroutines();
            }
        }
    }
    IEnumerator ParkingWait(Collider Col)
    {
        yield return new WaitForSeconds(2f);
        // Checks both values again because the shared count or flag may have changed during the
        // wait.
        if (!complete && parkingTrigger == 4)
            CompleteWait(Col);
    }
    void CompleteWait(Collider Col)
    {
        complete = true; GetComponentInParent<bl_MiniMapItem>().DestroyItem(true);
        print("Body is the Object:        " + Col.gameObject);
        Col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        if (Col.gameObject.GetComponent<BikeControl>() != null)
        {
            type = vehicleType.Bike;
            Col.gameObject.GetComponent<BikeControl>().activeControl = false;
        }
        else if (Col.gameObject.GetComponent<RCC_CarControllerV3>() != null)
        {
            type = vehicleType.Vehicle;
            Col.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        }
        else if (Col.gameObject.GetComponent<ShipController>() != null)
        {
            type = vehicleType.Boat;
            Col.gameObject.GetComponent<ShipController>().enabled = false;
        }
        parkingSlider.SetActive(false);
        // If the collider has none of the three controllers, type keeps its earlier value, which
        // starts as Bike.
        if (type == vehicleType.Bike)
        {
            if (GameManager.Instance.Objectives != 1)
            {
                Col.gameObject.transform.GetChild(0).Find("Player").gameObject.SetActive(false);
                if (secondObject != null)
                    secondObject.SetActive(false);
            }
        }
        else if (type == vehicleType.Vehicle)
        {

            if (Col.gameObject.name == "Truck")
            {
                print("name is : " + Col.gameObject.name);
                Col.transform.Find("Plane").GetChild(0).gameObject.SetActive(true);
                Col.transform.Find("Parked 2").gameObject.SetActive(false);
                secondObject = Col.transform.Find("Parked 1").gameObject;
            }
            else if (Col.gameObject.name == "Truck_Trailer")
            {
                print("name is : " + Col.gameObject.name);
                Col.transform.Find("Model_Trailer").transform.Find("Plane").GetChild(0).gameObject.SetActive(true);
                Col.transform.Find("Model_Trailer").transform.Find("Parked 2").gameObject.SetActive(false);
                secondObject = Col.transform.Find("Model_Trailer").transform.Find("Parked 1").gameObject;

            }
            else if (secondObject != null)
                secondObject.SetActive(false);

        }
        else if (type == vehicleType.Boat)
        {
            Col.gameObject.SetActive(false);
            // The level picks which child of the "ParkedBoats" object to show. For example, level
            // 6 gives child 1.
            ParkedBoat = GameObject.FindGameObjectWithTag("ParkedBoats").transform.GetChild(getParkedBoat(GameManager.Instance.CurrentLevel)).gameObject;
            ParkedBoat.SetActive(true);
            secondObject = ParkedBoat.transform.Find("Parked 1").gameObject;
            ParkedBoat.transform.Find("Parked 2").gameObject.SetActive(false);
        }
        GameManager.Instance.TaskComplete();

    }
    /// <summary>
    /// Maps level 3 to 0, 6 to 1 and 9 to 2, and every other level to 3.
    /// </summary>
    int getParkedBoat(int level)
    {
        if (level == 3)
            return 0;
        else if (level == 6)
            return 1;
        else if (level == 9)
            return 2;
        else
            return 3;
    }
}
