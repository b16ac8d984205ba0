/*
 * Ends the game as a loss with argument 0 when a Player-tagged collider enters this trigger, first
 * deactivating two sound objects on levels 1 to 3.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class DeadZone : MonoBehaviour
{
    public GameObject sound1, sound2;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Player-tagged objects that carry a ShipController pass through without triggering
            // the loss.
            if (other.GetComponent<ShipController>() == null)
            {
                if (GameManager.Instance.CurrentLevel == 1 ||
                    GameManager.Instance.CurrentLevel == 2 || GameManager.Instance.CurrentLevel == 3)
                {
                    sound1.SetActive(false);
                    sound2.SetActive(false);
                }
                GameManager.Instance.GameLoose(0);
            }
        }
    }
}
