/*
 * Tallies spins and money for debugging. Each assignment to Spent counts a played spin, each
 * assignment to Winned counts a won spin, and addWhenFreeSpin counts a spin without any spending.
 */
using UnityEngine;

public class GameDebug : MonoBehaviour {

    public static GameDebug Instance;
    GUIStyle styl;

    int spinsPlayed = 0,
        spinsWinned = 0;

    float winned = 0f,
        spent = 0f;

    public float Winned {
        get {
            return winned;
        }
        set {
            winned = value;
            spinsWinned++;
        }
    }
    public float Spent {
        get {
            return spent;
        }
        set {
            spent = value;
            spinsPlayed++;
        }
    }

    public void addWhenFreeSpin() {
        spinsPlayed++;
    }
}
