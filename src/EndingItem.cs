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
		// Checked on every physics step, and the scene load ends the level right away.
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
		}
	}
}
