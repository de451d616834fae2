/*
 * Keeps the boss spawn points for the scene; Instance finds and caches the first
 * GamePointsManager, and Mission spawns bosses there.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GamePointsManager : MonoBehaviour {

    static GamePointsManager instance;
    public static GamePointsManager Instance {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<GamePointsManager>();
            }
            return instance;
        }
    }

    public Transform[] bossSpawns;

}
