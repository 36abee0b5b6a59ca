/*
 * Unity component that only stores one integer, qty, on a GameObject.
 */
using UnityEngine;

public class Shroom : MonoBehaviour {

	/// <summary>
	/// Being public, Unity serializes it and shows it in the Inspector.
	/// </summary>
	public int qty;
}
