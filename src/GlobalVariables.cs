/*
 * Holds wave state and scene references shared across scripts. Other code reaches them through the
 * static Instance once this component's Awake has run.
 */
using UnityEngine;

public class globalVariables : MonoBehaviour
{
    static globalVariables instance;

    public bool waveInProgress;

    public int numberOfFireflies;

    public int currentWaveNumber;

    public int firefliesOnWave;

    public float flickeringSpeed;

    public Transform[] finalPos;

    public Transform[] spawnPoints;

    public Transform[] dragonflyFinalPoints;

    public Transform flaskPosition;

    public Clock clock;

    public Interaction interaction;

    private globalVariables()
    {
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns null if called before any Awake has run, and the last instance to run Awake is the
    /// one returned.
    /// </summary>
    public static globalVariables Instance()
    {
        return instance;
    }
}
