using System;
using UnityEngine;

public class AiPointsOfInterest : MonoBehaviour
{
    public static AiPointsOfInterest Instance;

    private RandomGenerator rand;
    public GameObject[] poi;
    public bool[] isOccupied;

    void Start()
    {
        // Instance stays null until this Start has run.
        Instance = this;
        rand = new RandomGenerator();
        // Tagged points are gathered once; points created later are not included.
        poi = GameObject.FindGameObjectsWithTag("AiPOI");
        isOccupied = new bool[poi.Length];

        for (int i = 0; i < isOccupied.Length; i++)
        {
            isOccupied[i] = false;
        }
    }

    public GameObject getPOI()
    {
        // With every point claimed there is none to give.
        if (Array.IndexOf(isOccupied, false) < 0)
        {
            return null;
        }
        int poiKey = rand.GetInt(0, poi.Length - 1);
        // Only returns once a free point is found; the check above makes sure one is unclaimed.
        while (isOccupied[poiKey])
        {
            poiKey = rand.GetInt(0, poi.Length - 1);
        }
        isOccupied[poiKey] = true;
        return poi[poiKey];
    }

    public void returnPOI(GameObject target)
    {
        for (int i = 0; i < poi.Length; i++)
        {
            // Matches by name, so every point with that name is freed.
            if (poi[i].name.Equals(target.name))
            {
                isOccupied[i] = false;
            }
        }
    }
}
