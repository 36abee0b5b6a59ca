/*
 * Closing a menu destroys the first object tagged Menu and hides every remaining mushroom and
 * spore in both inventories by turning off their renderers and colliders. It then puts the World
 * controller back to the normal state so that menus and clicks can open again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CloseMenu : MonoBehaviour
{
	MainControl controller;
	
    // Start is called before the first frame update
    public void Start()
    {
		controller = GameObject.Find("World").GetComponent<MainControl>();
    }

	public void OnMouseDown()
	{
		controller.GetComponents<AudioSource>()[3].Play();
		Debug.Log("Close menu");
		Destroy(GameObject.FindGameObjectsWithTag("Menu")[0]);
		controller.state = "normal";
		
		foreach (GameObject item in MainControl.inventory.Values)
			{
				// Destroyed items leave null entries, which are skipped.
				if (item == null)
				{
					continue;
				}
				deactivateShroom (item);
			}
		foreach (GameObject item in MainControl.sporeInv.Values)
			{
				if (item == null)
				{
					continue;
				}
				deactivateShroom (item);
			}
		controller.state = "normal";

	}

	public void deactivateShroom(GameObject shroom)
	{
		shroom.GetComponent<Renderer>().enabled = false;
		shroom.GetComponent<BoxCollider2D>().enabled = false;
	}
}
