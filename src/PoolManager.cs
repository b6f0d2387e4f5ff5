/*
 * Loads each pooled prefab from Resources and creates its pool in the shared ObjectPool when a
 * game session starts.
 */
using UnityEngine;

public class PoolManager : MonoSingleton<PoolManager>
{
    public GameObject bottle;
    public GameObject explosion;
    public GameObject batManDash;
    public GameObject bat;

    public GameObject dart;

    //进入游戏初始化对象池
    public void Init()
    {
        bottle = Resources.Load<GameObject>("Prefabs/Bottle");
        // The first argument is the key that other code passes to GetObjectFromPool and
        // ReturnObjectToPool, such as "bat" and "explosion", so renaming a key here means changing
        // every matching call.
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("bottle", bottle, 10, "bottle", false);

        explosion = Resources.Load<GameObject>("Prefabs/Explosion");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("explosion", explosion, 10, "explosion", false);

        batManDash = Resources.Load<GameObject>("Prefabs/BatManDash");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("batManDash", batManDash, 10, "batManDash", false);

        bat = Resources.Load<GameObject>("Prefabs/Bat");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("bat", bat, 30, "bat", false);

        dart = Resources.Load<GameObject>("Prefabs/Dart");
        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("dart", dart, 5, "dart", false);

    }
    private void Start()
    {

    }
    private void Update()
    {
        
    }
}
