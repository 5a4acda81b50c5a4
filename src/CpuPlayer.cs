/*
 * Spawns computer-controlled characters one at a time, two seconds apart, each at a different
 * spawn point. Start copies the shared point list into a working list, and each spawn removes the
 * point it used so no two players share a position. Each spawn picks a random prefab, flags its
 * CharacterCustomize as CPU, re-enables it, adds AiCharacterBehaviour and parents it under this
 * object. The loop ends at maxCpuPlayers or when no points remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CpuPlayer : MonoBehaviour
{
    public GameObject[] prefabs;
    public int maxCpuPlayers = 3;
    private List<GameObject> cpuplayers;
    public static List<Vector3> spawnPointsStatic =
        new List<Vector3> {
        new Vector3 (-26.65f, 0f, 0f),
        new Vector3 (-24.56f, 0f, -11.77f),
        new Vector3 (-14f, 0f, -25f),
        new Vector3 (13f, 0f, -23f),
        new Vector3 (20f, 0f, -20f),
        new Vector3 (20f, 0f, 14f),
        new Vector3 (14f, 0f, 21f),
        new Vector3 (-11f, 0f, 20f),
        new Vector3 (15f, 0f, 13f)
    };
  	static List<Vector3> spawnPoints;
    private RandomGenerator random;
    IEnumerator Start()
    {
        random = new RandomGenerator();
        cpuplayers = new List<GameObject> ();
        // The copy means removing used points leaves spawnPointsStatic unchanged.
        spawnPoints = new List<Vector3> (spawnPointsStatic);
        if (prefabs.Length == 0 || maxCpuPlayers == 0)
        {
            yield break;
        }
        // With nine listed points, no more than nine players spawn, even if maxCpuPlayers is
        // larger.
        for (int i = 0; i < maxCpuPlayers && spawnPoints.Count > 0; i++)
 		{
            SpawnRandomCpuPlayer ();
            yield return new WaitForSeconds (2);
        }
    }
    void SpawnRandomCpuPlayer() {
        int prefabIdx = random.GetInt (0, prefabs.Length - 1);
        // GetInt includes its upper bound, so Count - 1 is the last point.
        int pointIdx = random.GetInt (0, spawnPoints.Count - 1);
        GameObject cpuplayer = Instantiate (prefabs [prefabIdx], spawnPoints [pointIdx], Quaternion.identity) as GameObject;
        // The point is removed only after Instantiate has read it, so pointIdx is still valid for
        // the lookup. The next call draws from the shorter list.
        spawnPoints.RemoveAt (pointIdx);
        cpuplayer.GetComponent<CharacterCustomize> ().isCPU = true;
        // Its OnEnable ran inside Instantiate with the prefab's flag off: enabling it again gives
        // it the random colours of a computer player.
        cpuplayer.SetActive (false);
        cpuplayer.SetActive (true);
        cpuplayer.AddComponent<AiCharacterBehaviour> ();
        cpuplayer.transform.parent = this.transform;
        cpuplayers.Add (cpuplayer);
    }
}
