using UnityEngine;

/// <summary>
/// The spore a killed enemy leaves: the player collects it by walking up to it.
/// </summary>
public class SporeDrop : MonoBehaviour
{
	public GameObject player;
	public string label = string.Empty;

	void FixedUpdate()
	{
		// Checked on every physics step, like the ending item, and turned off like it until the
		// drop goes at the end of the frame.
		if (Vector3.Distance(player.transform.position, this.transform.position) < 0.5f)
		{
			if (MainControl.sporeCounts.ContainsKey(label))
				{
					MainControl.sporeCounts[label]+=1;
				}
				else
				{
					MainControl.sporeCounts[label]=1;
				}
			Destroy(gameObject);
			enabled = false;
		}
	}
}
