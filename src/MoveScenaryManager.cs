/*
 * Scrolls each listed object along the direction from this transform toward directionPoint. An
 * object that goes farther than maxDistance, on the right of this transform, is moved back 2 ×
 * maxDistance, which makes the scenery loop.
 */
using UnityEngine;

public class MoveScenaryManager : MonoBehaviour {

	public Transform[] objects;
	public Transform directionPoint;
	public float moveSpeed; // Units Per second
	public float maxDistance;

	private Vector3 moveDirection;
	private Vector3 finalPos;
	// Use this for initialization
	void Awake () {
	
		// directionPoint must differ from this position, or the direction is zero.
		moveDirection = (directionPoint.position - transform.position).normalized;
		finalPos = this.transform.position + moveDirection * maxDistance;
	}
	
	// Update is called once per frame
	void Update () {

		for (int i = 0; i < objects.Length; i++) {
			objects [i].position = objects [i].position + moveDirection * moveSpeed * Time.deltaTime;
			if ((objects[i].position - transform.position).magnitude > (finalPos - transform.position).magnitude) {

				if (objects [i].position.x > transform.position.x) {
					// With maxDistance 10, an object 10.1 units ahead moves to 9.9 units behind.
					objects [i].position = objects [i].position + moveDirection * -maxDistance * 2;
				}
			}

			
		}
	}

}
