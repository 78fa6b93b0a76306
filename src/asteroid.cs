/*
 * Gives an asteroid a fixed starting velocity and spin, and removes it once it passes x = -35
 * unless it is giant. On any collision it plays a hit sound, but only while it is between x -18
 * and 20, and it hits the player if the player is the other object.
 */
using UnityEngine;

public class asteroid : MonoBehaviour {

	public float x_speed = -1;
	public float y_speed;
	public float rot_speed;
	public bool giant;

	// Use this for initialization
	void Start () {
		rigidbody2D.velocity = new Vector2(x_speed, y_speed);
		rigidbody2D.angularVelocity = rot_speed;
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x < -35 && !giant)
        {
			Destroy(gameObject);

		}
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (transform.position.x > -18 && transform.position.x < 20)
        {
            if (transform.localScale.x <= 3 && transform.localScale.x >= 1)
            {
                // Pitch is 4 minus the scale, so scale 1 gives pitch 3 and scale 3 gives pitch 1;
                // bigger asteroids sound lower.
                sound_controller.asteroidhit.pitch = 4 - transform.localScale.x;
            }
            sound_controller.playSound("asteroid");
        }
        if (coll.gameObject.name == "player")
        {
            player_space player = coll.gameObject.GetComponent<player_space>();
            player.playerHit(); 
        }
    }
}
