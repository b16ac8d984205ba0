// Stand-ins for the asset packages' classes (minimap, car controller and camera, bike controller and
// camera, ship controller, damage and AI look): the fields and calls the game's scripts use, no more.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    // The item is its own marker.
    public void DestroyItem(bool immediate)
    {
        Destroy(this);
    }
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;

    public void SetPlayerCar(GameObject car)
    {
        playerCar = car;
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}

public class BikeControl : MonoBehaviour
{
    public bool activeControl = true;
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public Transform BikerMan;
}

public class ShipController : MonoBehaviour
{
    public bool controlledByInput = true;
}

public class DamageManager : MonoBehaviour
{
    public int HP = 100;
}

public class AILook : MonoBehaviour
{
}
