using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The garden patch: a click here plants the held spore.
/// </summary>
public class PatchScript : MonoBehaviour
{
	public GameObject world;
	MainControl controller;
	
    // Start is called before the first frame update
	public void Start()
    {
		controller = world.GetComponent<MainControl>();
    }

    public void OnMouseDown()
	{
		// Planting needs a held item and no plant already growing.
		if(controller.activePlant == null && controller.state.Equals("item"))
		{
			controller.plantSpore();
		}
	}
}
