using UnityEngine;

public class movingPlatform : MonoBehaviour
{
    public float dispX;
    public float dispY;
    Vector3 start;
    Vector3 end;
    // Start is called before the first frame update
    void Start()
    {
        start = transform.position;
        end = transform.position + new Vector3(dispX, dispY,0);
    }

    void FixedUpdate()
    {
        // move between start and end with sin wave function of game time
        float val = (Mathf.Sin(Time.fixedTime)/2) + 0.5f;
        // At val 1 it sits at start, at val 0 at end.
        transform.position = start*val + end*(1-val);
    }
}
