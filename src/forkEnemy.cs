using UnityEngine;

public class forkEnemy : MonoBehaviour
{
    SpriteRenderer visual;
    public GameObject visualHolder;
    bool flipped;
    // Start is called before the first frame update
    void Start()
    {
        visual = visualHolder.GetComponent<SpriteRenderer>();
        flipped = false;
    }

    void FixedUpdate()
    {
        // Moves in local space, so a rotated enemy walks along its own x axis.
        transform.Translate(new Vector3(!flipped ? 0.015f : -0.015f, 0,0));
        // The ray is only half a unit long from the pivot, so the pivot must sit near the enemy's
        // feet.
        if(Physics2D.Raycast(transform.position, Vector2.down, 0.5f, LayerMask.GetMask("Ground")).collider == null) // if ground ends
        {
            flipped = !flipped;
            visual.flipX = flipped; // reverse direction and visual
        }
    }
}
