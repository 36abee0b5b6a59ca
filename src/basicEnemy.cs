/*
 * Paces an enemy back and forth along a platform and lets bullets wear down its hit points,
 * leaving a spore drop where it dies.
 */
using UnityEngine;

public class basicEnemy : MonoBehaviour
{
	SpriteRenderer visual;
	public GameObject visualHolder;
	bool flipped;
	public int HP;
	public GameObject sporeDrop;
	public GameObject player;
	AudioSource yelp;

    // Start is called before the first frame update
    void Start()
    {
		visual = visualHolder.GetComponent<SpriteRenderer>();
		flipped = false;
		yelp = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
		transform.Translate(new Vector3(!flipped ? .01f : -0.01f, 0f, 0f));

		// Turns around when no Ground-layer collider lies within 0.5 units below it, as at a
		// platform edge.
		if(Physics2D.Raycast(transform.position, Vector2.down, 0.5f, LayerMask.GetMask("Ground")).collider == null)
		{
			flipped = !flipped;
			visual.flipX = flipped;
		}
    }

	void OnTriggerEnter2D(Collider2D c)
	{
		Debug.Log(":DCOLL"+c.gameObject+" "+c.tag);
		if (c.tag=="bullet")
		{
			yelp.Play();
			Destroy(c.gameObject);
			HP--;
			if(HP <= 0)
			{
				GameObject drop = GameObject.Instantiate(sporeDrop);
				// The drop gets the player reference passed on from this enemy.
				drop.GetComponent<SporeDrop>().player = player;
				drop.transform.position = this.transform.position;
				Destroy(gameObject);
			}
		}
	}
	
}
