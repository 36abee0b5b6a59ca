/*
 * Clicking a mushroom in the inventory menu uses one of it: it plays sounds from the World
 * object's audio sources, spawns its effect under the foreground stage and lowers its stack count.
 * When the count runs out, the mushroom is removed and destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActivateEffect : MonoBehaviour
{
	public GameObject effect;
	public GameObject stage;
	MainControl controller;
	public int audioID = -1;
	
    // Start is called before the first frame update
    public void Start()
    {
		controller = GameObject.Find("World").GetComponent<MainControl>();
    }

	public void OnMouseDown()
	{
		Debug.Log(this.gameObject.name);
		if (this.gameObject.name.StartsWith("WaveShroom"))
		{
			MainControl.waveMode = true;
			Debug.Log("WAVEY :D");
		}
		controller.gameObject.GetComponents<AudioSource>()[1].Play();
		Debug.Log("Activated effect, current state:" + controller.state);
		GameObject effect1 = GameObject.Instantiate(effect);
		effect1.transform.parent = GameObject.Find("Foreground Stage").transform;
		if (audioID != -1)
		{
			controller.gameObject.GetComponents<AudioSource>()[audioID].Play();
		}
		Debug.Log("End state:" + controller.state);
		this.gameObject.GetComponent<Shroom>().qty--;
		if (this.gameObject.GetComponent<Shroom>().qty <= 0)
		{
			// Inventory keys are prefab names, so the "(Clone)" suffix is stripped from the
			// instance name to find its entry.
			MainControl.inventory.Remove(this.gameObject.name.Replace("(Clone)", ""));
			Destroy(this.gameObject);
		}
	}
}
