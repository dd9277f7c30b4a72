/*
 * Moves this object forward along its local z at speed units per second until the chosen player
 * car has crashed. The car is picked from three by the Players preference (0, 1 or 2); any other
 * value keeps the player set in the inspector.
 */
using UnityEngine;

public class OppositeMovement : MonoBehaviour {
	
	
	
	
	public float speed;
	public GameObject player;
	
	public GameObject car1;
	public GameObject car2;

	public GameObject car3;

	private MyCarMovement car;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Players") == 0) {
			player = car1;	
		}
		if (PlayerPrefs.GetInt ("Players") == 1) {
			player = car2;	
		}
		if (PlayerPrefs.GetInt ("Players") == 2) {
			player = car3;	
		}
		car = player.GetComponent<MyCarMovement> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (car.colStop == true ) {
				transform.Translate (0,0,0);
	
			
		} else {
			transform.Translate (0, 0, Time.deltaTime * speed);
		}
	
	}
}
