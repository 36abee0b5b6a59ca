using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pressing X creates a bare sprite object, moved 0.1 down from the origin.
/// </summary>
public class Mushroom : MonoBehaviour
{
	public Vector3 ObjectSpawnPosition;
	public GameObject obj;
	public Sprite sprite;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.X)){
			obj = new GameObject("Shroom");
			
			SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
			// Set the sprite of SpriteRenderer to the sprite added in inspector
			renderer.sprite = sprite;
			// Provide position offset
			Vector3 objectPos = new  Vector3(0.0f, -0.1f, 0.0f);
			// Assign new position to object
			obj.transform.position += objectPos;

		}
    }
}
