/*
 * Runs the platformer hero: keyboard walking and jumping, mouse-aimed shooting, cycling colour
 * tints and a six-point health bar drawn as three heart images. Update only records clicks and
 * flickers the sprite, while FixedUpdate acts on those clicks along with movement, shooting and
 * riding moving platforms. Touching an enemy knocks the hero away, costs one point and starts a
 * short period without further damage. Losing every point, or falling below y = -10, reloads the
 * current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	public float jumpSpeed = 4;
	public bool isGrounded;
	Rigidbody2D rb;
	public GameObject bullet;
	public GameObject myCamera;
	public GameObject visual;
	float nextShot;
	Camera cameraData;
	bool hasShot = false;
	bool shotClicked = false;
	bool skinClicked = false;
	Animator animator;
	SpriteRenderer visualData;
	public int hearts;
	public Image heart1;
	public Image heart2;
	public Image heart3;
	public Sprite fullHeart;
	public Sprite halfHeart;
	public Sprite emptyHeart;
	float nextPain;
	bool visFlipper = false;
	/// <summary>
	/// Each row is an RGB tint: row 0 leaves the sprite unchanged, and rows 1 to 3 zero the red,
	/// green or blue channel.
	/// </summary>
	float[][] skins;
	int skin;
	AudioSource jumpSound;
	AudioSource hurtSound;

	void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		cameraData = myCamera.GetComponent<Camera>();
		animator = visual.GetComponent<Animator>();
		visualData = visual.GetComponent<SpriteRenderer>();
		hearts = 6;
		nextPain = Time.fixedTime;

		skins = new float[4][];
		for (int i = 0; i < skins.Length; i++)
		{
			skins[i] = new float[3];
		}

		skins[0][0] = 1f;
		skins[0][1] = 1f;
		skins[0][2] = 1f;

		skins[1][0] = 0f;
		skins[1][1] = 1f;
		skins[1][2] = 1f;

		skins[2][0] = 1f;
		skins[2][1] = 0f;
		skins[2][2] = 1f;

		skins[3][0] = 1f;
		skins[3][1] = 1f;
		skins[3][2] = 0f;

		skin = 0;

		jumpSound = GetComponents<AudioSource>()[0];
		hurtSound = GetComponents<AudioSource>()[1];

	}

	void Update()
	{
		// A press shows for one frame only, and a frame may run no physics step or several, so it
		// is kept here until the next step takes it.
		if (Input.GetMouseButtonDown(0))
		{
			shotClicked = true;
		}
		if (Input.GetMouseButtonDown(2))
		{
			skinClicked = true;
		}
		// During the damage cooldown the alpha alternates between 0.3 and 1 on every frame, making
		// the sprite blink.
		if (nextPain > Time.fixedTime)
		{
			visFlipper = !visFlipper;
			if (visFlipper)
			{
				visualData.color = new Color(skins[skin][0], skins[skin][1], skins[skin][2], 0.3f);
			}
			else
			{
				visualData.color = new Color(skins[skin][0], skins[skin][1], skins[skin][2], 1f);
			}
		}
		else
		{
			visualData.color = new Color(skins[skin][0], skins[skin][1], skins[skin][2], 1f);
		}
	}

	void FixedUpdate()
	{
        if(skinClicked){
			skinClicked = false;
			skin++;
			if(skin >= skins.Length)
			{
				skin = 0;
			}
		}

		Vector3 position = transform.position;
		if (position.y < -10)
		{
			Scene currentScene = SceneManager.GetActiveScene();
			SceneManager.LoadScene(currentScene.name);
		}

		if (rb.velocity.y > 10){
			rb.velocity = new Vector2(rb.velocity.x, 10);
		}

		// GetAxisRaw gives -1, 0 or 1, so the step is four units per second, for example 0.08
		// units with a 0.02 second physics step.
		float move = Input.GetAxisRaw("Horizontal")*Time.deltaTime*4.0f;

		animator.SetBool("isFalling", !isGrounded);

		if (move == 0){
			animator.SetBool("isWalking", false);
		}else{
			if (move < 0){
				visualData.flipX = true;
			}else{
				visualData.flipX = false;
			}

			animator.SetBool("isWalking", true);
		}

		transform.Translate(move, 0, 0);

		if (Input.GetKey(KeyCode.W)){
			Jump();
		}

		// A plain click fires once. In wave mode, holding the button fires again whenever nextShot
		// has passed, about every 0.05 seconds. Outside wave mode, hasShot stays set until a step
		// with no shot request clears it.
		if (shotClicked || (MainControl.waveMode && Input.GetMouseButton(0) && Time.time > nextShot))
		{
			shotClicked = false;
			if (!hasShot){
				GameObject cBullet = Instantiate(bullet);
				cBullet.transform.position = transform.position;
				cBullet.transform.Translate(new Vector3(0.14f, -0.25f));
				Vector3 mouse = cameraData.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5));
				// LookAt turns the bullet toward the cursor point on the z = 0 plane.
				cBullet.transform.LookAt(new Vector2(mouse.x, mouse.y));
				if (!MainControl.waveMode)
				{
					hasShot = true;
				}
			}
			nextShot = Time.fixedTime+0.05f;
		}else{
			hasShot = false;
		}
		RaycastHit2D myRay = Physics2D.Raycast(transform.position, Vector2.down, 0.7f, LayerMask.GetMask("Moving"));

		// An object on the Moving layer within 0.7 units below becomes the parent, so the hero
		// rides along with it.
		if(myRay.collider != null){
			Debug.Log("Moving platform detected");
			this.transform.SetParent(myRay.collider.gameObject.transform);
		}else{
			this.transform.SetParent(null);
		}
	}
	void restart(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	void hurt()
	{
		//Delay in hurting
		if (Time.fixedTime >= nextPain)
		{
			hurtSound.Play();
			hearts--;
			// Each heart image covers two points; for example, 3 points show heart1 full, heart2
			// half and heart3 empty.
			if (hearts >= 2)
			{
				heart1.sprite = fullHeart;
			}
			else if (hearts == 1)
			{
				heart1.sprite = halfHeart;
			}
			else
			{
				heart1.sprite = emptyHeart;
			}

			if (hearts >= 4)
			{
				heart2.sprite = fullHeart;
			}
			else if (hearts == 3)
			{
				heart2.sprite = halfHeart;
			}
			else
			{
				heart2.sprite = emptyHeart;
			}

			if (hearts >= 6)
			{
				heart3.sprite = fullHeart;
			}
			else if (hearts == 5)
			{
				heart3.sprite = halfHeart;
			}
			else
			{
				heart3.sprite = emptyHeart;
			}

			if (hearts == 0)
			{
				restart();
			}
			// Sets a cooldown of one to two seconds before damage can land again.
			nextPain = Time.fixedTime + 1 + Random.value;
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
        Debug.Log(col.collider.gameObject.tag);
		if (col.collider.gameObject.tag.Equals("ground"))
		{
			// Landing zeroes vertical speed and re-enables jumping.
			isGrounded = true;
			rb.velocity = new Vector2(rb.velocity.x, 0f);
		}
		if (col.collider.gameObject.tag.Equals("enemy"))
		{
				Vector2 dir = transform.position - col.collider.gameObject.transform.position;
				dir.Normalize();
				rb.AddForce(dir*300);
				Debug.Log("Hurt Me D:");
				hurt();
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		Debug.Log("Triggered: " + col.gameObject.tag);
		if (col.gameObject.tag.Equals("enemy"))
		{
				// The extra 0.5 upward offset tilts the knockback upward, unlike the collision
				// case.
				Vector2 dir = transform.position - col.gameObject.transform.position + new Vector3(0f,0.5f, 0f);
				dir.Normalize();
				rb.AddForce(dir*300);
				Debug.Log("Hurt Me D: Triggered");
				hurt();
		}
	}

	void Jump()
	{
		// isGrounded stays false after a jump until the next collision with ground, so holding W
		// adds no impulses in the air.
		if (isGrounded){
			rb.AddForce(transform.up*jumpSpeed, ForceMode2D.Impulse);
			jumpSound.Play();
			isGrounded = false;
		}else{
			return;
		}
	}
}
