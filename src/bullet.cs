using UnityEngine;

public class bullet : MonoBehaviour
{
    float deathTime;
    SpriteRenderer visualData;
    // Start is called before the first frame update
    void Start()
    {
        // Lifetime is measured on the fixed-step clock so it matches the FixedUpdate check below.
        deathTime = Time.fixedTime + 5;
        visualData = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        // Destroy takes effect at end of frame, so this step still moves the shot once.
        if(Time.fixedTime > deathTime)
        {
            Destroy(gameObject); // destroy if time's up
        }
        if(MainControl.waveMode)
        {
            visualData.color = new Color(1, 0, 1, 1);
        }
        // Wave mode uses Time.time, not fixedTime, so the weave phase follows render time.
        transform.Translate(new Vector3((MainControl.waveMode ? 0.12f : 0.3f), (MainControl.waveMode ? (Mathf.Sin(Time.time*30)/15) : 0), 0)); // move right and, if wave mode, up and down
    }
    private void OnTriggerEnter2D(Collider2D c) {
        if(!c.tag.Equals("Player")) // destroy on contact with anything that isn't the player.
        {
            Destroy(gameObject);
        }
        
    }
}
