/*
 * Moves the player car forward on a speed ramp plus a hold-to-boost bonus, steers it by tilt or
 * arrow keys within an x range, and ends the run on an enemy crash. While the CoinCollection boost
 * flag is set, Update uses a fixed speed of 500 with no steering, and enemies do not crash the
 * car. A crash sets colStop, which other movers read to freeze, saves score, distance and coins to
 * PlayerPrefs, and shows the game-over panel half a second later.
 */
using UnityEngine;
using System.Collections;

public class MyCarMovement : MonoBehaviour {

	public float CamMovementSpeed;
	public float CarSpeed;
	public Vector3 startPosition;
	public Vector3 currentPosition;
	public bool check;
	public GameObject blast1;
	public GameObject blast;
	/// <summary>
	/// Speed ramp: starts at 25 and grows 0.7 per frame up to 300; a crash sets it to 0, which
	/// stops the car, and a side-wall hit sets it to 50.
	/// </summary>
	private float increasingSpeed = 25f;
	public float race;
	
	public GameObject nos;
	public GameObject flare;
	
	public GameObject camera;
	
	public CameraShake shakeCamera; 
	
	public CoinCollection nosBoost;
	
	public AudioClip nosSound;
	public AudioClip collisionSound;
	public AudioClip clampsound;

	public bool colStop;
	


	private GUIScript guiScript;
	
	public Vector3 NOSstartPosition;
	public Vector3 NOSfinishPosition;
	private float NOSdist;
	public GameObject NOSText;
	
	public float health = 100;
	
	public float maxX;
	
	public float minX;

	public GameObject GameOverPanel;

	public GameObject GamePlayPanel;

	private PathGeneration pathGeneration;

	private cameratranslate cam;

	void Start()
	{

		Time.timeScale = 1;

		// A Sound setting of 2 means off; 1 or an unset value (0) leaves the car's AudioSource on,
		// as on the Options screen.
		if(PlayerPrefs.GetInt("Sound") == 2)
			GetComponent<AudioSource>().enabled = false;
		else if(PlayerPrefs.GetInt("Sound") == 1)
			GetComponent<AudioSource>().enabled = true;
		else
			GetComponent<AudioSource>().enabled = true;

		guiScript = (GameObject.Find ("GeneralScripts")).GetComponent<GUIScript> ();
		pathGeneration = (GameObject.Find ("GeneralScripts")).GetComponent<PathGeneration> ();
		
		shakeCamera = (GameObject.Find ("Camera")).GetComponent<CameraShake> ();
		
		
		camera = GameObject.FindGameObjectWithTag("MainCamera");
		
		
		nosBoost = (GameObject.Find ("Player")).GetComponent<CoinCollection> ();
		
		startPosition = transform.position;	

	}
	void Update()
	{
		if(nosBoost.boost)
		{
			CarSpeed = 500;
			nos.SetActive (true);
			transform.Translate (0 , 0 , Time.deltaTime * CarSpeed);
		}
		else
		{
		if(Input.GetMouseButton(0))
		{
			// The press bonus grows 0.1 per frame, not per second, so about 1000 held frames reach
			// the cap of 100; releasing resets it to 0.
			if(race < 100)
			{
				race = race + 0.1f;
			}
			else 
			{
				race = 100;
			}
			// The boost sound starts once a press, not every frame; releasing stops it.
			if(Input.GetMouseButtonDown(0))
				audio.PlayOneShot(nosSound);
			nos.SetActive (true);
			
		}
		if(Input.GetMouseButtonUp(0))
		{
			NOSfinishPosition = transform.position;
			
			race = 0;
			audio.Stop ();

			nos.SetActive (false);		
		}
	            currentPosition = transform.position;	    
		// Inside 0..300 the ramp grows before it is used, so the first frame gives 25.7 + race;
		// from 25 it passes 300 after 393 frames, and the speed then stays at 300 + race.
		if(increasingSpeed <= 0)
		{
			CarSpeed = 0;
		}
		else if(increasingSpeed > 0 && increasingSpeed < 300)
		{
			increasingSpeed = increasingSpeed + 0.7f;
			CarSpeed = increasingSpeed + race;
		}
		else if(increasingSpeed >= 300)
		{
			CarSpeed = 300 + race; 
		}

		transform.Translate(0, 0, Time.deltaTime * CarSpeed);
		
		
			// Only x is set, so normalizing just caps the tilt at ±1; scaling by CarSpeed makes
			// steering stronger with speed and zero when the car has stopped.
			Vector3 dir = Vector3.zero;
			dir.x = Input.acceleration.x;
			
			if(dir.sqrMagnitude > 1)
				dir.Normalize();
			dir *= Time.deltaTime;

			// The clamp runs before this frame's tilt and arrow moves, so those moves can push x
			// past minX or maxX until the next frame clamps it.
			Vector3 clampedPosition = transform.position;
			clampedPosition.x = Mathf.Clamp(clampedPosition.x, minX, maxX);
			transform.position = clampedPosition;

			transform.Translate(dir * CarSpeed);
			
		
		if(Input.GetKey (KeyCode.RightArrow))
		{
			transform.Translate (25 * Time.deltaTime, 0, 0);
		}
		if(Input.GetKey (KeyCode.LeftArrow))
		{
			transform.Translate (-25 * Time.deltaTime, 0, 0);
		}

		
		}
	}
	void OnCollisionEnter(Collision col)
	{
		
		if (col.gameObject.tag == "Enemy" && !nosBoost.boost ) 
		{
			increasingSpeed = 0;
			colStop = true;
			ContactPoint contactPoint = col.contacts[0];
			Quaternion rotation =  Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
			Vector3 position = contactPoint.point;
			GameObject explosion = Instantiate(blast1, position, rotation) as GameObject;
			explosion.transform.parent = this.gameObject.transform;
			audio.PlayOneShot(collisionSound);

			MeshRenderer[] mr = this.gameObject.GetComponentsInChildren<MeshRenderer>();
			
			   foreach(MeshRenderer r in mr) { 
				       r.enabled = false;
					   
			   }
			
			Destroy(col.gameObject, 0f);

			
			
			
			NOSdist = Mathf.Round (Vector3.Distance (NOSstartPosition, NOSfinishPosition));
			
			
			
			// For example, 1234 units / 5 = 246.8, truncated to 246; with 10 coins (×5 = 50) and a
			// blast score of 30 the total is 246 + 50 + 30 = 326.
			float newdist = Mathf.Round (Vector3.Distance(startPosition , currentPosition));
			
			newdist = newdist / 5;
			newdist = (int )(newdist);
			
			float TotalScore = Mathf.Round(((newdist / 5) * 5 + (nosBoost.coinsCount * 5) + guiScript.blastScore));
			
			PlayerPrefs.SetFloat("Score", TotalScore);
			PlayerPrefs.SetFloat ("Distance", newdist);
			PlayerPrefs.SetFloat ("Coins", nosBoost.coinsCount);

			StartCoroutine(wait());

			
		}
		if(col.gameObject.tag == "LeftSideWall")
		{
			shakeCamera.shake = 0.3f;
			// Hitting a side wall drops the ramp back to 50 instead of stopping; a crashed car stays
			// stopped.
			if(!colStop)
				increasingSpeed = 50;
			transform.Translate (0, 0, 0);
			transform.Rotate (0, 0, 0);
			audio.PlayOneShot(clampsound);

		}
		if(col.gameObject.tag == "RightSideWall")
		{
			shakeCamera.shake = 0.3f;
			if(!colStop)
				increasingSpeed = 50;
			transform.Translate (0, 0, 0);
			transform.Rotate (0, 0, 0);
			audio.PlayOneShot(clampsound);

		}
		
	}

	void OnTriggerEnter(Collider other)
	{
		// Entering a road tile asks PathGeneration for the next one.
		if(other.gameObject.tag == "Path")
			pathGeneration.check = true;
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(0.5f);

		GamePlayPanel.SetActive (false);
		GameOverPanel.SetActive (true);
	
	}
}
