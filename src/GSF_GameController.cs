using UnityEngine;

public class GSF_GameController : MonoBehaviour
{
    // Set when the level's time has run out; TriggerCheck ignores the parking zone from then on.
    public static bool TimeOver;
}
