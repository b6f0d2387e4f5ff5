/*
 * Keeps one bat alive at this spot and takes a replacement from the "bat" pool spawnTime seconds
 * after the current bat becomes inactive.
 */
using UnityEngine;

public class RepeatSpawnBat : MonoBehaviour
{
    public float spawnTime;
    private float spawnTimer;
    private bool isDie;
    private GameObject obj;
    private void OnEnable()
    {
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    public void Init()
    {
        Spawn();
    }
    // Update is called once per frame
    void Update()
    {
        // obj is null until Init runs, so this depends on GameManager.Start calling Init; the
        // timer counts only while the bat is inactive.
        if (!obj.activeInHierarchy)
        {
            spawnTimer += Time.deltaTime;
            if (spawnTimer >= spawnTime)
            {
                Spawn();
                spawnTimer = 0;
            }
        }
    }

    public void Spawn()
    {
        obj = MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("bat", transform.position);
    }
}
