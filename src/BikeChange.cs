/*
 * Hands the player from Bike1 to Bike2 at a parking point, then reports the task done at a second
 * one. Start points the bike camera, the control canvas and the minimap at Bike1. This object's
 * trigger then drives each stage: first the object named Parking, then Parking2, which only exists
 * after the handover. A Water-tagged collider ends the game at any stage.
 */
using UnityEngine;

public class BikeChange : MonoBehaviour
{
    public Transform Bike1;
    public Transform Bike2;
    public Transform Bike2Player;
    public Transform Bike1Player;
    public GameObject BikeTruck;
    public CanvasGroup BikeControls;
    public GameObject BikeCamera;
    public GameObject Parking2;
    public bl_MiniMap map;

    public GameObject TrafficSponer;
    // Start is called before the first frame update
    void Start()
    {

        BikeCamera.SetActive(true);
        // With zero local offset, the traffic spawner sits at the camera and moves with it.
        TrafficSponer.transform.SetParent(BikeCamera.transform);
        TrafficSponer.transform.localPosition = new Vector3(0f, 0f, 0f);
        BikeCamera.GetComponent<BikeCamera>().target = Bike1;
        BikeCamera.GetComponent<BikeCamera>().BikerMan = Bike1Player;
        BikeControls.alpha = 1;
        BikeControls.interactable = true;
        BikeControls.blocksRaycasts = true;
        map.m_Target = Bike1.gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider Col)
    {
        // The three checks are independent, and the two parking checks match exact object names.
        if (Col.gameObject.name == "Parking")
        {
            Bike1.GetComponent<BikeControl>().activeControl = false;
            Bike2.GetComponent<BikeControl>().activeControl = true;
            BikeCamera.GetComponent<BikeCamera>().target = Bike2;
            BikeCamera.GetComponent<BikeCamera>().BikerMan = Bike2Player;
            map.m_Target = Bike2.gameObject;
            // The minimap marker is removed before the object is destroyed, and destroying it
            // stops this branch from firing twice.
            Col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(Col.gameObject);
            // Enabling Parking2 only here means the final stage cannot be reached before the
            // switch to Bike2.
            Parking2.SetActive(true);
        }

        if (Col.gameObject.name == "Parking2")
        {
            Col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Bike2.GetComponent<BikeControl>().activeControl = false;
            Destroy(Col.gameObject);
            GameManager.Instance.TaskComplete();
        }

        if(Col.gameObject.tag == "Water")
        {
            GameManager.Instance.GameLoose(0);
        }
    }
}
