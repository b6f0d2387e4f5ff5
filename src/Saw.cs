/*
 * Draws the chain line from its anchor to the saw each frame and lets the saw move under physics
 * once the player comes within startDis.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    private Rigidbody2D rb;
    private Transform parent;//有蓝色链接的物体
    private Transform chainPos;
    private LineRenderer line;
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        parent = transform.parent;
        chainPos = parent.Find("Chain");
        line = parent.GetComponentInChildren<LineRenderer>();
    }
    private void Update()
    {
        line.SetPosition(0, chainPos.localPosition);
        line.SetPosition(1, transform.localPosition);
        if (rb.bodyType != RigidbodyType2D.Dynamic && Vector3.Distance(MonoSingleton<GameManager>.GetInstance().player.transform.position,transform.position) <= startDis)
        {
            // After the switch the saw stays Dynamic, because the check only acts when the body is
            // not yet Dynamic.
            rb.bodyType = RigidbodyType2D.Dynamic;
        }

    }
    public float startDis;
}
