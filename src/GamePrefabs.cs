/*
 * Holds the scene's prefab references and, in Awake, spawns every configured GameItem; Instance
 * finds and caches the first GamePrefabs in the scene. Each GameItem places one randomly chosen
 * prefab at each child point of its points container and parents the copies under a container
 * object.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour {

    static GamePrefabs instance;
    public static GamePrefabs Instance {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<GamePrefabs>();
            }
            return instance;
        }
    }

    public GameItem[] items;
        
    public GameObject[] bots;
    public GameObject[] flyingBots;
    public GameObject[] allys;

    public GameObject[] bosses;

    public GameObject poisonParticle;
    public GameObject makeChildParticles;

    public GameObject egg;
    public GameObject childBot;
    public GameObject childGrowUpParticles;

    public GameObject mapMark;

    #region General
    void Awake()
    {
        foreach(GameItem gi in items)
        {
            gi.Spawn();
        }
    }
    #endregion

    [System.Serializable]
    public class GameItem
    {
        public string name;
        public string tag;
        public GameObject[] items;
        public Transform pointsContainer;
        public Transform container;
        public Transform[] points;
        public bool randomSpawn;
        public int spawnCount;
        public bool spawnAll = true;
        public bool randomYRotation = true;

        public void Spawn()
        {
            if (container == null)
            {
                // Without an assigned container, one named after the item is created under the
                // GamePrefabs object.
                container = new GameObject(name).transform;
                container.parent = GamePrefabs.Instance.transform;
            }

            if (pointsContainer != null)
            {
                points = pointsContainer.GetComponentsInChildren<Transform>();

                if (spawnAll)
                {
                    // Starts at 1 because GetComponentsInChildren includes pointsContainer's own
                    // Transform first; three child points give four entries and three spawns.
                    for (int i = 1; i < points.Length; i++)
                    {
                        SpawnItem(points[i]);
                    }
                }
            }
        }

        void SpawnItem(Transform point)
        {
            // With randomYRotation the point's rotation is ignored in favour of
            // QuaternionExtensions.RandomYRotation.
            Quaternion q = (!randomYRotation) ? (point.rotation) : QuaternionExtensions.RandomYRotation();
            GameObject obj = GameObject.Instantiate(items.RandomItem(), point.position, q);
            obj.transform.parent = container;
            // An empty tag leaves each copy with its prefab's own tag.
            if (!string.Equals(tag, string.Empty))
            {
                obj.tag = tag;
            }
        }
    }
}
