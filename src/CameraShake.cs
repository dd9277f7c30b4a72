using UnityEngine;

public class CameraShake : MonoBehaviour {

	// Seconds left to shake; MyCarMovement sets it when the car hits a side wall.
	public float shake;
	public float shakeAmount = 0.7f;
	private Vector3 restPosition;

	void Awake () {
		restPosition = transform.position;
	}

	void Update () {
		if (shake > 0) {
			transform.position = restPosition + new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0) * shakeAmount;
			shake -= Time.deltaTime;
		} else {
			shake = 0;
			transform.position = restPosition;
		}
	}
}
