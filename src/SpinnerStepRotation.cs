/*
 * Rotates this object about z by 30 degrees every 0.15 seconds, in discrete steps.
 */
using UnityEngine;
using System.Collections;

public class SpinnerStepRotation : MonoBehaviour {
	private int step;
	
	void Start () {
		step = 30;
		StartCoroutine(Rotate());
	}
	
	IEnumerator Rotate()
	{
		for(;;) {
			this.transform.localEulerAngles-= Vector3.forward * step;
			yield return new WaitForSeconds(0.15f);
		}
	}
}
