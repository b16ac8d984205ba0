/*
 * Holds one shared level state: the current level, the objectives still open and the outcome,
 * created on first use of Instance. TaskComplete counts objectives down and marks the level
 * complete at zero. GameLoose keeps only the first loss and its reason; any later call just logs a
 * warning.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager _instance;

    public int CurrentLevel;
    public int Objectives;
    // The level's outcome: complete once no objective is left, lost with LooseReason on the first GameLoose.
    public bool Complete;
    public bool Lost;
    public int LooseReason;

    private GameManager()
    {
    }
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameManager();
            }
            return _instance;
        }
    }

    public void TaskComplete()
    {
        if (Objectives > 0)
        {
            Objectives--;
        }
        Debug.Log("task complete, objectives left: " + Objectives);
        // With Objectives already 0, each call marks the level complete again. A negative count
        // never completes it.
        if (Objectives == 0)
        {
            Complete = true;
            Debug.Log("level complete");
        }
    }

    public void GameLoose(int reason)
    {
        if (Lost)
        {
            Debug.LogWarning("level already lost, reason " + reason + " ignored");
            return;
        }
        Lost = true;
        LooseReason = reason;
        Debug.Log("level lost, reason " + reason);
    }
}
