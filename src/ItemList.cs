using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a lookup of item data by name when the scene starts.
/// </summary>
public class ItemList : MonoBehaviour {
	Dictionary<string, Item> itemData;

	//Spores
	public Texture2D whiteSpore;
	
	// Start is called before the first frame update
	void Start() {
		itemData = new Dictionary<string, Item>();
		// Add throws on a duplicate key, so each name can be added only once.
		itemData.Add("whiteSpore", new Item("whiteSpore", whiteSpore));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
