/*
 * Makes a spore in the spore menu selectable: clicking it in the plant scene picks it up as the
 * World controller's active item, closes the menu scroll and hides every other spore.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Spore : MonoBehaviour
{
	public Texture2D image;
	public GameObject assPlant;
	public string label = string.Empty;
	public int qty = 1;
	GameObject itemObject;
	MainControl controller;

    // Start is called before the first frame update
    public void Start()
    {
		// Outside the plant scene no controller is looked up, and clicks do nothing.
		if (SceneManager.GetActiveScene().name.Equals ("plant")) {
			controller = GameObject.Find ("World").GetComponent<MainControl> ();
		}
    }

	public void OnMouseDown()
	{
		if (SceneManager.GetActiveScene().name.Equals ("plant")) {

			Debug.Log ("Clicked spore, state is " + controller.state);
			if (controller.state.Equals ("sporeMenu")) {
				controller.gameObject.GetComponents<AudioSource> ()[2].Play ();
				controller.activeItem = gameObject;
				controller.state = "item";
				Destroy (GameObject.FindGameObjectsWithTag ("Menu") [0]);
				foreach (GameObject item in MainControl.sporeInv.Values) {
					if (item == null) {
						continue;
					}
					if (!item.name.Equals (name)) {
						deactivateSpore (item);
					}
				}
				// Its own collider is turned off while it stays visible, so later clicks reach the
				// patch beneath the held spore.
				gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}

	public void deactivateSpore(GameObject spore)
	{
		if (SceneManager.GetActiveScene().name.Equals ("plant")) {
			spore.GetComponent<Renderer> ().enabled = false;
			spore.GetComponent<BoxCollider2D> ().enabled = false;
		}
	}
}
