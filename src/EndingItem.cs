using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reaching this item ends the level: it rewards a WaveSpore and goes back to the plant scene.
/// </summary>
public class EndingItem : MonoBehaviour
{
	public GameObject player;
	public Image victory;

	void FixedUpdate()
	{
		// Checked on every physics step. The scene loads only at the end of the frame, so the item
		// turns itself off to give the reward once.
		if (Vector3.Distance(player.transform.position, this.transform.position) < 0.5f)
		{
			if (MainControl.sporeCounts.ContainsKey("WaveSpore"))
				{
					MainControl.sporeCounts["WaveSpore"]+=1;
				}
				else
				{
					MainControl.sporeCounts["WaveSpore"]=1;
				}
			victory.enabled = true;
			victory.GetComponent<BoxCollider2D>().enabled = true;
			SceneManager.LoadScene("plant");
			enabled = false;
		}
	}
}
