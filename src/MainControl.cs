/*
 * Holds the game's shared state: the string state that menus, spores and the patch check before
 * acting, and static inventories that outlive scene loads. Start rebuilds the spore objects from
 * the saved counts, granting one each of three spores on the first load only. While a spore is
 * held as the active item, each physics step drags it to the cursor until it is planted through
 * plantSpore or dropped with the right mouse button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainControl : MonoBehaviour
{
	/// <summary>
	/// The shown scripts set it to normal, item, shroomMenu or sporeMenu.
	/// </summary>
	public string state;
	public static Dictionary<string, GameObject> inventory = new Dictionary<string, GameObject>();
	public static bool hasGiven = false;
	public static bool waveMode = false;
	public static Dictionary<string, GameObject> sporeInv = new Dictionary<string, GameObject>();
	public static Dictionary<string, int> sporeCounts = new Dictionary<string, int>();
	public static Dictionary<string, int> shroomCounts = new Dictionary<string, int>();

	public GameObject whiteSpore;
	public GameObject nightSpore;
	public GameObject waveSpore;
	public GameObject sixteenSpore;

	public GameObject activePlant;
	public GameObject activeItem;

	// Start is called before the first frame update
	public void Start()
	{
		state = "normal";
		// The object dictionaries are recreated on each load because objects from the previous
		// scene are gone; only the counts carry over.
		sporeInv = new Dictionary<string, GameObject>();
		inventory = new Dictionary<string, GameObject>();
		if (!hasGiven)
		{
			if (sporeCounts.ContainsKey("WhiteSpore"))
			{
				sporeCounts["WhiteSpore"]+=1;
			}
			else
			{
				sporeCounts["WhiteSpore"]=1;
			}
			if (sporeCounts.ContainsKey("NightSpore"))
			{
				sporeCounts["NightSpore"]+=1;
			}
			else
			{
				sporeCounts["NightSpore"]=1;
			}
			if (sporeCounts.ContainsKey("SixteenSpore"))
			{
				sporeCounts["SixteenSpore"]+=1;
			}
			else
			{
				sporeCounts["SixteenSpore"]=1;
			}
			hasGiven = true;
		}

		// Each saved count becomes one spore object with that quantity; names outside the four
		// known spores get no object.
		foreach(string item in sporeCounts.Keys)
		{
			if (item.Equals("WhiteSpore")) {
				GameObject whiteSporeItem = GameObject.Instantiate (whiteSpore);
				whiteSporeItem.GetComponent<Spore> ().qty = sporeCounts [ item];
				sporeInv.Add ("WhiteSpore", whiteSporeItem);
			} else if (item.Equals("NightSpore")) {
				GameObject nightSporeItem = GameObject.Instantiate (nightSpore);
				nightSporeItem.GetComponent<Spore> ().qty = sporeCounts [item ];
				sporeInv.Add ("NightSpore", nightSporeItem);
			} else if (item.Equals("WaveSpore")) {
				GameObject waveSporeItem = GameObject.Instantiate (waveSpore);
				waveSporeItem.GetComponent<Spore> ().qty = sporeCounts [ item];
				sporeInv.Add ("WaveSpore", waveSporeItem);
			} else if (item.Equals("SixteenSpore")) {
				GameObject sixteenSporeItem = GameObject.Instantiate (sixteenSpore);
				sixteenSporeItem.GetComponent<Spore> ().qty = sporeCounts [ item];
				sporeInv.Add ("SixteenSpore", sixteenSporeItem);
			}
        }
	}

    public void plantSpore() {
		GetComponents<AudioSource>()[0].Play();
		// activePlant holds the prefab, not the spawned plant; while it is set the patch refuses
		// another planting, until harvesting the plant clears it.
		activePlant = activeItem.GetComponent<Spore>().assPlant;

		Instantiate(activePlant);

		activeItem.GetComponent<Spore>().qty--;

		if(activeItem.GetComponent<Spore>().qty <= 0){
			// A spent stack is destroyed and its count dropped, so the next load does not bring it
			// back; its sporeInv entry stays and turns null, which the menus skip.
			sporeCounts.Remove(activeItem.name.Replace("(Clone)", ""));
			Destroy(activeItem);
		}else{
			Debug.Log("Spore not depleted click");
			activeItem.GetComponent<Renderer>().enabled = false;
			activeItem.GetComponent<BoxCollider2D>().enabled = false;
		}
		state = "normal";
		activeItem = null;
	}

	private void FixedUpdate() {
		// Cancelling runs first, so a dropped spore is not dragged below in the same step.
		if(state.Equals("item") && Input.GetMouseButton(1)){
			activeItem.GetComponent<Renderer>().enabled = false;
			GetComponents<AudioSource>()[3].Play();
			state = "normal";
			activeItem.GetComponent<BoxCollider2D>().enabled = false;
			activeItem = null;
		}
		if(activeItem != null){
			state = "item";
			Vector3 tempVec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// z is zeroed so the held spore stays on the 2D plane instead of at the camera's
			// depth.
			tempVec.z = 0;
			activeItem.transform.position = tempVec;
		}
	}
}
