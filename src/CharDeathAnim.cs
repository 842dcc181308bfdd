/*
 * Runs the death effect. When the player dies, it hides the parent's character sprite, shows this
 * object's own sprite, and floats it upward while it sways side to side within maxDisplaSide of
 * where the death happened. The two particle systems start only if the parent is active. Losing
 * the level restores the sprites and stops the float. Starting a level puts this object back on
 * the parent and clears the particles.
 */
using UnityEngine;

public class CharDeathAnim : MonoBehaviour {

	public float speedUp;
	public float speedSide;
	public float maxDisplaSide;
	public ParticleSystem partSystem;
	public ParticleSystem dotPSystem;

	private SpriteRenderer characterSprite;
	private SpriteRenderer ghostSpriteRenderer;
	private SpriteRenderer explosionSpriteRenderer;

	private bool isDead;

	private Transform myTr;
	private Vector2 initPosition;
	/// <summary>
	/// Current sway direction. Each death resets it to right.
	/// </summary>
	private bool movingRight;

	private void Awake(){
	
		NotificationCenter.defaultCenter.addListener (OnPlayerDieCallBack,NotificationTypes.onplayerdie);
		NotificationCenter.defaultCenter.addListener (OnLoseLevelCallBack,NotificationTypes.onloselevel);
		NotificationCenter.defaultCenter.addListener (OnStartLevelCallBack,NotificationTypes.onstartlevel);


		myTr = GetComponent<Transform> ();
		ghostSpriteRenderer = GetComponent<SpriteRenderer> ();
		characterSprite = transform.parent.GetComponent<SpriteRenderer> ();

	}

	void Update () {
		if (isDead) {
			// Rises at speedUp and sways at speedSide. The sway flips once x passes initPosition.x
			// ± maxDisplaSide: with a death at x 2 and maxDisplaSide 0.5, it turns just past 2.5
			// and just below 1.5.
			myTr.Translate (0, speedUp * Time.deltaTime, 0);

			if(movingRight){
				myTr.Translate (speedSide * Time.deltaTime, 0, 0);
			
				if(myTr.position.x > initPosition.x + maxDisplaSide) movingRight = !movingRight;
			}else{
				myTr.Translate (-speedSide * Time.deltaTime, 0, 0);

				if(myTr.position.x < initPosition.x - maxDisplaSide) movingRight = !movingRight;
			}
		}

	}

	private void OnPlayerDieCallBack(Notification note){

		// The sway bounds are measured from the spot where the death happened.
		initPosition = myTr.position;
		characterSprite.enabled = false;
		ghostSpriteRenderer.enabled = true;
		isDead = true;
		movingRight = true;

		if (transform.parent.gameObject.activeSelf) {
			partSystem.Play ();
			dotPSystem.Play ();
		}
	}

	private void OnStartLevelCallBack(Notification note){
		// Puts this object back at the parent's origin, where the float began.
		transform.localPosition = Vector3.zero;
		if (transform.parent.gameObject.activeSelf) {
			partSystem.enableEmission = true;
			dotPSystem.enableEmission = true;

			partSystem.Clear ();
			dotPSystem.Clear ();
		}
	}

	private void OnLoseLevelCallBack(Notification note){
		characterSprite.enabled = true;
		ghostSpriteRenderer.enabled = false;
		isDead = false;
	
	}

	void OnDestroy(){
		NotificationCenter.defaultCenter.removeListener (OnPlayerDieCallBack,NotificationTypes.onplayerdie);
		NotificationCenter.defaultCenter.removeListener (OnLoseLevelCallBack,NotificationTypes.onloselevel);
		NotificationCenter.defaultCenter.removeListener (OnStartLevelCallBack,NotificationTypes.onstartlevel);
	}
}
