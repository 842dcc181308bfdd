/*
 * Fork option that holds whenever the scene's FreeGiftManager reports that a free gift can be
 * given.
 */
using UnityEngine;

public class GiftBannerFork : ViewForkOption {

	FreeGiftManager freeGiftMan;

	void Awake()
	{
		freeGiftMan = FindObjectOfType<FreeGiftManager>();
	}

	public override bool EvaluateFork()
	{
		return freeGiftMan.CanGiveAFreeGift();
	}
}
