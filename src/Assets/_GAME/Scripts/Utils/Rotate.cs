/*
 * Spins the object around z by speed degrees every 0.016666668 seconds, keeping its other angles.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour
{
	public float speed;
	
	private Transform trans;
	private Vector3 rotation;
	
	void Start()
	{
		trans=transform;
		
		rotation = trans.localRotation.eulerAngles;
		
		StartCoroutine("UpdateRotate");
	}
	
	IEnumerator UpdateRotate()
	{
		while (true) 
		{
			// WaitForSeconds uses scaled time, so the spin stops while time scale is 0 during a
			// pause.
			yield return new WaitForSeconds(0.016666668f);
		
			rotation.z -= speed;
		
			trans.localRotation = Quaternion.Euler(rotation);
		}
	}
}
