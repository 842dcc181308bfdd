/*
 * Abstract condition; when EvaluateFork returns true, navigation goes to NextView.
 */
using UnityEngine;

public abstract class ViewForkOption : MonoBehaviour {

	public ViewManager.ViewNames NextView;
	public abstract bool EvaluateFork();

}
