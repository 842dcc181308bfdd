using UnityEngine;

/// <summary>
/// Banner shown before the surprise box. Any click or Space press moves on to nextDefaultView.
/// </summary>
public class SurpriseBoxBannerView : View {

	[Space(15)]
	public TweenScale initAnim;

	public AudioClip clickSound;


	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {

		//Pasa al siguiente mensaje al presionar la pantalla
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
		{
			GameDataSingleton.GetInstance.audioManager.Play(clickSound, Vector3.zero, false);
			// The move goes through ViewManager, so a fork on this view can redirect it.
			ButtonsController.SActiveView(nextDefaultView);
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();
		initAnim.PlayForward();
	
	}

	/// <summary>
	/// Rewinds the tween so it plays from the start the next time the banner opens.
	/// </summary>
	public override void OnDisable()
	{
		base.OnDisable();
		initAnim.ResetToBeginning();
	}
}
