using UnityEngine;

/// <summary>
/// Removes its object 12 seconds after it starts.
/// </summary>
public class DestroyAnimationEnd : MonoBehaviour
{
	float delay=12f;
	// Start is called before the first frame update
	void Start()
    {
		Destroy (gameObject, delay);
    }
}
