using UnityEngine;

public class SavePos : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // This becomes the position BackForFall sends the player to.
        if(collision.tag == "Player")
        {
            MonoSingleton<GameManager>.GetInstance().ChangeSavePos(this.transform.position);
        }
    }
}
