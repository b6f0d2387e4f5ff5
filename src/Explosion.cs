/*
 * Returns a pooled explosion effect to the "explosion" pool once its animation has finished.
 */
using UnityEngine;

public class Explosion : MonoBehaviour,IReusable
{
    private Animator anim;
    private AnimatorStateInfo stateinfo;
    public void OnSpawn()
    {
        
    }

    public void OnUnSpawn()
    {
    }
    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void Update()
    {
        stateinfo = anim.GetCurrentAnimatorStateInfo(0);
        // A normalizedTime above 1 means the "Explosion" state on layer 0 has played past one full
        // length of its clip.
        if (stateinfo.IsName("Explosion") && stateinfo.normalizedTime > 1.0f)
        {
            MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("explosion", this.gameObject);
        }
    }


}
