using UnityEngine;

/// <summary>
/// Adds nothing to the base View for now.
/// </summary>
public class CrossPromoView : View
{
	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
	}
}
