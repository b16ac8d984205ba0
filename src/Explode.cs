/*
 * Blows up whatever Player- or Enemy-tagged collider enters its trigger. A collider carrying
 * ShipController counts as the player's ship. That ship loses input, has its HP set to 0 and
 * becomes non-kinematic, then the game is lost. Any other collider counts as an enemy, and both
 * its parent object and this one are destroyed.
 */
using UnityEngine;

public class Explode : MonoBehaviour
{
    public Vector3 offset;
    public AudioSource Blast;

   bool enemy;

    // Start is called before the first frame update
    void Start()
    {
        enemy = false;
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy")
        {
            if (other.GetComponent<ShipController>() != null)
            {
                other.GetComponent<ShipController>().controlledByInput = false;
                other.GetComponent<DamageManager>().HP = 0;
                // Turning kinematic off hands the ship's motion back to the physics engine.
                other.GetComponent<Rigidbody>().isKinematic = false;
            }
            else
            {
                enemy = true;
            }
            Transform particle = GameObject.FindGameObjectWithTag("Particle").transform.GetChild(0);
            particle.position = transform.position + offset;
            particle.gameObject.SetActive(true);
            Blast.Play();
            if (!enemy)
            {
                // Setting the shared flag stops every EnemyShip from chasing and pins the player's
                // HP at 0.
                EnemyShip.playerDestroyed = true;
                GameManager.Instance.GameLoose(0);
            }
            else
            {
                // The parent is destroyed, so the collider must sit under a parent object.
                Destroy(other.transform.parent.gameObject);
                Destroy(gameObject);
            }
            
        }


    }
}
