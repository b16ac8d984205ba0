/*
 * Chases the target ship once it enters this ship's trigger and stops the chase when it leaves.
 * Each frame of a chase turns the ship toward the target and moves it closer. A 10-unit forward
 * raycast that hits a Player-tagged collider triggers the explosion effect and a loss. The static
 * playerDestroyed flag is shared by every EnemyShip and set by Explode, and it halts all chases.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour
{
    public Transform target;
    public float speed;
    AILook ai;
    public Transform RaycastPoint;
    RaycastHit hit;
    private bool chase,near;

    public AudioSource ShipAttack;
    private DamageManager dm;
    /// <summary>
    /// Every Start resets this flag to false, so a new scene begins with chasing allowed.
    /// </summary>
    public static bool playerDestroyed;
    void Start()
    {
        ai = GetComponent<AILook>();
        chase = near = false;
        playerDestroyed = false;
        dm = target.gameObject.GetComponent<DamageManager>();

    }
    void Update()
    {
        if (chase && !playerDestroyed)
        {
            transform.LookAt(target);

            // MoveTowards never overshoots, so with speed 5 and a frame of 0.02 s the ship closes
            // at most 0.1 units.
            transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * speed);

            Debug.DrawRay(RaycastPoint.position, transform.forward * 10f, Color.green);
            if (Physics.Raycast(RaycastPoint.position, transform.forward, out hit, 10f))
            {
                if (hit.collider.tag == "Player")
                {
                    chase = false;
                    // Reuses the first child of the Particle-tagged object as the explosion,
                    // placing it at this ship.
                    Transform particle = GameObject.FindGameObjectWithTag("Particle").transform.GetChild(0);
                    particle.position = transform.position;
                    particle.gameObject.SetActive(true);
                    ai.enabled = false;
                    GameManager.Instance.GameLoose(0);
                }
            }
        }
        // While the flag stays set, this runs every frame, holding the target's HP at 0 and
        // keeping the AI off.
        if (playerDestroyed)
        {
            dm.HP = 0;
            ai.enabled = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ai.enabled = true;
            chase = true;
            ShipAttack.Play();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ai.enabled = false;
            chase = false;
            ShipAttack.Stop();
        }
    }
}
