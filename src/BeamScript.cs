using UnityEngine;

/// <summary>
/// Makes the beam fade in and out.
/// </summary>
public class BeamScript : MonoBehaviour
{
	SpriteRenderer visual;
    // Start is called before the first frame update
    void Start()
    {
		visual = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
		// The alpha swings between 0.5 and 1.0, since (sin + 1) / 4 lies in 0 to 0.5.
		visual.color = new Color(visual.color.r, visual.color.g, visual.color.b, ((Mathf.Sin(Time.fixedTime*2f)+1f)/4f)+0.5f);
    }
}
