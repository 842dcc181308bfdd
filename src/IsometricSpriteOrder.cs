/*
 * Sets a sprite's sorting order from its height so lower sprites draw in front. It also runs in
 * the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IsometricSpriteOrder : MonoBehaviour {

	private SpriteRenderer sprRend;
	private Transform myTr;

	void Awake () {
		sprRend = GetComponent<SpriteRenderer> ();
		myTr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// A y of 1.25 gives -12. The int cast truncates toward zero.
		sprRend.sortingOrder = (int)(myTr.position.y * -10);
	}


}
