/*
 * Runs the character shop screen by copying ownership flags held in GameDataSingleton into overlay
 * sprites, purchase and select buttons, price labels, and the unlock-all and remove-ads buttons.
 * Update polls the focused character and redraws the buttons when it changes. The purchase, unlock
 * and refund methods change the shared flags and coin total, redraw the affected widgets, then
 * call SaveData. On iOS or Android, real-money purchases go through the store bridge with one
 * product identifier per character, and on other platforms the unlock runs at once. A character
 * number indexes charactersPrice, charactersBlackSprite and the ownership flags.
 */
using UnityEngine;

public class ShopView : View
{
    /// <summary>
    /// Shows TotalCoins; it is written on enable and after a coin purchase, not every frame.
    /// </summary>
    [Header("Propiedades de DropDownView")]
    public UILabel currentCoinsLabel;

    [Header("Precio de los personajes")]
    public int[] charactersPrice = null;
    /// <summary>
    /// Receives the store price string from GetPrice for the focused character each time
    /// CheckIfCharEnabled runs.
    /// </summary>
    public UILabel charactersMoneyPrice;
    /// <summary>
    /// Last FocusedCharacter value this view has drawn; Update compares it with the singleton to
    /// detect focus changes.
    /// </summary>
    private int focusedChar;

    /// <summary>
    /// One overlay per character number, shown while that character is not owned;
    /// UpdateBlackSprites handles indices 0 to 11 and leaves any later entry as it is.
    /// </summary>
    [Header("Sprite negro de los personajes")]
    public UISprite[] charactersBlackSprite;

    [Header("Botones de las compras")]
    public UIButton coinPurchaseButton;
    /// <summary>
    /// Shows the coin price of the focused character, written by DisableCharacter.
    /// </summary>
    public UILabel coinPurchaseLabel;
    /// <summary>
    /// Default color given to the coin button when TotalCoins is below the focused character's
    /// price.
    /// </summary>
    public Color purchaseColorButton_Disabled;
    /// <summary>
    /// Cached in OnEnable and turned on or off together with the coin button in DisableCharacter.
    /// </summary>
    private UIPlayTween coinPurchasePlayTween;
    public UIButton moneyPurchaseButton;
    /// <summary>
    /// For an owned character, EnableCharacter shows this button when the character is not selected
    /// and selectedCharButton when it is, so only one of the two is visible.
    /// </summary>
    public UIButton selectCharButton;
    public UISprite selectedCharButton;

    [Header("Botones unlockAll & removeAds")]
    public UIButton unlockAllButton;
    public UIButton removeAdsButton;
    /// <summary>
    /// Default color for the unlock-all and remove-ads buttons once their purchase is recorded.
    /// </summary>
    public Color disabledButtons;

    [Header("Buttons audio")]
    public AudioClip unlockCharacterAudio;

    /// <summary>
    /// Built once in Awake and reused for every post from SelectCharacter.
    /// </summary>
    private Notification OnCharacterSelected;


    protected override void Awake()
    {
        base.Awake();

        // Registering in the singleton lets code that only holds GameDataSingleton reach this
        // view.
        GameDataSingleton.GetInstance.shopView = this;   // El objeto es este Script

        OnCharacterSelected = new Notification(NotificationTypes.oncharacterselected);
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Must be cached before CheckIfCharEnabled below, because DisableCharacter reads this
        // field and would fail on a null tween.
        coinPurchasePlayTween = coinPurchaseButton.GetComponent<UIPlayTween>();

        // Overlays are redrawn from the saved flags each time the shop opens.
        UpdateBlackSprites();

        // Drawing restarts from character 0; if the singleton's FocusedCharacter is different, the
        // next Update sees the mismatch and redraws for it.
        focusedChar = 0;
        CheckIfCharEnabled();

        // Uses the full check, so the unlock-all button is also disabled when all eleven
        // purchasable characters were bought one by one.
        CheckIfDisableUnlockAll();

        // Redraws the remove-ads button from the saved AreAdsRemoved flag.
        IsRemoveAdsPurchased();

        // Actualizamos las monedas actuales
        currentCoinsLabel.text = GameDataSingleton.GetInstance.TotalCoins.ToString();
    }

    private void Update()
    {
        // Redraws only on change, so the buttons are not rebuilt every frame; ownership or coin
        // changes made from other code show only after a focus change or a refresh from one of
        // this class's methods.
        if(focusedChar != GameDataSingleton.GetInstance.FocusedCharacter)
        {
            focusedChar = GameDataSingleton.GetInstance.FocusedCharacter;
            CheckIfCharEnabled();
        }
    }

    public void SetDisabledButtonColor(Color newColor)
    {
        // Only stores the color; buttons already drawn keep their old color until
        // DisableCharacter, DisableUnlockAllButton or IsRemoveAdsPurchased runs again.
        purchaseColorButton_Disabled = newColor;
        disabledButtons = newColor;
    }

    public string GetPrice(int indexCharacter)
    {
        // Three outcomes: on iOS or Android with the store loaded and connected, the localized
        // price of product 1 to 11; with the store not ready, a load is started and a dash
        // placeholder is returned; on any other platform, a fixed text.
        if (AppEventHandler.isiOSorAndroid)
        {
            if (LabCave.Bridge.IsStoreLoaded && LabCave.Bridge.IsConnected)
            {
                // Only character numbers 1 to 11 have store products; character 0 or any other
                // number gets a placeholder text.
                switch (indexCharacter)
                {
                    case 1:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character01");
                    case 2:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character02");
                    case 3:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character03");
                    case 4:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character04");
                    case 5:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character05");
                    case 6:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character06");
                    case 7:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character07");
                    case 8:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character08");
                    case 9:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character09");
                    case 10:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character10");
                    case 11:
                        return LabCave.Bridge.getProductLocalizedPrice("com.alvaro.stairheroes.character11");
                    default:
                        return "XXX";
                }
            }
            else
            {
                // The label keeps the placeholder until CheckIfCharEnabled calls GetPrice again,
                // which happens on the next focus change, selection, purchase or refund.
                LabCave.Bridge.loadStore();
                return "---";
            }
        }
        else
        {
            return "Editor";
        }
    }

    public void SelectCharacter()
    {
        // Selection is copied from the focused character without reading the ownership flags here;
        // the notification is posted through NotificationCenter for any registered observer.
        GameDataSingleton.GetInstance.SelectedCharacter = GameDataSingleton.GetInstance.FocusedCharacter;

        NotificationCenter.defaultCenter.postNotification(OnCharacterSelected);

        // Redraw swaps the select button for the selected indicator, because SelectedCharacter now
        // equals focusedChar.
        CheckIfCharEnabled();
    }

    public void PurchaseCharacterWithGameCoins()
    {
        // Sets both the ownership flag and the in-game purchase flag; UnlockCharacter, by
        // contrast, leaves the in-game purchase flag unchanged.
        switch (GameDataSingleton.GetInstance.FocusedCharacter)
        {
            case 1:
                GameDataSingleton.GetInstance.HaveCharacter01 = 1;
                GameDataSingleton.GetInstance.Char01InGamePurchased = 1;
                break;
            case 2:
                GameDataSingleton.GetInstance.HaveCharacter02 = 1;
                GameDataSingleton.GetInstance.Char02InGamePurchased = 1;
                break;
            case 3:
                GameDataSingleton.GetInstance.HaveCharacter03 = 1;
                GameDataSingleton.GetInstance.Char03InGamePurchased = 1;
                break;
            case 4:
                GameDataSingleton.GetInstance.HaveCharacter04 = 1;
                GameDataSingleton.GetInstance.Char04InGamePurchased = 1;
                break;
            case 5:
                GameDataSingleton.GetInstance.HaveCharacter05 = 1;
                GameDataSingleton.GetInstance.Char05InGamePurchased = 1;
                break;
            case 6:
                GameDataSingleton.GetInstance.HaveCharacter06 = 1;
                GameDataSingleton.GetInstance.Char06InGamePurchased = 1;
                break;
            case 7:
                GameDataSingleton.GetInstance.HaveCharacter07 = 1;
                GameDataSingleton.GetInstance.Char07InGamePurchased = 1;
                break;
            case 8:
                GameDataSingleton.GetInstance.HaveCharacter08 = 1;
                GameDataSingleton.GetInstance.Char08InGamePurchased = 1;
                break;
            case 9:
                GameDataSingleton.GetInstance.HaveCharacter09 = 1;
                GameDataSingleton.GetInstance.Char09InGamePurchased = 1;
                break;
            case 10:
                GameDataSingleton.GetInstance.HaveCharacter10 = 1;
                GameDataSingleton.GetInstance.Char10InGamePurchased = 1;
                break;
            case 11:
                GameDataSingleton.GetInstance.HaveCharacter11 = 1;
                GameDataSingleton.GetInstance.Char11InGamePurchased = 1;
                break;
        }

        // Actualizamos los estados negros del personaje
        UpdateBlackSprites();

        // Habilitamos el botón
        CheckIfCharEnabled();

        // Activamos o no el boton de unlockall
        CheckIfDisableUnlockAll();

        // Price is read with the same FocusedCharacter index; for example 1200 coins and a price
        // of 500 leave 700, which the label then shows. DisableCharacter enables the coin button
        // only when TotalCoins is at least that price.
        GameDataSingleton.GetInstance.TotalCoins -= charactersPrice[GameDataSingleton.GetInstance.FocusedCharacter];
        currentCoinsLabel.text = GameDataSingleton.GetInstance.TotalCoins.ToString();


        // Same unlock sound as UnlockCharacter, UnlockAllCharacters and RemoveAds.
        GameDataSingleton.GetInstance.audioManager.Play(unlockCharacterAudio, Vector3.zero, false);

        // Called last, after the flags and the coin total have both changed.
        GameDataSingleton.GetInstance.SaveData();
    }

    // Actualiza los botones de los personajes
    private void CheckIfCharEnabled()
    {
        // Store price label is refreshed first, then the focused character's ownership flag picks
        // one of two layouts: for example focusedChar 3 with HaveCharacter03 == 1 gives the select
        // layout, any other value gives the purchase layout.
        charactersMoneyPrice.text = GetPrice(focusedChar);

        // A focusedChar outside 0 to 11 matches no case and leaves the buttons in their previous
        // state.
        switch (focusedChar)
        {
            case 0:
                if(GameDataSingleton.GetInstance.HaveCharacter00 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 1:
                if (GameDataSingleton.GetInstance.HaveCharacter01 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 2:
                if (GameDataSingleton.GetInstance.HaveCharacter02 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 3:
                if (GameDataSingleton.GetInstance.HaveCharacter03 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 4:
                if (GameDataSingleton.GetInstance.HaveCharacter04 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 5:
                if (GameDataSingleton.GetInstance.HaveCharacter05 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 6:
                if (GameDataSingleton.GetInstance.HaveCharacter06 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 7:
                if (GameDataSingleton.GetInstance.HaveCharacter07 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 8:
                if (GameDataSingleton.GetInstance.HaveCharacter08 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 9:
                if (GameDataSingleton.GetInstance.HaveCharacter09 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 10:
                if (GameDataSingleton.GetInstance.HaveCharacter10 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;

            case 11:
                if (GameDataSingleton.GetInstance.HaveCharacter11 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
        }
    }

    private void EnableCharacter()
    {
        // Compares with the singleton's SelectedCharacter, so right after SelectCharacter the
        // focused character shows the selected indicator.
        if(GameDataSingleton.GetInstance.SelectedCharacter == focusedChar)
        {
            selectedCharButton.gameObject.SetActive(true);
            selectCharButton.gameObject.SetActive(false);
        }
        else
        {
            selectedCharButton.gameObject.SetActive(false);
            selectCharButton.gameObject.SetActive(true);
        }
        // Both purchase buttons are hidden for an owned character.
        coinPurchaseButton.gameObject.SetActive(false);
        moneyPurchaseButton.gameObject.SetActive(false);
    }

    private void DisableCharacter()
    {
        // Affordability uses >=, so exactly enough coins is enough: with 500 coins and a price of
        // 500 the button is enabled, with 499 it takes the disabled color and its button and tween
        // components are turned off.
        if(GameDataSingleton.GetInstance.TotalCoins >= charactersPrice[focusedChar])
        {
            // Enabled look reuses the button's own hover color as its default color.
            coinPurchaseButton.defaultColor = coinPurchaseButton.hover;
            coinPurchaseButton.enabled = true;
            coinPurchasePlayTween.enabled = true;
        }
        else
        {
            coinPurchaseButton.defaultColor = purchaseColorButton_Disabled;
            coinPurchaseButton.enabled = false;
            coinPurchasePlayTween.enabled = false;
        }
        // Coin price label is written whether or not the player can afford it.
        coinPurchaseLabel.text = charactersPrice[focusedChar].ToString();
        coinPurchaseButton.gameObject.SetActive(true);

        // Money button is shown in both cases, since it does not depend on TotalCoins.
        moneyPurchaseButton.gameObject.SetActive(true);

        // Unowned characters show neither the select button nor the selected indicator.
        selectCharButton.gameObject.SetActive(false);
        selectedCharButton.gameObject.SetActive(false);
    }

    private void UpdateBlackSprites()
    {
        // Loops over the sprite array, so a shorter array covers fewer characters; index i is
        // treated as character number i, and an owned character's overlay is hidden.
        for(int i = 0; i < charactersBlackSprite.Length; i++)
        {
            switch (i)
            {
                case 0:
                    if (GameDataSingleton.GetInstance.HaveCharacter00 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 1:
                    if (GameDataSingleton.GetInstance.HaveCharacter01 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 2:
                    if (GameDataSingleton.GetInstance.HaveCharacter02 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 3:
                    if (GameDataSingleton.GetInstance.HaveCharacter03 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 4:
                    if (GameDataSingleton.GetInstance.HaveCharacter04 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 5:
                    if (GameDataSingleton.GetInstance.HaveCharacter05 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 6:
                    if (GameDataSingleton.GetInstance.HaveCharacter06 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 7:
                    if (GameDataSingleton.GetInstance.HaveCharacter07 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 8:
                    if (GameDataSingleton.GetInstance.HaveCharacter08 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 9:
                    if (GameDataSingleton.GetInstance.HaveCharacter09 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 10:
                    if (GameDataSingleton.GetInstance.HaveCharacter10 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;

                case 11:
                    if (GameDataSingleton.GetInstance.HaveCharacter11 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
            }
        }
    }

    public void UnlockCharacter(int characterNumber)
    {
        // Grants ownership only; unlike the coin purchase it changes neither the in-game purchase
        // flag nor TotalCoins. A number outside 1 to 11 changes no flag but still redraws, plays
        // the sound and saves.
        switch (characterNumber)
        {
            case 1:
                GameDataSingleton.GetInstance.HaveCharacter01 = 1;
                break;
            case 2:
                GameDataSingleton.GetInstance.HaveCharacter02 = 1;
                break;
            case 3:
                GameDataSingleton.GetInstance.HaveCharacter03 = 1;
                break;
            case 4:
                GameDataSingleton.GetInstance.HaveCharacter04 = 1;
                break;
            case 5:
                GameDataSingleton.GetInstance.HaveCharacter05 = 1;
                break;
            case 6:
                GameDataSingleton.GetInstance.HaveCharacter06 = 1;
                break;
            case 7:
                GameDataSingleton.GetInstance.HaveCharacter07 = 1;
                break;
            case 8:
                GameDataSingleton.GetInstance.HaveCharacter08 = 1;
                break;
            case 9:
                GameDataSingleton.GetInstance.HaveCharacter09 = 1;
                break;
            case 10:
                GameDataSingleton.GetInstance.HaveCharacter10 = 1;
                break;
            case 11:
                GameDataSingleton.GetInstance.HaveCharacter11 = 1;
                break;
        }

        // Actualizamos los estados negros del personaje
        UpdateBlackSprites();

        // Habilitamos el botón
        CheckIfCharEnabled();

        // Activamos o no el boton de unlockall
        CheckIfDisableUnlockAll();

        // Plays only on unlock; RefundCharacter has no sound.
        GameDataSingleton.GetInstance.audioManager.Play(unlockCharacterAudio, Vector3.zero, false);

        // Called after the redraw, with the new flag already set.
        GameDataSingleton.GetInstance.SaveData();
    }

    /// <summary>
    /// Revokes ownership after a store refund. The CharNNInGamePurchased flag and SelectedCharacter
    /// are not changed, so a refunded character can stay selected.
    /// </summary>
    public void RefundCharacter(int characterNumber)
    {
        Debug.Log("Estamos haciendo un refund del character: " + characterNumber);
        // Only the flag is cleared; the redraw after it brings back the overlay, shows the
        // purchase buttons if this character is focused, and re-enables unlock-all unless
        // AllCharsUnlocked is 1.
        switch (characterNumber)
        {
            case 1:
                GameDataSingleton.GetInstance.HaveCharacter01 = 0;
                break;
            case 2:
                GameDataSingleton.GetInstance.HaveCharacter02 = 0;
                break;
            case 3:
                GameDataSingleton.GetInstance.HaveCharacter03 = 0;
                break;
            case 4:
                GameDataSingleton.GetInstance.HaveCharacter04 = 0;
                break;
            case 5:
                GameDataSingleton.GetInstance.HaveCharacter05 = 0;
                break;
            case 6:
                GameDataSingleton.GetInstance.HaveCharacter06 = 0;
                break;
            case 7:
                GameDataSingleton.GetInstance.HaveCharacter07 = 0;
                break;
            case 8:
                GameDataSingleton.GetInstance.HaveCharacter08 = 0;
                break;
            case 9:
                GameDataSingleton.GetInstance.HaveCharacter09 = 0;
                break;
            case 10:
                GameDataSingleton.GetInstance.HaveCharacter10 = 0;
                break;
            case 11:
                GameDataSingleton.GetInstance.HaveCharacter11 = 0;
                break;
        }

        // Actualizamos los estados negros del personaje
        UpdateBlackSprites();

        // Habilitamos el botón
        CheckIfCharEnabled();

        // Activamos o no el boton de unlockall
        CheckIfDisableUnlockAll();

        // Stores the cleared ownership flag.
        GameDataSingleton.GetInstance.SaveData();
    }

    public void TryPurchaseCharacterWithMoney()
    {
        // On iOS or Android this method only sends a store request and changes no ownership flag;
        // on other platforms UnlockCharacter grants the focused character at once.
        if (AppEventHandler.isiOSorAndroid)
        {
            CharacterBuyRequest(GameDataSingleton.GetInstance.FocusedCharacter);
        }
        else
        {
            UnlockCharacter(GameDataSingleton.GetInstance.FocusedCharacter);
        }
    }

    private void CharacterBuyRequest(int characterNumber)
    {
        // Sets PlayerBuying in the singleton before the store request; each character number 1 to
        // 11 maps to its own product identifier, and other numbers start no request.
        GameDataSingleton.GetInstance.PlayerBuying = true;

        switch (characterNumber)
        {
            case 1:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character01");
                break;
            case 2:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character02");
                break;
            case 3:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character03");
                break;
            case 4:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character04");
                break;
            case 5:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character05");
                break;
            case 6:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character06");
                break;
            case 7:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character07");
                break;
            case 8:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character08");
                break;
            case 9:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character09");
                break;
            case 10:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character10");
                break;
            case 11:
                LabCave.Bridge.buyProduct("com.alvaro.stairheroes.character11");
                break;
        }
    }

    public void TryToUnlockAllCharacters()
    {
        // Same platform split as TryPurchaseCharacterWithMoney, with a single product covering all
        // characters.
        if (AppEventHandler.isiOSorAndroid)
        {
            GameDataSingleton.GetInstance.PlayerBuying = true;
            LabCave.Bridge.buyProduct("com.alvaro.stairheroes.unlockall");
        }
        else
        {
            UnlockAllCharacters();
        }
    }

    public void UnlockAllCharacters()
    {
        // AllCharsUnlocked is the flag IsUnlockAllPurchased reads, so it is set before the redraw;
        // HaveCharacter00 and the in-game purchase flags are left unchanged.
        GameDataSingleton.GetInstance.AllCharsUnlocked = 1;

        GameDataSingleton.GetInstance.HaveCharacter01 = 1;
        GameDataSingleton.GetInstance.HaveCharacter02 = 1;
        GameDataSingleton.GetInstance.HaveCharacter03 = 1;
        GameDataSingleton.GetInstance.HaveCharacter04 = 1;
        GameDataSingleton.GetInstance.HaveCharacter05 = 1;
        GameDataSingleton.GetInstance.HaveCharacter06 = 1;
        GameDataSingleton.GetInstance.HaveCharacter07 = 1;
        GameDataSingleton.GetInstance.HaveCharacter08 = 1;
        GameDataSingleton.GetInstance.HaveCharacter09 = 1;
        GameDataSingleton.GetInstance.HaveCharacter10 = 1;
        GameDataSingleton.GetInstance.HaveCharacter11 = 1;

        // Every overlay for characters 1 to 11 is hidden now that all their flags are 1.
        UpdateBlackSprites();
        CheckIfCharEnabled();
        // Uses IsUnlockAllPurchased, which looks only at AllCharsUnlocked, rather than the
        // per-character check in CheckIfDisableUnlockAll.
        IsUnlockAllPurchased();

        GameDataSingleton.GetInstance.audioManager.Play(unlockCharacterAudio, Vector3.zero, false);

        GameDataSingleton.GetInstance.SaveData();
    }

    /// <summary>
    /// Clears every ownership flag 1..11, including characters bought separately with coins or
    /// money, and refreshes the sprites, the character buttons and the unlock-all button.
    /// </summary>
    public void RefundUnlockAllCharacters()
    {
        // Clearing this flag lets IsUnlockAllPurchased below re-enable the button; HaveCharacter00
        // stays as it was.
        GameDataSingleton.GetInstance.AllCharsUnlocked = 0;

        GameDataSingleton.GetInstance.HaveCharacter01 = 0;
        GameDataSingleton.GetInstance.HaveCharacter02 = 0;
        GameDataSingleton.GetInstance.HaveCharacter03 = 0;
        GameDataSingleton.GetInstance.HaveCharacter04 = 0;
        GameDataSingleton.GetInstance.HaveCharacter05 = 0;
        GameDataSingleton.GetInstance.HaveCharacter06 = 0;
        GameDataSingleton.GetInstance.HaveCharacter07 = 0;
        GameDataSingleton.GetInstance.HaveCharacter08 = 0;
        GameDataSingleton.GetInstance.HaveCharacter09 = 0;
        GameDataSingleton.GetInstance.HaveCharacter10 = 0;
        GameDataSingleton.GetInstance.HaveCharacter11 = 0;

        UpdateBlackSprites();
        CheckIfCharEnabled();
        IsUnlockAllPurchased();

        GameDataSingleton.GetInstance.SaveData();
    }

    private void IsUnlockAllPurchased()
    {
        // Any value other than 1 counts as not purchased and re-enables the button.
        if(GameDataSingleton.GetInstance.AllCharsUnlocked == 1)
        {
            DisableUnlockAllButton();
        }
        else
        {
            EnableUnlockAllButton();
        }
    }

    private void DisableUnlockAllButton()
    {
        // Disabled state sets the disabled color as default and turns off both the UIButton and
        // the object's UIPlayTween; EnableUnlockAllButton reverses all three.
        unlockAllButton.defaultColor = disabledButtons;
        unlockAllButton.enabled = false;
        unlockAllButton.GetComponent<UIPlayTween>().enabled = false;
    }

    private void EnableUnlockAllButton()
    {
        // Enabled look reuses the button's hover color as default, as for the coin and remove-ads
        // buttons.
        unlockAllButton.defaultColor = unlockAllButton.hover;
        unlockAllButton.enabled = true;
        unlockAllButton.GetComponent<UIPlayTween>().enabled = true;
    }

    private void CheckIfDisableUnlockAll()
    {
        // Disables the button when the bundle flag is set or when all eleven purchasable
        // characters are owned individually; HaveCharacter00 is not tested. For example owning 1
        // to 10 with AllCharsUnlocked 0 keeps the button enabled.
        if (GameDataSingleton.GetInstance.AllCharsUnlocked == 1 ||
            (GameDataSingleton.GetInstance.HaveCharacter01 == 1 && GameDataSingleton.GetInstance.HaveCharacter02 == 1 && GameDataSingleton.GetInstance.HaveCharacter03 == 1 &&
             GameDataSingleton.GetInstance.HaveCharacter04 == 1 && GameDataSingleton.GetInstance.HaveCharacter05 == 1 && GameDataSingleton.GetInstance.HaveCharacter06 == 1 &&
             GameDataSingleton.GetInstance.HaveCharacter07 == 1 && GameDataSingleton.GetInstance.HaveCharacter08 == 1 && GameDataSingleton.GetInstance.HaveCharacter09 == 1 &&
             GameDataSingleton.GetInstance.HaveCharacter10 == 1 && GameDataSingleton.GetInstance.HaveCharacter11 == 1))
        {
            DisableUnlockAllButton();
        }
        else
        {
            EnableUnlockAllButton();
        }
    }

    public void TryToRemoveAds()
    {
        // Same platform split: a store request on iOS or Android, otherwise RemoveAds runs at
        // once.
        if (AppEventHandler.isiOSorAndroid)
        {
            GameDataSingleton.GetInstance.PlayerBuying = true;
            LabCave.Bridge.buyProduct("com.alvaro.stairheroes.noads");
        }
        else
        {
            RemoveAds();
        }
    }

    public void RemoveAds()
    {
        // Flag is set before IsRemoveAdsPurchased so the button redraws as disabled.
        GameDataSingleton.GetInstance.AreAdsRemoved = 1;
        GameDataSingleton.GetInstance.audioManager.Play(unlockCharacterAudio, Vector3.zero, false);
        IsRemoveAdsPurchased();
        GameDataSingleton.GetInstance.SaveData();
    }

    public void RefundRemoveAds()
    {
        // Clearing the flag makes IsRemoveAdsPurchased re-enable the button; unlike RemoveAds, no
        // sound is played.
        GameDataSingleton.GetInstance.AreAdsRemoved = 0;
        IsRemoveAdsPurchased();
        GameDataSingleton.GetInstance.SaveData();
    }

    private void IsRemoveAdsPurchased()
    {
        // Any value other than 1 counts as not purchased and leaves the button usable, with its
        // hover color as default.
        if (GameDataSingleton.GetInstance.AreAdsRemoved == 1)
        {
            removeAdsButton.defaultColor = disabledButtons;
            removeAdsButton.enabled = false;
            removeAdsButton.GetComponent<UIPlayTween>().enabled = false;
        }
        else
        {
            removeAdsButton.defaultColor = removeAdsButton.hover;
            removeAdsButton.enabled = true;
            removeAdsButton.GetComponent<UIPlayTween>().enabled = true;
        }
    }
}
