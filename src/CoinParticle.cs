/*
 * Plays a coin's particle burst. It detaches from the coin so it stays active even if the coin
 * object is deactivated. While playing, Update keeps it placed at the former parent's position.
 */
using UnityEngine;

public class CoinParticle : MonoBehaviour {

	/// <summary>
	/// Only this class reads the flag, and nothing shown here sets it back to false.
	/// </summary>
	public bool IsPlaying {private get; set;}

	private ParticleSystem partSys;
	private Transform parentTransform;
	private Transform myTr;
	 
	void Awake () {
		partSys = GetComponent<ParticleSystem> ();
		myTr = GetComponent<Transform> ();
		parentTransform = transform.parent;

		IsPlaying = false;
	}

	void Update () {
		if (IsPlaying) {
			myTr.position = parentTransform.position;
		}

	}
	public void PlayParticle(){
		IsPlaying = true;
		myTr.parent = null;
		partSys.enableEmission = true;
		partSys.Play ();
	}

	private void ResetPS(){
		myTr.SetParent (parentTransform);
		partSys.Clear ();

	}
}
