/*
 * Runs a two-car handover in the same way as the bike version, but through the RCC camera and car
 * controller. Start makes the camera follow Car1, turns on the car controls and points the minimap
 * at Car1. Entering Parking moves input, camera and minimap to Car2 and reveals Parking2. Entering
 * Parking2 removes it, clears Car2's canControl and completes the task.
 */
using UnityEngine;

public class CarChange : MonoBehaviour
{
    public Transform Car1;
    public Transform Car2;
    public GameObject CarTruck;
    public CanvasGroup CarControls;
    public GameObject CarCamera;
    public GameObject Parking2;
    public bl_MiniMap map;
    public GameObject TrafficSponer;
    // Start is called before the first frame update
    void Start()
    {
        CarCamera.SetActive(true);
        // Parenting the spawner to the camera makes traffic spawning follow whichever car the
        // camera tracks.
        TrafficSponer.transform.SetParent(CarCamera.transform);
        TrafficSponer.transform.localPosition = new Vector3(0f, 0f, 0f);
        CarCamera.GetComponent<RCC_Camera>().SetPlayerCar(Car1.gameObject);
        CarControls.alpha = 1;
        CarControls.interactable = true;
        CarControls.blocksRaycasts = true;
        map.m_Target = Car1.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.name == "Parking")
        {
            // Car1 loses canControl before Car2 gains it, so the two cars never both take input.
            Car1.GetComponent<RCC_CarControllerV3>().canControl = false;
            Car2.GetComponent<RCC_CarControllerV3>().canControl = true;
            Col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(Col.gameObject);
            map.m_Target = Car2.gameObject;

            // The camera is retargeted last, after the parking object and its minimap marker are
            // gone.
            CarCamera.GetComponent<RCC_Camera>().SetPlayerCar(Car2.gameObject);
            Parking2.SetActive(true);
        }

        if (Col.gameObject.name == "Parking2")
        {
            Col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(Col.gameObject);
            Car2.GetComponent<RCC_CarControllerV3>().canControl = false;
            GameManager.Instance.TaskComplete();
        }

        // Water is checked on its own, so it ends the game in either stage.
        if (Col.gameObject.tag == "Water")
        {
            GameManager.Instance.GameLoose(0);
        }
    }
}
