/*
 * Saves each live spore and mushroom quantity into the static counts, which survive scene loads,
 * then loads the next level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToLevel : MonoBehaviour
{
	static int level = 0;
    void OnMouseDown()
    {
		foreach(string item in MainControl.sporeInv.Keys){
			if(MainControl.sporeInv[item]!=null){
				MainControl.sporeCounts[item] = MainControl.sporeInv[item].GetComponent<Spore>().qty;
			}
		}
		foreach(string item in MainControl.inventory.Keys){
			if(MainControl.inventory[item]!=null){
				MainControl.shroomCounts[item] = MainControl.inventory[item].GetComponent<Shroom>().qty;
			}
		}
        level++;
        // Clicks load Level-1 first, then Level-2 on every later click.
        if (level == 3)
        {
            level = 2;
        }
		SceneManager.LoadScene("Level-"+level);
    }
}
