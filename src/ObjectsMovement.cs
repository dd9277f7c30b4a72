using UnityEngine;

public class ObjectsMovement : MonoBehaviour {

	public float speed;
	private MyCarMovement car;
	// Use this for initialization
	void Start () {
		car = (GameObject.Find ("Player")).GetComponent<MyCarMovement> ();
		// Each object gets its own random forward speed between 1 and 8.
		speed = Random.Range (1f, 8f);
	}
	
	// Update is called once per frame
	void Update () {
		// All traffic freezes once the player has crashed.
		if (car.colStop == true) {
			transform.Translate (0,0,0);

		} else {
			transform.Translate (0,0,Time.deltaTime * speed);
		}

	}
}
