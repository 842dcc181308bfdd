using UnityEngine;
using System.Collections;

//Gestiona la vista de la caja sorpresa cuando llega a la puntuacion en caso de que se llegue a ella
public class SurpriseBoxView : View {

	/// <summary>
	/// Shows the player's coin total; a coroutine counts it up after a coin reward.
	/// </summary>
	public UILabel totalCoins;
	SurpriseBoxInput inputController;

	public UILabel amountOfCoinsLabel;
	public int[] amountOfFreeCoins;
	public int[] probFreeCoins;
	int amountSelected;

	[Header("Audio de adquirir monedas")]
	public AudioClip grantCoinsInitAClip;
	public AudioClip grantCoinsLoopAClip;
	AudioSource loopCoins;

	[Space(20)]
	public int freeCharIndex;
	public UISprite characterSprite;
	public UISprite coinSprite;
	public UILabel charName;
	bool grantingChar;

	Notification OnCharacterSelected;

	/// <summary>
	/// Builds the character-selected notification once, so AddCoins can post the same instance each
	/// time.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		OnCharacterSelected = new Notification(NotificationTypes.oncharacterselected);

		inputController = GetComponent<SurpriseBoxInput>();

		//Inicializa el indice de las monedas aleatorias regaladas
		amountSelected = 0;
	}

	/// <summary>
	/// Leaving the view stops the counting coroutine and removes the looping coin sound. The label
	/// then shows the stored total, not a partly counted value.
	/// </summary>
	public override void OnDisable()
	{
		base.OnDisable();
		inputController.enabled = false;
		//Actualiza la informacion en el label del total de monedas del jugador
		totalCoins.text = GameDataSingleton.GetInstance.TotalCoins.ToString();
		if (loopCoins != null)
		{
			loopCoins.volume = 0.5f;
			DestroyImmediate(loopCoins.gameObject);
		}
		StopAllCoroutines();
	}

	/// <summary>
	/// Each time the box opens it decides between a character and coins. The coin amount is rolled
	/// again on every open.
	/// </summary>
	public override void OnEnable()
	{
		base.OnEnable();
		inputController.enabled = true;

		//Si el flag de dar un regalo gratis esta a 0
		if(!GrantCharacter())
		{
			//Calcula la cantidad de monedas a dar
			CalculateAmountOfFreeCoins();
		}


		//Actualiza la informacion en el label del total de monedas del jugador
		totalCoins.text = GameDataSingleton.GetInstance.TotalCoins.ToString();
	}

	/// <summary>
	/// The character is given only while FreeGiftIndex is 0. AddCoins raises that index, so every
	/// later box gives coins. Returns true when a character is shown.
	/// </summary>
	bool GrantCharacter()
	{
		if(GameDataSingleton.GetInstance.FreeGiftIndex == 0)
		{
			grantingChar = true;
			amountOfCoinsLabel.text = string.Empty;
			coinSprite.enabled = false;
			characterSprite.enabled = true;
			charName.enabled = true;
			return true;
		}
		else
		{
			charName.enabled = false;
			grantingChar = false;
			characterSprite.enabled = false;
			coinSprite.enabled = true;
			return false;
		}
	}

	/// <summary>
	/// probFreeCoins holds ascending thresholds on a 0–99 roll. amountOfFreeCoins must be at least
	/// as long, because the same index picks the amount. For example, with thresholds {0, 50, 80,
	/// 100}, a roll of 60 falls between 50 and 80 and selects index 1. A roll that fits no range
	/// takes the last index.
	/// </summary>
	void CalculateAmountOfFreeCoins()
	{
		//Calcula con una probabilidad llegar aquecantidad de monedas
		int rand = Random.Range(0, 100);
		amountSelected = -1;
		for (int i = 0; i < probFreeCoins.Length - 1; i++)
		{
			if (rand >= probFreeCoins[i] && rand < probFreeCoins[i + 1])
			{
				amountSelected = i;
				break;
			}
		}
		if(amountSelected == -1)
		{
			amountSelected = probFreeCoins.Length - 1;
		}

		//Actuzaliza la informacion en el label
		amountOfCoinsLabel.text = amountOfFreeCoins[amountSelected].ToString();
	}

	/// <summary>
	/// TotalCoins already includes coinsAmount when this starts, so counting begins at total minus
	/// amount. For example, a total of 500 and an amount of 100 start the count at 400. Each frame
	/// moves a deltaTime*3 share of the remaining gap, and the loop stops within 1 coin of the
	/// total.
	/// </summary>
	IEnumerator AddCoinsToGUI(int coinsAmount)
	{
		//Valor destino de monedas totales
		float finishCoins = GameDataSingleton.GetInstance.TotalCoins;
		//Valor que se usara para incrementar lerpeadamente las monedas
		float startCoins = finishCoins - coinsAmount;

		//Feedback para saber que se han ganado monedas

		GameDataSingleton.GetInstance.audioManager.Play(grantCoinsInitAClip, Vector2.zero, false);

		loopCoins = null;
		while (startCoins + 1 < GameDataSingleton.GetInstance.TotalCoins)
		{
			
			// The loop sound is started only once, on the first frame that still needs counting.
			if (loopCoins == null)
			{
				loopCoins = GameDataSingleton.GetInstance.audioManager.Play(grantCoinsLoopAClip, Vector2.zero, true);
			}

			//Lerpea el valor hasta el destino
			startCoins = Mathf.Lerp(startCoins, finishCoins, Time.deltaTime * 3);
			
			//Actualiza en GUI el valor lerpeado
			totalCoins.text = ((int)startCoins).ToString();

			//Espera el final del frame antes de hacer el proximo lerpeo
			yield return new WaitForEndOfFrame();
		}


		//Se Actualiza en la GUI el valor real de las monedas
		totalCoins.text = GameDataSingleton.GetInstance.TotalCoins.ToString();
		if (loopCoins != null)
		{
			loopCoins.volume = 0.5f;
			DestroyObject(loopCoins.gameObject, 0.2f);
		}

	}

	//Actidad Regalo grauito caja sorpresa
	public void AddCoins()
	{
		// Raised before anything is granted, so any later open of the box takes the coin branch.
		GameDataSingleton.GetInstance.FreeGiftIndex++;

		//Si se entrega un personaje
		if(grantingChar)
		{
			//Actualiza  el flag correspondiente en GameDataSingleton
			switch (freeCharIndex)
			{
				case 1:
					GameDataSingleton.GetInstance.Char01InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter01 = 1;
					break;

				case 2:
					GameDataSingleton.GetInstance.Char02InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter02 = 1;
					break;
				case 3:
					GameDataSingleton.GetInstance.Char03InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter03 = 1;
					break;

				case 4:
					GameDataSingleton.GetInstance.Char04InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter04 = 1;
					break;

				case 5:
					GameDataSingleton.GetInstance.Char05InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter05 = 1;
					break;

				case 6:
					GameDataSingleton.GetInstance.Char06InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter06 = 1;
					break;

				case 7:
					GameDataSingleton.GetInstance.Char07InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter07 = 1;
					break;

				case 8:
					GameDataSingleton.GetInstance.Char08InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter08 = 1;
					break;

				case 9:
					GameDataSingleton.GetInstance.Char09InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter09 = 1;
					break;

				case 10:
					GameDataSingleton.GetInstance.Char10InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter10 = 1;
					break;

				case 11:
					GameDataSingleton.GetInstance.Char11InGamePurchased = 1;
					GameDataSingleton.GetInstance.HaveCharacter11 = 1;
					break;


			}

			//Se actualiza el personaje actual a ese, para que en el siguiente juego ya se muestre
			GameDataSingleton.GetInstance.SelectedCharacter = freeCharIndex;

			NotificationCenter.defaultCenter.postNotification(OnCharacterSelected);


		}
		//En caso de que se den monedas aleatorias
		else
		{
			// The stored total is raised before the coroutine starts, because AddCoinsToGUI counts
			// up from total minus amount.
			GameDataSingleton.GetInstance.TotalCoins += amountOfFreeCoins[amountSelected];
			StartCoroutine(AddCoinsToGUI(amountOfFreeCoins[amountSelected]));
			

		}
		//Garda la info al volver  al menu
		GameDataSingleton.GetInstance.SaveData();
		
	}

}
