/*
 * Counts the coins the car's trigger touches and destroys each one; a touched NOS pickup sets
 * boost for boostTime seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class CoinCollection : MonoBehaviour {

	public int coinsCount;
	public bool boost;
	public float boostTime = 5f;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Coin") {
			coinsCount++;
			Destroy (other.gameObject, 0f);
		}
		if (other.gameObject.tag == "NOS") {
			StartCoroutine (nosBoost ());
		}
	}

	IEnumerator nosBoost () {
		boost = true;
		yield return new WaitForSeconds (boostTime);
		boost = false;
	}
}
