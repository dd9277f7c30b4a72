/*
 * Lays the endless road one tile at a time. When check is set (MyCarMovement sets it on entering a
 * Path trigger), Update places a random tile prefab 299.8 units past the current one, lines coins
 * along it, sometimes scatters pickups further ahead, then clears check. Start activates the car
 * chosen by the Players preference before it looks up Player.
 */
using UnityEngine;

public class PathGeneration : MonoBehaviour {
	
	public GameObject currentStraightTile;
	public GameObject startStraightTile;
	public GameObject straightTile;

	public GameObject Tile_1;
	public GameObject Tile_2;
	public GameObject Tile_3;
	public GameObject Tile_4;
	public GameObject Tile_5;
	public GameObject Tile_6;



	private MyCarMovement car;
	
	private Vector3 pos;
	private Vector3 direction;
	public bool check;
	public GameObject coins;
	public GameObject pickup1;
	public GameObject pickup2;


	private GameObject player;


	public GameObject car1;
	public GameObject car2;
	public GameObject car3;

	public GameObject[] enemy;

	// Use this for initialization
	void Start () {
		currentStraightTile = startStraightTile;


		if (PlayerPrefs.GetInt ("Players") == 0) {
			 car1.SetActive (true);	
		} 
		if (PlayerPrefs.GetInt ("Players") == 1) {
			car2.SetActive (true);	
		}
		if (PlayerPrefs.GetInt ("Players") == 2) {
			car3.SetActive (true);	
		}
		// GameObject.Find returns only active objects, so this lookup has to come after the
		// activation above.
		car = (GameObject.Find ("Player")).GetComponent<MyCarMovement> ();
		player = GameObject.FindGameObjectWithTag ("MyCar");
	}
	
	// Update is called once per frame
	void Update () {
		if (check == true) {
			direction = new Vector3 (0, 0, 299.8f);
				//Instantiate straight tile

			int choice = (Random.Range (0, 70));
			
			
			if(choice >= 0 && choice < 10)
			{
				
				// Each new tile copies the previous tile's rotation and becomes the base for the
				// next one, so the tiles chain along world z.
				currentStraightTile = (GameObject)Instantiate (straightTile, currentStraightTile.transform.position + direction, currentStraightTile.transform.rotation);
				
				for(int i = 0; i < 4 ; i++)
				{
					
					// Coins sit at a fixed world x for each tile type, at height 4, every 10 units
					// from the tile's pivot z; this type gets four at x = -36, at z, z+10, z+20
					// and z+30.
					pos = new Vector3(-36f, 4, (currentStraightTile.transform.position.z + (i * 10)));
					Instantiate (coins, pos, Quaternion.identity);
				}
				
				
			}
			if(choice >= 10 && choice < 20)
			{
				
				
				currentStraightTile = (GameObject)Instantiate (Tile_1, currentStraightTile.transform.position + direction, currentStraightTile.transform.rotation);
				
				// Starting i at 1 moves this row one slot forward, to z+10 through z+40.
				for(int i = 1; i < 5 ; i++)
				{
					
					pos = new Vector3(15, 4, (currentStraightTile.transform.position.z + (i * 10)));
					Instantiate (coins, pos, Quaternion.identity);
				}
				
				
			}
			if(choice >= 20 && choice < 30)
			{
				currentStraightTile = (GameObject)Instantiate (Tile_2, currentStraightTile.transform.position + direction, currentStraightTile.transform.rotation);
				
				for(int i = 0; i < 3 ; i++)
				{
					
					pos = new Vector3(0, 4, (currentStraightTile.transform.position.z + (i * 10)));
					Instantiate (coins, pos, Quaternion.identity);
				}
				
				
			}
			if(choice >= 30 && choice < 40)
			{
				currentStraightTile = (GameObject)Instantiate (Tile_3, currentStraightTile.transform.position + direction, currentStraightTile.transform.rotation);
				
				for(int i = 0; i < 10 ; i++)
				{
					
					pos = new Vector3(-15, 4, (currentStraightTile.transform.position.z + (i * 10)));
					Instantiate (coins, pos, Quaternion.identity);
				}
				
				
			}
			if(choice >= 40 && choice < 50)
			{
				currentStraightTile = (GameObject)Instantiate (Tile_4, currentStraightTile.transform.position + direction, currentStraightTile.transform.rotation);
				
				for(int i = 0; i < 4 ; i++)
				{
					
					pos = new Vector3(34, 4, (currentStraightTile.transform.position.z + (i * 10)));
					Instantiate (coins, pos, Quaternion.identity);
				}
				
				
			}
			if(choice >= 50 && choice < 60)
			{
				currentStraightTile = (GameObject)Instantiate (Tile_5, currentStraightTile.transform.position + direction, currentStraightTile.transform.rotation);
				
				for(int i = 0; i < 4 ; i++)
				{
					
					pos = new Vector3(-20, 4, (currentStraightTile.transform.position.z + (i * 10)));
					Instantiate (coins, pos, Quaternion.identity);
				}
				
				
			}
			if(choice >= 60 && choice < 70)
			{
				currentStraightTile = (GameObject)Instantiate (Tile_6, currentStraightTile.transform.position + direction, currentStraightTile.transform.rotation);
				
				for(int i = 0; i < 5 ; i++)
				{
					
					pos = new Vector3( 20, 4, (currentStraightTile.transform.position.z + (i * 10)));
					Instantiate (coins, pos, Quaternion.identity);
				}
				
				
			}
			
			// Range(0, 20) gives 0..19, so <= 1 is a 10% chance; the else rolls again, which gives
			// pickup2 about 9% overall (0.9 × 0.1). Each branch places two pickups.
			if(Random.Range(0, 20) <= 1)
			{
				for(int i = 0; i <= 1; i++ )
				{
					
					// x is an integer in -35..34; z is a float 500 to 2000 units past the new
					// tile, which puts these pickups several tiles ahead.
					pos = new Vector3 ( Random.Range (-35, 35), 4, Random.Range ( currentStraightTile.transform.position.z + 500, currentStraightTile.transform.position.z + 2000 ))  ;
					
					Instantiate (pickup1 , pos, Quaternion.identity) ;
				}
			}
			
			else if(Random.Range(0, 20) <= 1)
			{
				for(int i = 0; i <= 1; i++ )
				{
					pos = new Vector3 ( Random.Range (-35, 35), 4, Random.Range (currentStraightTile.transform.position.z + 5000, currentStraightTile.transform.position.z + 10000 ))  ;
					
					Instantiate (pickup2 , pos, Quaternion.identity) ;
				}
				
			}
			// Clearing check limits each trigger entry to a single new tile.
			check = false;
		}
	}
}
