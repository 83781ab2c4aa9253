/*
 * Spins this object about its x axis by speed degrees each frame, until it touches an object
 * tagged stoptyre.
 */
using UnityEngine;

public class CheckPointCount : MonoBehaviour
{
	public int speed;
	void Start()
	{
		
	}

	void Update()
	{
		transform.Rotate(speed, 0, 0);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("stoptyre"))
		{
			
			speed = 0;

		}
	}
}
