/*
 * Checks the fork options in array order and replaces the requested next view with the NextView of
 * the first one whose condition holds; if none holds, the name is left unchanged.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[RequireComponent(typeof(View))]
public class CloseViewFork : MonoBehaviour {

	public ViewForkOption[] differentForkOption;

	public void EvaluateForkOptions(ref ViewManager.ViewNames newViewName)
	{
		for (int i = 0; i < differentForkOption.Length; i++)
		{
			if(differentForkOption[i].EvaluateFork())
			{
				newViewName = differentForkOption[i].NextView;
				break;
			}
		}
	}

}
