using UnityEngine;

/// <summary>
/// Forwards collisions from a child collider to whatever scripts sit on the parent rigidbody.
/// </summary>
public class child_collision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        // SendMessage reaches every component on the rigidbody's object, so each one with
        // OnCollisionEnter2D receives the hit.
        collider2D.attachedRigidbody.SendMessage("OnCollisionEnter2D", collision);
    }
}
