using UnityEngine;

public class dont_destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Keeps this object alive across Application.LoadLevel calls.
		DontDestroyOnLoad(gameObject);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
