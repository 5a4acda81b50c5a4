using System.Collections.Generic;
using UnityEngine;

public class AiSpawnCharacter : MonoBehaviour
{
    public int maxAiChars = 5;
    public GameObject[] AiPrefab;
    private List<GameObject> aiList;

    public Vector3[] spawnPoints;
    private RandomGenerator rand;
    List<int> occupied;

    void Start()
    {
        aiList = new List<GameObject>();
        rand = new RandomGenerator();
        occupied = new List<int>();
        StartCoroutine("startSpawning");
    }

    /// <summary>
    /// Spawns one character every 0.2 seconds, each at a different spawn point, so at most one per
    /// spawn point.
    /// </summary>
    System.Collections.IEnumerator startSpawning()
    {
        for (int i = 0; i < maxAiChars && i < spawnPoints.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);
            int sp = rand.GetInt(0, spawnPoints.Length - 1);
            while (isOccupied(sp))
            {
                sp = rand.GetInt(0, spawnPoints.Length - 1);
            }

            Instantiate(AiPrefab[rand.GetInt(0,AiPrefab.Length-1)], spawnPoints[sp], Quaternion.identity);
        }
    }

    /// <summary>
    /// Claims sp when it is free. The spawn loop only exits on an unclaimed point, so it stops at
    /// the spawn point count.
    /// </summary>
    bool isOccupied(int sp)
    {
        foreach (int i in occupied)
        {
            if (i == sp)
                return true;
        }
        occupied.Add(sp);
        return false;
    }
}
