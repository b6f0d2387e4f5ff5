/// <summary>
/// Pooled objects: ObjectPool calls OnSpawn after taking one out and OnUnSpawn before putting it back.
/// </summary>
public interface IReusable
{
    void OnSpawn();
    void OnUnSpawn();
}
