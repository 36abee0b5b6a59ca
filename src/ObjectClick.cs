using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Logs clicks and does nothing else.
/// </summary>
public class ObjectClick : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    void OnMouseDown()
	{
		Debug.Log(":D");
	}
}
