/*
 * Sets the playback speed of the "WaterAnimation" clip on this object's Animation once at start,
 * as 5 times that frame's delta time.
 */
using UnityEngine;

public class AnimSpeed : MonoBehaviour
{
	public void Start () {
		Animation ani = (Animation)transform.GetComponent (typeof(Animation));
		ani ["WaterAnimation"].speed = 5 * Time.deltaTime;
	}
}
