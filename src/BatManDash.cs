/*
 * Fading afterimage for the boss dash. Each frame it lowers its alpha by hidingSpeed per second
 * and returns itself to the "batManDash" pool once transparent. Leaving the pool restores the
 * original colour.
 */
using UnityEngine;

public class BatManDash : MonoBehaviour,IReusable
{
    public float hidingSpeed;
    private SpriteRenderer sr;
    private Color color;
    private Color originColor;
    private float colorAlpha;
    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        originColor = sr.color;
        color = originColor;
    }

    public void Init(bool isFlipX)
    {
        sr.flipX = isFlipX;
    }

    private void Update()
    {
        // color is a cached copy, so it must be written back to the renderer. For example, a
        // hidingSpeed of 2 fades full alpha out in 0.5 s.
        color.a -= Time.deltaTime * hidingSpeed;
        sr.color = color;

        if(sr.color.a <= 0)
        {
            MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("batManDash", gameObject);
        }
    }

    public void OnSpawn()
    {
    }

    public void OnUnSpawn()
    {
        color = originColor;
    }
}
