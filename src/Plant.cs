/*
 * Grows a planted crop through sprite stages and turns it into a mushroom when clicked after it
 * matures. Each stage shows its sprite at its own height, and from stage 3 the collider is on so
 * the crop can be clicked. Harvesting adds one mushroom to the static inventory and frees the
 * patch for a new planting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Plant : MonoBehaviour
{
	public float growthSeconds = 0.5f;
	public float deathTime = 500f;
	public int stage;
    public Sprite[] images = new Sprite[4];
	public float[] yPos = new float[4];
	public string label = string.Empty;
	public GameObject assShroom;
	public bool mature = false;
	MainControl controller;
	float stageStart = 0f;

	// Start is called before the first frame update
	public void Start()
    {
		gameObject.GetComponent<SpriteRenderer>().sprite = images[stage];
		stageStart = Time.fixedTime;
		controller = GameObject.Find("World").GetComponent<MainControl>();
    }

    // Update is called once per frame
    public void Update()
    {
		// Stage stops at 4, one past the last image, so only stages 0 to 3 index the arrays; stage
		// 4 keeps the last sprite.
		if(stage <= 3){
			gameObject.transform.position = new Vector3(transform.position.x, yPos[stage], transform.position.z);
			gameObject.GetComponent<SpriteRenderer>().sprite = images[stage];
			if(stage == 3){
				mature = true;
				gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
		}else{
			mature = true;
			gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}

		if(stage < 4)
		{
			// With growthSeconds 0.5, stage 3 is reached about 1.5 seconds after Start.
			if (Time.fixedTime >= stageStart + growthSeconds)
			{
				stage++;
				stageStart = Time.fixedTime;
			}
		}
    }

	public void OnMouseDown(){
		Debug.Log("Clicked plant, current state:" + controller.state);
		if(mature){
			controller.GetComponents<AudioSource>()[0].Play();
			if(MainControl.inventory.ContainsKey(assShroom.name))
				{
					Debug.Log("Plus one");
					// A key whose object was destroyed gets a fresh instance with quantity 1.
					if(MainControl.inventory[assShroom.name]!=null){
						MainControl.inventory[assShroom.name].GetComponent<Shroom>().qty++;
					}else{
						MainControl.inventory[assShroom.name]=GameObject.Instantiate(assShroom);
						MainControl.inventory[assShroom.name].GetComponent<Shroom>().qty = 1;
					}
				}
				else
				{
					Debug.Log("Initial");
					MainControl.inventory.Add(assShroom.name, GameObject.Instantiate(assShroom));
					MainControl.inventory[assShroom.name].GetComponent<Shroom>().qty = 1;
				}
			
			Destroy(gameObject);
			controller.activePlant = null;
		}
		Debug.Log("End state:" + controller.state);
	}
}
