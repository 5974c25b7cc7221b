/*
 * While its collider is enabled, the object's whole velocity is zeroed when its upward speed
 * exceeds 2, and it is lifted to y 0.8 whenever it drops below 0.5; lockStartPos pins its local
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour {

    public Vector3 StartPos;
    public bool lockStartPos;

	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(1f);
	}

    /// <summary>
    /// Runs after Update, so the pinned StartPos overrides any movement from that frame.
    /// </summary>
    void LateUpdate()
    {
        if(lockStartPos)
            transform.localPosition = StartPos;
    }
	// Update is called once per frame
	void Update () {
        if (GetComponent<Collider>() && GetComponent<Collider>().enabled)
        {
            if (GetComponent<Rigidbody>().velocity.y > 2)
                GetComponent<Rigidbody>().velocity = new Vector3();
          
            if (transform.position.y < 0.5f) transform.position =
                new Vector3(transform.position.x, 0.8f, transform.position.z);
        }
	}
}
