using UnityEngine;

public class mushroomBallRotate : MonoBehaviour
{
    SpriteRenderer data;
    // Start is called before the first frame update
    void Start()
    {
        data = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        // Spin direction follows flipX, which is read every step, so flipping the sprite reverses
        // rotation at once.
        if(data.flipX)
        {
            transform.Rotate(new Vector3(0,0,2.2f)); // rotate counterclockwise
        }
        else
        {
            transform.Rotate(new Vector3(0,0,-2.2f));
        }
    }
}
