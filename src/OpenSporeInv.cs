using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the spore menu and uses the same grid layout as OpenMenu.
/// </summary>
public class OpenSporeInv : MonoBehaviour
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
		// Opens only from the normal state, so it is not stacked over a held spore or another menu.
		if (controller.state.Equals("normal")) {
			controller.gameObject.GetComponents<AudioSource> () [2].Play ();
			GameObject.Instantiate (scroll);
			controller.state = "sporeMenu";
			int pos = 0;
			Vector2 position = new Vector2 (-0.264f, 0.203f);
			float buffer = 0.15f;
			foreach (GameObject item in MainControl.sporeInv.Values) {
				if (item == null) {
					continue;
				}

				// Every fifth item moves x back to the row start and y up by one buffer, for
				// example from x = 0.336 to -0.264.
				if (pos % 5 == 4) {
					item.transform.position = position;
					position.x -= buffer * 4;
					position.y += buffer;
				} else {
					item.transform.position = position;
					position.x += buffer;
				}
				activateSpores (item);
				pos++;
			}
		}
	}

	public void activateSpores(GameObject spore)
	{
		spore.GetComponent<Renderer>().enabled = true;
		spore.GetComponent<BoxCollider2D>().enabled = true;
	}
}
