/*
 * A coin that never moves and never lets anything move onto it. When collected, CharController
 * calls PlayMiscelania and then ReturnToPool. ReturnToPool reads currentPP to clear the point's
 * coin fields before it gives the coin back to the pool.
 */
using UnityEngine;
using System.Collections;

public class Coin : PlaceableObject {

	[Space(30f)]
	public AudioClip coinSound;
	public float audioVolume;
	public CoinParticle partSystem;

	protected override void Awake(){
		base.Awake ();
	}

	protected override IEnumerator Move(PathPoint _nextPos, float movingTime,bool moveForward, bool isFakeMovement = false){
		yield return new WaitForEndOfFrame ();
	}

	protected override bool CheckIfCanMove(PathPoint pp){
		return false;
	}
	public override void ReturnToPool(){
		base.ReturnToPool();

		// The point no longer reports a coin, so a later move onto it does not collect this coin
		// again.
		currentPP.hasCoin = false;
		currentPP.coin = null;

		objectsPool.SetCoin (this);
	}

	public void PlayMiscelania(){
		partSystem.PlayParticle ();
		GameDataSingleton.GetInstance.audioManager.Play (coinSound, Vector3.zero, audioVolume,false);
	}
}
