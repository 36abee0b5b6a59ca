using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the mushroom menu and lays the inventory out in a grid.
/// </summary>
public class OpenMenu : MonoBehaviour
{
	public GameObject world;
	MainControl controller;
	public GameObject scroll;

    // Start is called before the first frame update
    public void Start()
    {
		controller = world.GetComponent<MainControl>();
    }

    public void OnMouseDown()
	{
		Debug.Log("Open menu");
		// Opens only from the normal state, so two menus are never stacked.
		if(controller.state.Equals("normal"))
		{
			controller.gameObject.GetComponents<AudioSource>()[2].Play();
			GameObject.Instantiate(scroll);
			controller.state = "shroomMenu";
			int pos = 0;
			Vector2 position = new Vector2 (-0.264f, 0.203f);
			float buffer = 0.15f;
			foreach (GameObject item in MainControl.inventory.Values)
			{
				if (item == null)
				{
					continue;
				}
				
				// The position moves right by the buffer after each item, and a row is meant to
				// wrap every fifth item. From x = -0.264, the fifth item is at x = 0.336, then x
				// goes back to -0.264 and y rises by 0.15.
				if (pos % 5 == 4)
                {
                    item.transform.position = position;
                    position.x -= buffer*4;
                    position.y += buffer;
                }else{
                    item.transform.position = position;
                    position.x += buffer;
                }
				activateShroom(item);
				pos++;
			}
		}
	}

	public void activateShroom(GameObject shroom)
	{
		shroom.GetComponent<Renderer>().enabled = true;
		shroom.GetComponent<BoxCollider2D>().enabled = true;
	}
}
