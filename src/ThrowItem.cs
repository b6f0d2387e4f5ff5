/*
 * Base for pooled thrown objects that spin and fly from one impulse. They hand themselves back
 * through the subclass's ReturnSelf after destroyTime seconds or on hitting another thrown item.
 */
using UnityEngine;

public abstract class ThrowItem : MonoBehaviour, IReusable
{
    private Collider2D coll;
    private Rigidbody2D rb;
    public float destroyTime;
    private float destroyTimer;

    public float rotateSpeed;

    public abstract void ReturnSelf();
    private void Awake()
    {
        coll = GetComponent<Collider2D>();
        rb = GetComponent<Rigidbody2D>();
    }
    /// <summary>
    /// Pooled objects keep their old state, so rotation, velocity and lifetime are reset on every reuse.
    /// </summary>
    public void OnSpawn()
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);
        rb.velocity = Vector2.zero;
        destroyTimer = 0;
    }

    public void OnUnSpawn()
    {
        MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("explosion", transform.position);
    }

    public void Init(Vector3 dir,float force)
    {
        // The flight comes from this single force, and OnSpawn has already cleared the old
        // velocity, so reuse starts from rest.
        rb.AddForce(dir * force);
    }

    private void Update()
    {
        destroyTimer += Time.deltaTime;
        // Negative rotation about z spins the object clockwise at rotateSpeed degrees per second.
        transform.Rotate(-rotateSpeed * Vector3.forward * Time.deltaTime);
        if (destroyTimer >= destroyTime)
        {
            ReturnSelf();
        }
    }
   
    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // When two thrown items meet, each one's handler returns the other to its pool.
        if (collision.tag == "ThrowItem")
        {
            collision.GetComponent<ThrowItem>().ReturnSelf();
        }
    }

}
