/*
 * Fork option that sends the flow to its NextView when the player still lacks any of twelve
 * characters, has enough coins for the shop price, and has played more than one game.
 */
using UnityEngine;

public class BuyCharBannerFork : ViewForkOption {

	int charactersPrice;

	void Awake()
	{
		
		// The price is the second entry of the shop's price array, so a ShopView with at least two
		// prices must exist in the scene.
		charactersPrice = FindObjectOfType<ShopView>().charactersPrice[1];
	}

	public override bool EvaluateFork()
	{
		if(GameDataSingleton.GetInstance.HaveCharacter00 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter01 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter02 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter03 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter04 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter05 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter06 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter07 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter08 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter09 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter10 == 0
			 || GameDataSingleton.GetInstance.HaveCharacter11 == 0)
		{
			if (GameDataSingleton.GetInstance.TotalCoins >= charactersPrice && GameDataSingleton.GetInstance.TotalGamesPlayed > 1)
			{
				return true;
			}
		}
		return false;
	}

}
