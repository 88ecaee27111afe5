/*
 * Reads wave tables from the "waves" JSON resource and runs waves of flashing insects. Between
 * waves it spawns one "fly" carrying the pattern to look for, shows the focus sprite on it and
 * announces the wave. StartWave then spawns insects with that same pattern (tagged "firefly"),
 * enemies with other patterns and constant-light insects, sets the clock and may add a dragonfly.
 * Each table lookup uses the first wave range that contains waveNumber, and a wave ends once the
 * shared firefly count reaches zero.
 */
using UnityEngine;

/// <summary>
/// Holds the JSON columns, one entry per wave range at the same index in every array. Most entries
/// are "from-to" strings and some are single numbers, and every array needs at least as many
/// entries as waves.
/// </summary>
[System.Serializable]
class ImportedWaves
{
    public string[] waves;
    public string[] patternMF;
    public string[] patternRF;
    public string[] totalAmount;
    public string[] MFireflyAmount;
    public string[] LFireflyAmount;
    public string[] clockConsumeRate;
    public string[] movement;
    public string[] dragonflyPercentage;
}

public class WaveManager : MonoBehaviour
{
    /// <summary>
    /// Counts for the current wave set by AmountToSpawn: fireflies, all non-firefly insects, and
    /// how many of the latter give constant light.
    /// </summary>
    public int firefliesToSpawn;
    public int nInsectsToSpawn;
    public int lInsectsToSpawn;

    public float separation;

    public int waveNumber;

    public GameObject prefab;
    public GameObject dragonFly;

    public Pattern patterns;

    public bool waveInProgress;

    public Clock myClock;

    /// <summary>
    /// True once the fly for the next wave exists, and cleared when a wave ends so Update spawns
    /// the next one.
    /// </summary>
    bool fireflySpawned;

    /// <summary>
    /// The latest instantiated insect, which the spawn helpers configure while movement and
    /// lightScript hold its components.
    /// </summary>
    GameObject spawnedInsect;

    int livingFireflies;

    Movement movement;

    Lightning lightScript;

    /// <summary>
    /// The last clock value set, reused for the late-wave reduction in SetClockTimer.
    /// </summary>
    int savedTime;

    public WaveCounterText waveCounter;

    public TutorialManager tutorialManager;

    public FirstFireflyFocus focus;

    /// <summary>
    /// Parsed tables indexed like the ranges in wavesFrom and wavesTo, where each From/To pair
    /// feeds Random.Range.
    /// </summary>
    int[] wavesFrom, wavesTo;

    int[] fireflyPatternFrom, fireflyPatternTo;

    int[] rFireflyPatternFrom, rFireflyPatternTo;

    int[] amountToSpawnFrom, amountToSpawnTo;

    float[] fireflyAmountFrom, fireflyAmountTo;

    float[] lFireflyAmountFrom, lFireflyAmountTo;

    int[] clockConsumeRate;

    int[] movementFrom, movementTo;

    int[] dragonflySpawnChance;


    // Use this for initialization
    void Start()
    {
        spawnedInsect = null;
        waveNumber = 0;

        ImportWaves();
    }

    // Update is called once per frame
    void Update()
    {

        if (!waveInProgress)
        {
            if (!fireflySpawned)
            {
                TheSixthFirefly();
            }
        }
        else
        {
            // The wave ends when the shared firefly count drops to zero. Resetting the flags lets
            // the next frame spawn a new fly, and the tutorial moves on one step.
            if (globalVariables.Instance().numberOfFireflies <= 0)
            {
                globalVariables.Instance().waveInProgress = false;

                waveInProgress = false;

                fireflySpawned = false;

                tutorialManager.Tutorial.NextStep();
            }
        }
    }

    /// <summary>
    /// Fireflies use the pattern chosen by TheSixthFirefly, so that method must have run before
    /// this one.
    /// </summary>
    public void StartWave()
    {
        // Incrementing first makes the wave number match the one TheSixthFirefly looked up as
        // waveNumber + 1.
        waveNumber++;
        globalVariables.Instance().currentWaveNumber = waveNumber;

        focus.DisableFocus();
        waveCounter.EndAnnouncement();

        // This local shadows the fireflySpawned field, which is left untouched here.
        int fireflySpawned = 0;
        int nInsectSpawned = 0;
        int lInsectSpawned = 0;

        AmountToSpawn();

        SetClockTimer();

        // Fireflies are not counted in nInsectSpawned, so every pass adds exactly one insect until
        // the combined total is reached.
        while ((nInsectSpawned + fireflySpawned) < nInsectsToSpawn + firefliesToSpawn)
        {
            // Integer Random.Range excludes its upper bound, giving point 0, 1 or 2, so
            // spawnPoints needs at least three entries.
            int pointNumber = Random.Range(0, 3);
            Vector3 spawnPoint = globalVariables.Instance().spawnPoints[pointNumber].transform.position;
            spawnedInsect = Instantiate(prefab, spawnPoint, transform.rotation);

            movement = spawnedInsect.GetComponent<Movement>();
            movement.setManager(this);


            // Making the spawned insects land in their final position
            Transform finalPosition = globalVariables.Instance().finalPos[nInsectSpawned + fireflySpawned];
            // Insect k uses finalPos[k], so finalPos needs as many entries as the wave spawns. The
            // shared scene transform is moved to the spawn point's z before it is handed over.
            Vector3 finalPos = finalPosition.position;
            finalPos.z = spawnPoint.z;

            finalPosition.position = finalPos;

            movement.SetFinalPos(finalPosition);

            lightScript = spawnedInsect.GetComponent<Lightning>();

            // On waves 5, 10, 15 and so on, each insect's pattern speed rises by 0.02.
            if (waveNumber % 5 == 0)
            {
                SetPatternSpeed();
            }

            int randomNumber = Random.Range(0, 2);

            // A coin flip chooses a firefly, and a firefly is forced once the non-firefly quota is
            // full. If the firefly quota is already full, it falls through to a non-firefly. With
            // 2 fireflies and 3 others, every pass after the third non-firefly spawns a firefly.
            if (randomNumber == 0 || nInsectSpawned >= nInsectsToSpawn)
            {
                if (fireflySpawned < firefliesToSpawn)
                {
                    SpawnFirefly();
                    fireflySpawned++;
                    // continue skips nInsectSpawned++, so fireflies are counted only in
                    // fireflySpawned.
                    continue;
                }
            }

            // Constant-light insects fill their quota before any enemy is spawned.
            if (lInsectSpawned < lInsectsToSpawn)
            {
                SpawnLInsect();
                lInsectSpawned++;
            }
            else
            {
                SpawnEnemy();
            }
            nInsectSpawned++;
        }

        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // Random.Range(0, 100) yields 0 to 99, so a table value of 30 gives a 30% chance of
            // spawning one dragonfly.
            if (waveNumber >= wavesFrom[i] && waveNumber <= wavesTo[i])
            {
                int randomDragonflyChance = Random.Range(0, 100);
                if (randomDragonflyChance < dragonflySpawnChance[i])
                {
                    Instantiate(dragonFly);
                }
                break;
            }
        }


        waveInProgress = true;
        globalVariables.Instance().waveInProgress = true;
    }

    /// <summary>
    /// If no range matches, the counts from the previous wave stay in place.
    /// </summary>
    private void AmountToSpawn()
    {
        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // If this wave range matches the current number of the wave...
            if (waveNumber >= wavesFrom[i] && waveNumber <= wavesTo[i])
            {
                // Calculate how much of each light bug we spawn
                int totalAmount = Random.Range(amountToSpawnFrom[i], amountToSpawnTo[i]);

                // Float Random.Range includes both ends, while the integer range above excludes
                // amountToSpawnTo, which ImportWaves stored one higher.
                float fireflyAmount = Random.Range(fireflyAmountFrom[i], fireflyAmountTo[i]);
                float lFireflyAmount = Random.Range(lFireflyAmountFrom[i], lFireflyAmountTo[i]);

                // For example, a total of 10 with fraction 0.3 and constant-light share 0.4 gives
                // 3 fireflies and 7 others, of which RoundToInt(2.8) = 3 give constant light. Each
                // count is rounded separately, so a total of 5 at 0.5 gives 2 and 2.
                firefliesToSpawn = Mathf.RoundToInt(totalAmount * fireflyAmount);
                nInsectsToSpawn = Mathf.RoundToInt(totalAmount * (1f - fireflyAmount));
                lInsectsToSpawn = Mathf.RoundToInt(nInsectsToSpawn * lFireflyAmount);

                break;
            }
        }

        globalVariables.Instance().firefliesOnWave = firefliesToSpawn;
    }

    void SpawnFirefly()
    {
        // Every firefly gets the row stored by TheSixthFirefly, so they all flash like the fly.
        spawnedInsect.GetComponent<Lightning>().SetPattern(patterns.Get(patterns.GetFireflyPattern()));
        spawnedInsect.tag = "firefly";

        globalVariables.Instance().numberOfFireflies += 1;

        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // If this wave range matches the current number of the wave...
            if (waveNumber >= wavesFrom[i] && waveNumber <= wavesTo[i])
            {
                // Select a random movement pattern
                int movementPattern = Random.Range(movementFrom[i], movementTo[i]);
                movement.SetMovementPattern(movementPattern);
                break;
            }
        }

        // Each spawned firefly advances the tutorial by one step, and NextStep does nothing once
        // the tutorial is disabled.
        tutorialManager.Tutorial.NextStep();
    }

    void SpawnEnemy()
    {
        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // If this wave range matches the current number of the wave...
            if (waveNumber >= wavesFrom[i] && waveNumber <= wavesTo[i])
            {
                int enemyPattern = Random.Range(rFireflyPatternFrom[i], rFireflyPatternTo[i]);
                // Moves off the firefly's row so the enemy's row differs from it. With 10
                // patterns, a firefly row of 4 turns a pick of 4 into 5, and a firefly row of 9
                // turns a pick of 9 into 8.
                if ( enemyPattern == patterns.GetFireflyPattern())
                {
                    if ( enemyPattern < patterns.GetNumberOfPatterns() -1)
                    {
                        enemyPattern += 1;
                    }
                    else
                    {
                        enemyPattern -= 1;                        
                    }
                }
                spawnedInsect.GetComponent<Lightning>().SetPattern(patterns.Get(enemyPattern));
                spawnedInsect.tag = "Untagged";
                break;
            }
        }

        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // If this wave range matches the current number of the wave...
            if (waveNumber >= wavesFrom[i] && waveNumber <= wavesTo[i])
            {
                // Select a random movement pattern
                int movementPattern = Random.Range(movementFrom[i], movementTo[i]);
                movement.SetMovementPattern(movementPattern);
                break;
            }
        }
    }

    void SpawnLInsect()
    {
        // Constant-light insects get no pattern, and being untagged they are not counted as
        // fireflies.
        spawnedInsect.GetComponent<Lightning>().ConstantLight();
        spawnedInsect.tag = "Untagged";

        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // If this wave range matches the current number of the wave...
            if (waveNumber >= wavesFrom[i] && waveNumber <= wavesTo[i])
            {
                // Select a random movement pattern
                int movementPattern = Random.Range(movementFrom[i], movementTo[i]);
                movement.SetMovementPattern(movementPattern);
                break;
            }
        }
    }

    void SetPatternSpeed()
    {
        lightScript.IncreasePatternSpeed(0.02f);
    }

    void SetClockTimer()
    {
        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // If this wave range matches the current number of the wave...
            if (waveNumber >= wavesFrom[i] && waveNumber <= wavesTo[i])
            {
                // savedTime is reloaded from the table each wave, so the late-wave step below
                // lowers the table value by one, for example from 8 to 7 on wave 50.
                myClock.SetTimer(clockConsumeRate[i]);
                savedTime = clockConsumeRate[i];
                break;
            }
        }

        // Applies on waves 50, 60, 70 and so on.
        if (waveNumber > 40)
        {
            if ((waveNumber % 10) == 0)
            {
                savedTime--;
                myClock.SetTimer(savedTime);
            }
        }
    }

    void ImportWaves()
    {
        TextAsset importedFile = Resources.Load("waves") as TextAsset;
        ImportedWaves importedWaves = JsonUtility.FromJson<ImportedWaves>(importedFile.text);

        // Create a new array with a slot for each imported wave to be created

        wavesFrom = new int[importedWaves.waves.Length];
        wavesTo = new int[importedWaves.waves.Length];

        fireflyPatternFrom = new int[importedWaves.waves.Length];
        fireflyPatternTo = new int[importedWaves.waves.Length];

        rFireflyPatternFrom = new int[importedWaves.waves.Length];
        rFireflyPatternTo = new int[importedWaves.waves.Length];

        amountToSpawnFrom = new int[importedWaves.waves.Length];
        amountToSpawnTo = new int[importedWaves.waves.Length];

        fireflyAmountFrom = new float[importedWaves.waves.Length];
        fireflyAmountTo = new float[importedWaves.waves.Length];

        lFireflyAmountFrom = new float[importedWaves.waves.Length];
        lFireflyAmountTo = new float[importedWaves.waves.Length];

        clockConsumeRate = new int[importedWaves.waves.Length];

        movementFrom = new int[importedWaves.waves.Length];
        movementTo = new int[importedWaves.waves.Length];

        dragonflySpawnChance = new int[importedWaves.waves.Length];

        // Populate each array the importedWave array

        for (int i = 0; i < importedWaves.waves.Length; i++)
        {
            // Splitting on '-' takes the first and last parts, so "3-7" gives 3 and 7 while a
            // single "4" gives 4 for both; negative numbers cannot be written this way.
            string[] range = importedWaves.waves[i].Split('-');

            wavesFrom[i] = int.Parse(range[0]);
            wavesTo[i] = int.Parse(range[range.Length - 1]);

            range = importedWaves.patternMF[i].Split('-');

            // One-based table values become zero-based indices with an exclusive upper bound. For
            // example, "2-4" gives Random.Range(1, 4), which picks rows 1 to 3, the table's 2 to
            // 4.
            fireflyPatternFrom[i] = int.Parse(range[0]) - 1;
            fireflyPatternTo[i] = int.Parse(range[range.Length - 1]);

            range = importedWaves.patternRF[i].Split('-');

            rFireflyPatternFrom[i] = int.Parse(range[0]) - 1;
            rFireflyPatternTo[i] = int.Parse(range[range.Length - 1]);

            range = importedWaves.totalAmount[i].Split('-');

            amountToSpawnFrom[i] = int.Parse(range[0]);
            // Adding one makes the inclusive table maximum reachable with the integer
            // Random.Range.
            amountToSpawnTo[i] = int.Parse(range[range.Length - 1]) + 1;

            range = importedWaves.MFireflyAmount[i].Split('-');

            // Percentages become fractions, so "20-40" gives 0.2 to 0.4.
            fireflyAmountFrom[i] = int.Parse(range[0]) / 100f;
            fireflyAmountTo[i] = int.Parse(range[range.Length - 1]) / 100f;

            range = importedWaves.LFireflyAmount[i].Split('-');

            lFireflyAmountFrom[i] = int.Parse(range[0]) / 100f;
            lFireflyAmountTo[i] = int.Parse(range[range.Length - 1]) / 100f;

            clockConsumeRate[i] = int.Parse(importedWaves.clockConsumeRate[i]);

            range = importedWaves.movement[i].Split('-');

            movementFrom[i] = int.Parse(range[0]) - 1;
            movementTo[i] = int.Parse(range[range.Length - 1]);

            dragonflySpawnChance[i] = int.Parse(importedWaves.dragonflyPercentage[i]);
        }
    }

    /// <summary>
    /// Prepares the next wave: it sets the flag and announces the wave outside the first tutorial
    /// waves. It then spawns the "fly" at the prefab's own position and picks its pattern for wave
    /// waveNumber + 1, the number StartWave will use.
    /// </summary>
    private void TheSixthFirefly()
    {
        fireflySpawned = true;
        
        // The wave text appears only from waveNumber 2 onward, or at any time while the tutorial
        // is off.
        if (waveNumber >= 2 || !Tutorial.IsEnabled)
        {
            waveCounter.AnnounceNewWave(waveNumber);
        }
    

        spawnedInsect = Instantiate(prefab);
        spawnedInsect.tag = "fly";

        // Assign a pattern for the tutorial firefly
        for (int i = 0; i < wavesFrom.Length; i++)
        {
            // If this wave range matches the current number of the wave...
            if (waveNumber + 1 >= wavesFrom[i] && waveNumber + 1 <= wavesTo[i])
            {
                int fireflyPattern = Random.Range(fireflyPatternFrom[i], fireflyPatternTo[i]);
                // Storing the row makes SpawnFirefly reuse it and SpawnEnemy avoid it.
                patterns.SetFireflyPattern(fireflyPattern);
                spawnedInsect.GetComponent<Lightning>().SetPattern(patterns.Get(fireflyPattern));
                break;
            }
        }

        spawnedInsect.GetComponent<Movement>().setManager(this);
        // The "fly" tag must already be set here, because the focus's OnEnable looks up that
        // object.
        focus.gameObject.SetActive(true);
    }
}
