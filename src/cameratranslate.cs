/*
 * An empty component that adds no behaviour to the camera.
 */
using UnityEngine;

public class cameratranslate : MonoBehaviour {
}
