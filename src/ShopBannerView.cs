/*
 * A banner screen whose scale tween plays each time it is enabled and rewinds on disable. Any
 * space key press or left click plays a click sound and switches to nextDefaultView.
 */
using UnityEngine;

public class ShopBannerView : View
{
    [Space(15)]
    public TweenScale initAnim;
    public AudioClip clickSound;
    
    
    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            GameDataSingleton.GetInstance.audioManager.Play(clickSound, Vector3.zero, false);
            ButtonsController.SActiveView(nextDefaultView);
        }
    }

    
    /********************
     * OVERRIDEN METHODS*
     ********************/
    public override void OnEnable()
    {
        base.OnEnable();

        initAnim.PlayForward();
    }

    public override void OnDisable()
    {
        base.OnDisable();

        // Rewinding here lets the next OnEnable replay the tween from its start.
        initAnim.ResetToBeginning();
    }
}
