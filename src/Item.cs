/*
 * Pairs a label with a texture; Unity never calls its Start or Update.
 */
using UnityEngine;

public class Item {
	string label;
	public Texture2D picture;

	public Item (string _name, Texture2D _tex)
    {
		label = _name;
		picture = _tex;
	}
	
	void Start()
    {
    }
	void Update () {
		
	}
}
