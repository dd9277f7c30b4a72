/*
 * Holds one public float, blastScore, which the saved crash score includes.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour {

	public float blastScore;
}
