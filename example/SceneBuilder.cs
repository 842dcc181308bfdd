/*
 * Creates every object of the game's scene in code, adds the game's own components to them and
 * fills their fields, then builds the UI from the same objects. Small helpers each create one
 * object or component and return it, so callers can keep wiring fields on the result. Objects
 * meant to be copied at run time are built like any other and then passed to Host.MakePrefab;
 * controllers and pools keep references to components on them. Build runs once per start, before
 * Host.LoadScene; the static materials cache persists across calls.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;

// Builds the game's scene (../shared/scene.md) from the game's real classes and wires the fields
// as the scene file would. Art is a blank placeholder sprite; every clip is AudioClip.Create with a
// length.
public static class SceneBuilder
{
	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to the parent. z is always
	/// 0, and the cameras change it afterwards.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Clips are mono at 44100 samples per second with the sample count truncated: 0.3 s gives
		// 13230 samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static SpriteRenderer Renderer(GameObject go, string sprite)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(sprite);
		return r;
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<UISprite>();
	}

	static UIButton Button(string name, Transform parent, EventDelegate.Callback onClick)
	{
		UIButton button = Make(name, parent).AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(onClick));
		return button;
	}

	/// <summary>
	/// Only the duration is set here; callers set from and to as each tween needs.
	/// </summary>
	static T Tween<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		return tween;
	}

	static TweenScale ScaleTween(GameObject go, Vector3 from, Vector3 to, float duration)
	{
		TweenScale tween = Tween<TweenScale>(go, duration);
		tween.from = from;
		tween.to = to;
		return tween;
	}

	static ParticleSystem Particles(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<ParticleSystem>();
	}

	static CognitiveStepStair Step(CognitiveStepStair.objectType upperLeft, CognitiveStepStair.objectType upperRight,
		CognitiveStepStair.objectType downLeft, CognitiveStepStair.objectType downRight)
	{
		// The four fields are the quadrants of one stair step, passed in the order upper left,
		// upper right, down left, down right.
		return new CognitiveStepStair { upperLeft = upperLeft, upperRight = upperRight, downLeft = downLeft, downRight = downRight };
	}

	public static void Build()
	{
		// These short aliases keep the pattern tables below readable. enemy is the static enemy
		// and walker the dynamic one.
		const CognitiveStepStair.objectType none = CognitiveStepStair.objectType.none;
		const CognitiveStepStair.objectType coin = CognitiveStepStair.objectType.coin;
		const CognitiveStepStair.objectType enemy = CognitiveStepStair.objectType.staticEnemy;
		const CognitiveStepStair.objectType walker = CognitiveStepStair.objectType.dynamicEnemy;
		const CognitiveStepStair.objectType cone = CognitiveStepStair.objectType.cone;

		// ---------- cameras ----------
		GameObject gameplayCamera = Make("GameplayCamera", null, 0, 0);
		// Both cameras sit at z -10, in front of every object Make places at z 0.
		gameplayCamera.transform.localPosition = new Vector3(0, 0, -10);
		gameplayCamera.AddComponent<Camera>().orthographicSize = 8;
		gameplayCamera.AddComponent<GamePlayScreen>();
		CameraShake shake = gameplayCamera.AddComponent<CameraShake>();
		shake.maxDisplacement = new Vector2(0.2f, 0.1f);
		shake.speedDisplacement = new Vector2(6, 3);
		shake.shakeDuration = 0.3f;
		shake.shakeClip = Clip("shake", 0.3f);

		GameObject uiCamera = Make("UICamera");
		uiCamera.transform.localPosition = new Vector3(0, 0, -10);
		// The MainCamera tag makes this UI camera Camera.main, which the drag command uses to turn
		// screen pixels into world units.
		uiCamera.tag = "MainCamera";
		uiCamera.AddComponent<Camera>().orthographicSize = 8;

		// ---------- the world ----------
		GameObject foreground = Make("Foreground");
		SpriteRenderer foregroundRenderer = Renderer(foreground, "foreground");
		// The foreground fade starts from alpha 0 over 0.5 s. The same tween is handed to the
		// gameplay logic as foregroundSprite.
		TweenAlpha foregroundFade = Tween<TweenAlpha>(foreground, 0.5f);
		foregroundFade.from = 0;

		GameObject logic = Make("GameLogic");
		Stairs_GPLogic gpLogic = logic.AddComponent<Stairs_GPLogic>();
		gpLogic.timeToShowScoreView = 1.5f;
		gpLogic.loseGameAClip = Clip("lose", 1);
		// The foreground renderer created above is also handed to the theme manager later, so the
		// gameplay fade and the theme colour act on one sprite.
		gpLogic.foregroundSprite = foregroundFade;
		gpLogic.freeGiftView = ViewManager.ViewNames.surprisebox_viewbanner;
		gpLogic.shopView = ViewManager.ViewNames.shop_viewbanner;
		logic.AddComponent<InputController>().timeToReact = 0.15f;

		GameObject audio = Make("Audio");
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		audioManager.sourceMusicVolume = 1;
		AudioSource music = audio.AddComponent<AudioSource>();
		music.clip = Clip("music", 60);
		music.loop = true;

		Make("FreeGift").AddComponent<FreeGiftManager>().timeBetweenNextGift = new[] { 0, 120, 600 };
		Make("AppEventHandler").AddComponent<AppEventHandler>();

		GameObject record = Make("Record");
		RecordScoreController recordScore = record.AddComponent<RecordScoreController>();
		// At the start the steps on screen are numbered 0 to 15 (the hero stands on the sixth of 21);
		// the marker (best + 1) and the two empty steps on each side must fall on recycled steps.
		recordScore.minScoreToRecord = 18;
		recordScore.recordScoreSound = Clip("record", 1.5f);
		// Two particle systems, sparks and stars, are children of Record and are played through
		// the controller's array.
		recordScore.recordScorePSystem = new[] { Particles("RecordSparks", record.transform), Particles("RecordStars", record.transform) };
		// The banner starts at local y 10 and tweens from y 10 to y 5 over 0.5 s, relative to
		// Record.
		TweenPosition recordBanner = Tween<TweenPosition>(Make("RecordBanner", record.transform, 0, 10), 0.5f);
		recordBanner.from = new Vector3(0, 10, 0);
		recordBanner.to = new Vector3(0, 5, 0);
		recordScore.positionTween = recordBanner;

		// Prefabs of the stairs: kept outside the scene, copied by Instantiate.
		GameObject stepPrefab = Make("StairStep");
		StairStep step = stepPrefab.AddComponent<StairStep>();
		Renderer(stepPrefab, "step");
		// Each step has two path points 0.75 units either side of its centre. Each one names the
		// other as its sidePoint, and only the left one is marked leftSide.
		PathPoint left = Make("LeftPP", stepPrefab.transform, -0.75f, 0).AddComponent<PathPoint>();
		PathPoint right = Make("RightPP", stepPrefab.transform, 0.75f, 0).AddComponent<PathPoint>();
		left.leftSide = true;
		left.sidePoint = right;
		right.sidePoint = left;
		step.leftPP = left;
		step.rightPP = right;
		// The end point is one unit below the step's centre.
		step.endPoint = Make("EndPoint", stepPrefab.transform, 0, -1).transform;
		// MakePrefab is called only after all children and fields are in place, so copies made by
		// Instantiate carry the whole step.
		Host.MakePrefab(stepPrefab);

		GameObject coinPrefab = Make("Coin");
		Coin coinScript = coinPrefab.AddComponent<Coin>();
		coinScript.pObjectType = PlaceableObject.PlacebleObjectType.Coin;
		coinScript.coinSound = Clip("coin", 0.4f);
		coinScript.audioVolume = 1;
		CoinMovement coinMovement = coinPrefab.AddComponent<CoinMovement>();
		coinMovement.maxMovement = 0.2f;
		coinMovement.speedMovement = 0.5f;
		Renderer(coinPrefab, "coin");
		GameObject coinBurst = Make("CoinParticle", coinPrefab.transform);
		// The burst is a child object that carries both CoinParticle and a ParticleSystem.
		coinScript.partSystem = coinBurst.AddComponent<CoinParticle>();
		coinBurst.AddComponent<ParticleSystem>();
		Host.MakePrefab(coinPrefab);

		GameObject staticPrefab = Make("StaticEnemy");
		// Static and dynamic enemies share the Enemy type, while cones get their own Cone type.
		staticPrefab.AddComponent<StaticEnemy>().pObjectType = PlaceableObject.PlacebleObjectType.Enemy;
		Renderer(staticPrefab, "static-enemy");
		Host.MakePrefab(staticPrefab);

		GameObject conePrefab = Make("Cone");
		conePrefab.AddComponent<ConeStaticEnemy>().pObjectType = PlaceableObject.PlacebleObjectType.Cone;
		Renderer(conePrefab, "cone");
		Host.MakePrefab(conePrefab);

		GameObject walkerPrefab = Make("DynamicEnemy");
		DynamicEnemy walkerScript = walkerPrefab.AddComponent<DynamicEnemy>();
		walkerScript.pObjectType = PlaceableObject.PlacebleObjectType.Enemy;
		walkerScript.timeBetweenMov = 0.2f;
		walkerScript.forwardMovingTime = 0.15f;
		walkerScript.sideMovingTime = 0.15f;
		// The walker squashes from (1.1, 0.9) back to normal scale in 0.15 s, the same as its
		// forwardMovingTime.
		ScaleTween(walkerPrefab, new Vector3(1.1f, 0.9f, 1), Vector3.one, 0.15f);
		Renderer(walkerPrefab, "dynamic-enemy");
		Host.MakePrefab(walkerPrefab);

		GameObject markerPrefab = Make("StepMarker");
		// The marker's particle system sits on the marker's own object rather than on a child.
		StairStepHighScore marker = markerPrefab.AddComponent<StairStepHighScore>();
		marker.particleSystemSS = markerPrefab.AddComponent<ParticleSystem>();
		Host.MakePrefab(markerPrefab);

		// The cube prefab is an empty object; only its transform is used, as the stairs
		// controller's cubeStep.
		GameObject cubePrefab = Make("Cube");
		Host.MakePrefab(cubePrefab);

		// The stairs sit at y -12, so InitPoint is at world y -12 and FinishPoint one unit higher,
		// at y -11.
		GameObject stairs = Make("Stairs", null, 0, -12);
		StairsController stairsController = stairs.AddComponent<StairsController>();
		stairsController.initPointStep = Make("InitPoint", stairs.transform, 0, 0).transform;
		stairsController.finishPointStep = Make("FinishPoint", stairs.transform, 0, 1).transform;
		stairsController.cubeStep = cubePrefab.transform;
		stairsController.stairStepPrefab = step;
		stairsController.stairStepsCount = 20;
		stairsController.upperMaxDist = 1;
		stairsController.stairSpeed = 1;
		// The record marker prefab goes to the stairs controller, while Record keeps the score
		// threshold, sound and banner.
		stairsController.scoreStepStair = marker;
		CognitiveFlow cognitiveFlow = stairs.AddComponent<CognitiveFlow>();
		// The text mesh that CognitiveFlow writes to is a child of the stairs.
		cognitiveFlow.text = Make("PatternText", stairs.transform).AddComponent<TextMesh>();
		cognitiveFlow.foldersBetweenDifficult = 2;
		// Pool sizes are 20 coins, 6 static enemies, 4 walkers and 4 cones. Every enemy and coin a
		// pattern places comes from these prefabs.
		PlaceableObjectPools pools = stairs.AddComponent<PlaceableObjectPools>();
		pools.coinPrefab = coinScript;
		pools.totalCoins = 20;
		pools.staticEnemyPrefab = staticPrefab.GetComponent<StaticEnemy>();
		pools.totalStaticEnemies = 6;
		pools.dynamicEnemyPrefab = walkerScript;
		pools.totalDynamicEnemies = 4;
		pools.coneEnemyPrefab = conePrefab.GetComponent<ConeStaticEnemy>();
		pools.totalConeEnemies = 4;

		GameObject patterns = Make("Patterns", stairs.transform);
		// There are four pattern folders: two easy, one medium and one hard, with stair speeds of
		// 1, 1.3 and 1.6. Each Step lists upper left, upper right, down left and down right; for
		// example, the first easy pattern puts a coin at down left on both steps and a static
		// enemy at down right on the second.
		Folder(patterns.transform, "EasyCoins", CogPatternFolder.PatternDifficulty.easy,
			Pattern(1f, Step(none, none, coin, none), Step(none, none, coin, enemy)),
			Pattern(1f, Step(none, none, coin, none), Step(none, none, cone, coin)));
		Folder(patterns.transform, "EasyWalls", CogPatternFolder.PatternDifficulty.easy,
			Pattern(1f, Step(none, walker, coin, none), Step(none, none, coin, enemy), Step(none, none, coin, none)));
		Folder(patterns.transform, "Medium", CogPatternFolder.PatternDifficulty.medium,
			Pattern(1.3f, Step(none, walker, coin, none), Step(none, walker, none, none), Step(none, none, coin, cone), Step(none, none, coin, none)),
			Pattern(1.3f, Step(walker, none, enemy, coin), Step(none, none, none, coin), Step(none, none, cone, none), Step(none, none, none, coin)));
		Folder(patterns.transform, "Hard", CogPatternFolder.PatternDifficulty.hard,
			Pattern(1.6f, Step(walker, walker, coin, enemy), Step(none, none, none, coin), Step(none, none, none, cone), Step(none, none, coin, enemy)));

		// ---------- characters ----------
		GameObject characters = Make("Characters");
		CharactersManager charactersManager = characters.AddComponent<CharactersManager>();
		// There are 12 characters, the same count as the shop's prices, the shop's black sprites
		// and the theme manager's thematicChars.
		charactersManager.characters = new Transform[12];
		charactersManager.startPoint = characters.transform;
		// Character i is built by CharacterPrefab(i), so its name is "Character" + i with no
		// space, unlike the shop's "Character i" entries.
		for (int i = 0; i < 12; i++) charactersManager.characters[i] = CharacterPrefab(i).transform;

		// ---------- theme ----------
		GameObject theme = Make("Theme");
		ThematicManager thematicManager = theme.AddComponent<ThematicManager>();
		GameObject clouds = Make("Clouds", null, -5, 5);
		GameObject islands = Make("Islands", null, 0, -4);
		GameObject city = Make("City", null, 0, -6);
		// Local points under Clouds at (-5, 5) land at world (-5, 5), (-2, 6.5) and (1, 4).
		thematicManager.cloudPoints = new[] { Make("CloudPoint0", clouds.transform, 0, 0).transform, Make("CloudPoint1", clouds.transform, 3, 1.5f).transform, Make("CloudPoint2", clouds.transform, 6, -1).transform };
		thematicManager.islandPoints = new[] { Make("IslandPoint0", islands.transform, -3, 0).transform, Make("IslandPoint1", islands.transform, 3, 1).transform };
		thematicManager.cityPoints = new[] { Make("CityPoint0", city.transform, -2, 0).transform, Make("CityPoint1", city.transform, 2, 0).transform };
		MoveScenaryManager cloudDrift = clouds.AddComponent<MoveScenaryManager>();
		// The drift reuses the theme manager's cloudPoints array itself, so both components hold
		// the same three transforms.
		cloudDrift.objects = thematicManager.cloudPoints;
		// The direction point is one unit along x from the Clouds origin.
		cloudDrift.directionPoint = Make("CloudDirection", clouds.transform, 1, 0).transform;
		cloudDrift.moveSpeed = 0.5f;
		cloudDrift.maxDistance = 9;
		thematicManager.backGround = Renderer(Make("Background"), "background");
		thematicManager.backGround.sharedMaterial = new Material("Gradient-Background");
		thematicManager.foregroundSprite = foregroundRenderer;
		// One entry per character, cycling through the theme indices 0, 1 and 2 of the three
		// themes below.
		thematicManager.thematicChars = new[] { 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2 };
		// Sky and Sunset use the shared cloud material, while City uses its own clouds and the
		// city pattern.
		thematicManager.thematics = new[]
		{
			Theme("Sky", true, false, new Color(0.4f, 0.7f, 1f), "wind", true),
			Theme("Sunset", true, false, new Color(1f, 0.6f, 0.3f), "birds", false),
			Theme("City", false, true, new Color(0.2f, 0.2f, 0.3f), "traffic", true),
		};

		BuildUI(gpLogic, thematicManager);
	}

	/// <summary>
	/// The patterns are created at the root when the arguments are evaluated, and only then are
	/// they moved under the new folder.
	/// </summary>
	static void Folder(Transform parent, string name, CogPatternFolder.PatternDifficulty difficulty, params CognitivePattern[] patterns)
	{
		GameObject folder = Make(name, parent);
		folder.AddComponent<CogPatternFolder>().difficulty = difficulty;
		foreach (CognitivePattern pattern in patterns) pattern.transform.SetParent(folder.transform);
	}

	static CognitivePattern Pattern(float stairSpeed, params CognitiveStepStair[] steps)
	{
		// Every pattern object is named "Pattern"; it is told apart only by its folder and the
		// order of its steps.
		CognitivePattern pattern = Make("Pattern").AddComponent<CognitivePattern>();
		pattern.stairSpeed = stairSpeed;
		pattern.steps = steps;
		return pattern;
	}

	static GameObject CharacterPrefab(int index)
	{
		GameObject character = Make("Character" + index);
		CharController controller = character.AddComponent<CharController>();
		controller.pObjectType = PlaceableObject.PlacebleObjectType.Player;
		controller.forwardMovingTime = 0.15f;
		controller.sideMovingTime = 0.1f;
		controller.moveClip = Clip("step", 0.2f);
		// Each character also gets a FakeCharController with three fake movements, a CharHealth
		// and a squash tween of 0.1 s that matches sideMovingTime.
		character.AddComponent<FakeCharController>().numOfFakeMovements = 3;
		character.AddComponent<CharHealth>();
		ScaleTween(character, new Vector3(1.1f, 0.9f, 1), Vector3.one, 0.1f);
		Renderer(character, "hero-" + index);
		character.AddComponent<IsometricSpriteOrder>();
		// The ghost is a child whose renderer starts disabled. It carries the death animation,
		// which rises at speed 3 and sways 0.3 to the side.
		GameObject ghost = Make("Ghost", character.transform);
		CharDeathAnim death = ghost.AddComponent<CharDeathAnim>();
		death.speedUp = 3;
		death.speedSide = 1;
		death.maxDisplaSide = 0.3f;
		death.partSystem = Particles("GhostSmoke", ghost.transform);
		death.dotPSystem = Particles("GhostDots", ghost.transform);
		Renderer(ghost, "ghost").enabled = false;
		// MakePrefab returns the object, which Build stores as a transform in the characters
		// array.
		return Host.MakePrefab(character);
	}

	static Thematic Theme(string name, bool normalClouds, bool cityPattern, Color sky, string ambience, bool positiveLogo)
	{
		Thematic thematic = new Thematic();
		thematic.name = name;
		thematic.topBackColor = sky;
		thematic.botBackColor = Color.white;
		thematic.useNormalClouds = normalClouds;
		thematic.useCityPattern = cityPattern;
		thematic.clouds = new Transform[3];
		// With normal clouds, every theme uses the material "Clouds", so Sky and Sunset get one
		// shared Material instance through the cache. City gets "CityClouds".
		for (int i = 0; i < 3; i++) thematic.clouds[i] = ArtPrefab(name + "Cloud" + i, normalClouds ? "Clouds" : name + "Clouds");
		thematic.islands = new Transform[2];
		for (int i = 0; i < 2; i++) thematic.islands[i] = ArtPrefab(name + "Island" + i, name + "Islands");
		// The inst arrays start empty.
		thematic.instClouds = new Transform[0];
		thematic.instIslands = new Transform[0];
		thematic.stairStepSprite = new Sprite(name + "-step");
		thematic.dynamicEnemy_00 = new Sprite(name + "-walker");
		thematic.staticEnemies = new[] { new Sprite(name + "-rock"), new Sprite(name + "-crate") };
		// The foreground colour is half the sky colour with alpha 0.8: Sky's (0.4, 0.7, 1) gives
		// (0.2, 0.35, 0.5, 0.8).
		thematic.foregroundColor = new Color(sky.r * 0.5f, sky.g * 0.5f, sky.b * 0.5f, 0.8f);
		thematic.usePosLogo = positiveLogo;
		thematic.environmentClip = Clip(ambience, 20);
		return thematic;
	}

	/// <summary>
	/// The cache is keyed by material name and is static, so the entries stay for the life of the
	/// process, also across repeated Build calls.
	/// </summary>
	static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

	static Transform ArtPrefab(string name, string material)
	{
		GameObject art = Make(name);
		SpriteRenderer r = Renderer(art, name);
		// The first request for a name creates the Material; later requests reuse it, so every
		// renderer given the same name shares one instance.
		if (!materials.ContainsKey(material)) materials[material] = new Material(material);
		r.sharedMaterial = materials[material];
		// The art object itself becomes the prefab; its transform is what the theme stores.
		return Host.MakePrefab(art).transform;
	}

	// ---------- the UI ----------
	static void BuildUI(Stairs_GPLogic gpLogic, ThematicManager theme)
	{
		GameObject root = Make("UI Root");
		// The view manager and the buttons controller share the root. The views are children of
		// Views, the manager's rootFolder, and the first view shown is the main menu.
		ViewManager viewManager = root.AddComponent<ViewManager>();
		ButtonsController buttons = root.AddComponent<ButtonsController>();
		GameObject fade = Make("Fade", root.transform);
		fade.AddComponent<UIPanel>();
		// The Fade object carries a UIPanel next to FadeInOut, with a 1 s fade in.
		fade.AddComponent<FadeInOut>().fadeInDuration = 1;
		GameObject views = Make("Views", root.transform);
		viewManager.firstView = ViewManager.ViewNames.mainmenu;
		viewManager.rootFolder = views;
		Transform v = views.transform;

		// Main menu
		GameObject mainMenu = Make("MainMenu", v);
		MainMenuView mainMenuView = View<MainMenuView>(mainMenu, ViewManager.ViewNames.mainmenu);
		mainMenuView.currentCoins = Label("MenuCoinsLabel", mainMenu.transform);
		mainMenuView.mediaMessage = new[] { "Come and run down the endless stairs with me!", "How far down can you go? Try the endless stairs!" };
		mainMenu.AddComponent<MainMenuInputController>();
		// The lambda captures the buttons controller built above, so clicking Shop asks it to
		// activate the shop view.
		ClickPulse(Button("ShopButton", mainMenu.transform, () => buttons.ActivateView(ViewManager.ViewNames.shop)).gameObject);
		ClickPulse(Button("ShareButton", mainMenu.transform, mainMenuView.ShareMedia).gameObject);
		UISprite positiveLogo = Sprite("PositiveLogo", mainMenu.transform);
		UISprite negativeLogo = Sprite("NegativeLogo", mainMenu.transform);
		ShineAnimation shine = Make("Shine", mainMenu.transform, -3, 4).AddComponent<ShineAnimation>();
		shine.displacement = new Vector3(6, 0, 0);
		shine.displacementSpeed = 3;
		shine.disabledTime = 2;
		// Both logos go to the theme manager; each theme's positiveLogo flag is set in Theme.
		theme.positiveLogo = positiveLogo;
		theme.negativeLogo = negativeLogo;

		// Gameplay
		GameObject gameplay = Make("GamePlay", v);
		GamePlayView gamePlayView = View<GamePlayView>(gameplay, ViewManager.ViewNames.gameplay);
		gamePlayView.gamePlayLogic = gpLogic;
		gamePlayView.scorePoint = Label("ScoreLabel", gameplay.transform);
		gamePlayView.coinsPicked = Label("CoinsPickedLabel", gameplay.transform);
		gamePlayView.numberOfTimesTut = 2;
		gamePlayView.tapsToQuit = 3;
		// Three hint sprites in this order: tap, slide right, slide left.
		gamePlayView.tutSprites = new[] { Sprite("TapHint", gameplay.transform).gameObject, Sprite("SlideRightHint", gameplay.transform).gameObject, Sprite("SlideLeftHint", gameplay.transform).gameObject };
		gamePlayView.nextDefaultView = ViewManager.ViewNames.score;
		CloseViewFork forks = gameplay.AddComponent<CloseViewFork>();
		GiftBannerFork giftFork = gameplay.AddComponent<GiftBannerFork>();
		giftFork.NextView = ViewManager.ViewNames.surprisebox_viewbanner;
		BuyCharBannerFork shopFork = gameplay.AddComponent<BuyCharBannerFork>();
		shopFork.NextView = ViewManager.ViewNames.shop_viewbanner;
		// The close fork on the gameplay view can lead to the gift banner or the shop banner, each
		// naming its next view.
		forks.differentForkOption = new ViewForkOption[] { giftFork, shopFork };

		// Score
		GameObject score = Make("Score", v);
		ScoreView scoreView = View<ScoreView>(score, ViewManager.ViewNames.score);
		scoreView.bestScore = Label("BestScoreLabel", score.transform);
		scoreView.lastScore = Label("LastScoreLabel", score.transform);
		scoreView.totalCoins = Label("TotalCoinsLabel", score.transform);
		scoreView.grantCoinsInitAClip = Clip("coins-granted", 0.5f);
		scoreView.grantCoinsLoopAClip = Clip("coins-counting", 0.5f);
		scoreView.mediaMessage00 = new[] { "I went down ", "New record: " };
		scoreView.mediaMessage01 = new[] { " steps of the endless stairs!", " steps! Can you beat it?" };
		// The score view is given a gap of three games between ads and returns to gameplay by
		// default.
		scoreView.gamesBetweenAds = 3;
		scoreView.nextDefaultView = ViewManager.ViewNames.gameplay;
		score.AddComponent<ScoreInputController>();
		ClickPulse(Button("ShareScoreButton", score.transform, scoreView.ShareMedia).gameObject);

		// Score banner with the video banner
		GameObject scoreBanner = Make("ScoreBanner", v);
		ScoreBannerView scoreBannerView = View<ScoreBannerView>(scoreBanner, ViewManager.ViewNames.scorebanner);
		// The score banner is compatible only with the score view.
		scoreBannerView.compatibleViews = new[] { ViewManager.ViewNames.score };
		GameObject videoBanner = Make("VideoBanner", scoreBanner.transform);
		IncentVideo_Banner video = videoBanner.AddComponent<IncentVideo_Banner>();
		video.amountOfIncentCoins = 50;
		video.gamesToNewVideo = 2;
		video.coinsLabel = Label("VideoCoinsLabel", videoBanner.transform);
		TweenPosition videoSlide = Tween<TweenPosition>(videoBanner, 0.4f);
		videoSlide.from = new Vector3(-6, -5, 0);
		videoSlide.to = new Vector3(0, -5, 0);
		// The video banner is clickable through its own UIButton, which calls BannerAction.
		videoBanner.AddComponent<UIButton>().onClick.Add(new EventDelegate(video.BannerAction));
		scoreBannerView.banners = new Banner[] { video };

		// Options
		GameObject dropDown = Make("DropDown", v);
		DropDownView dropDownView = View<DropDownView>(dropDown, ViewManager.ViewNames.dropdown);
		dropDownView.compatibleViews = new[] { ViewManager.ViewNames.mainmenu, ViewManager.ViewNames.score };
		// Options is called once per platform menu, and its out parameters write straight into the
		// view's sound on and off sprite fields.
		dropDownView.dropDownAndroid = Options(dropDown.transform, "AndroidMenu", dropDownView, out dropDownView.soundOnSprite_Android, out dropDownView.soundOffSprite_Android);
		dropDownView.dropDownIOS = Options(dropDown.transform, "IOSMenu", dropDownView, out dropDownView.soundOnSprite_iOS, out dropDownView.soundOffSprite_iOS);

		// Cross-promotion
		GameObject crossPromo = Make("CrossPromo", v);
		View<CrossPromoView>(crossPromo, ViewManager.ViewNames.crosspromo).compatibleViews = new[] { ViewManager.ViewNames.mainmenu };
		GameObject crossButton = Make("CrossPromoButton", crossPromo.transform);
		NGUIFreeStuffButtons freeStuff = crossButton.AddComponent<NGUIFreeStuffButtons>();
		freeStuff.AndroidWebToOpen = "https://play.example.com/store/apps/details?id=com.example.othergame";
		freeStuff.IosWebToOpen = "https://apps.example.com/app/othergame";
		freeStuff.AndroidUriToOpen = "market://details?id=com.example.othergame";
		freeStuff.IosUriToOpen = "othergame://";
		freeStuff.SchemeiOSToTest = "othergame://";
		freeStuff.SchemeAndroidToTest = "com.example.othergame";
		crossButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(freeStuff.OpenURL));

		// The two banners
		GameObject giftBanner = Make("SurpriseBoxBanner", v);
		SurpriseBoxBannerView giftBannerView = View<SurpriseBoxBannerView>(giftBanner, ViewManager.ViewNames.surprisebox_viewbanner);
		// Both banners open by scaling up from zero in 0.3 s and then move on to their own full
		// view.
		giftBannerView.initAnim = ScaleTween(giftBanner, Vector3.zero, Vector3.one, 0.3f);
		giftBannerView.clickSound = Clip("click", 0.2f);
		giftBannerView.nextDefaultView = ViewManager.ViewNames.surprisebox;
		Label("GiftBannerLabel", giftBanner.transform, "A free gift is waiting for you!");

		GameObject shopBanner = Make("ShopBanner", v);
		ShopBannerView shopBannerView = View<ShopBannerView>(shopBanner, ViewManager.ViewNames.shop_viewbanner);
		shopBannerView.initAnim = ScaleTween(shopBanner, Vector3.zero, Vector3.one, 0.3f);
		shopBannerView.clickSound = Clip("click", 0.2f);
		shopBannerView.nextDefaultView = ViewManager.ViewNames.shop;
		Label("ShopBannerLabel", shopBanner.transform, "You can buy a new hero!");

		BuildSurpriseBox(v);
		BuildShop(v, buttons);
	}

	static T View<T>(GameObject go, ViewManager.ViewNames name) where T : View
	{
		T view = go.AddComponent<T>();
		view.viewName = name;
		view.inGame = true;
		return view;
	}

	// A button's click tween: forward, then back when it ends (GUIButtonEvents).
	static void ClickPulse(GameObject button)
	{
		GUIButtonEvents events = button.AddComponent<GUIButtonEvents>();
		// A single scale tween, up to 1.2 in 0.1 s, is the only click tween.
		events.onClickTweens = new UITweener[] { ScaleTween(button, Vector3.one, new Vector3(1.2f, 1.2f, 1), 0.1f) };
	}

	static DropDown Options(Transform parent, string name, DropDownView view, out UISprite soundOn, out UISprite soundOff)
	{
		GameObject menu = Make(name, parent);
		DropDown dropDown = menu.AddComponent<DropDown>();
		GameObject optionsButton = Make("OptionsButton", menu.transform);
		TweenRotation turn = Tween<TweenRotation>(optionsButton, 0.3f);
		// Only "to" is set, so the options icon turns to -90 degrees about z from its default
		// start; GUIRotate also spins it at speed 30.
		turn.to = new Vector3(0, 0, -90);
		dropDown.optionIcon = turn;
		GUIRotate spin = optionsButton.AddComponent<GUIRotate>();
		spin.rotationType = RotationType.Type.Pitch_Z;
		spin.rotationSpeed = 30;
		optionsButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(dropDown.OnOptionsClicked));
		dropDown.toolIcon = optionsButton;
		UIButton sound = Button("SoundButton", menu.transform, view.SwitchAudio);
		soundOn = Sprite("SoundOn", sound.transform);
		soundOff = Sprite("SoundOff", sound.transform);
		UIButton restore = Button("RestoreButton", menu.transform, view.RestorePurchases);
		UIButton rate = Button("RateButton", menu.transform, view.RateUs);
		UIButton leaderboard = Button("LeaderboardButton", menu.transform, view.ShowLeaderBoards);
		// The four option buttons each scale from zero to one in 0.15 s, in the order sound,
		// restore, rate, leaderboard.
		dropDown.optionsIcons = new TweenScale[]
		{
			ScaleTween(sound.gameObject, Vector3.zero, Vector3.one, 0.15f),
			ScaleTween(restore.gameObject, Vector3.zero, Vector3.one, 0.15f),
			ScaleTween(rate.gameObject, Vector3.zero, Vector3.one, 0.15f),
			ScaleTween(leaderboard.gameObject, Vector3.zero, Vector3.one, 0.15f),
		};
		// Each icon starts at zero scale, so the menu begins closed until its tweens play.
		foreach (TweenScale icon in dropDown.optionsIcons) icon.transform.localScale = Vector3.zero;
		return dropDown;
	}

	static void BuildSurpriseBox(Transform views)
	{
		GameObject box = Make("SurpriseBox", views);
		SurpriseBoxView boxView = View<SurpriseBoxView>(box, ViewManager.ViewNames.surprisebox);
		boxView.totalCoins = Label("BoxTotalCoinsLabel", box.transform);
		boxView.amountOfCoinsLabel = Label("BoxCoinsLabel", box.transform);
		// Three coin amounts, 25, 50 and 100, are paired by index with the values 0, 60 and 90.
		boxView.amountOfFreeCoins = new[] { 25, 50, 100 };
		boxView.probFreeCoins = new[] { 0, 60, 90 };
		boxView.grantCoinsInitAClip = Clip("coins-granted", 0.5f);
		boxView.grantCoinsLoopAClip = Clip("coins-counting", 0.5f);
		// Character 1 is the box's free character, and its name label starts as "Hero 1".
		boxView.freeCharIndex = 1;
		boxView.characterSprite = Sprite("BoxCharacterSprite", box.transform);
		boxView.coinSprite = Sprite("BoxCoinSprite", box.transform);
		boxView.charName = Label("BoxCharacterName", box.transform, "Hero 1");
		boxView.nextDefaultView = ViewManager.ViewNames.score;
		SurpriseBoxInput input = box.AddComponent<SurpriseBoxInput>();
		input.continueLabel = Label("ContinueLabel", box.transform, "Tap to continue");
		input.tapLabel = Label("TapLabel", box.transform, "Tap to open");
		input.congratzLabel_00 = Label("CongratzLabel0", box.transform, "Congratulations!");
		input.congratzLabel_01 = Label("CongratzLabel1", box.transform, "You got:");
		// Both congratulation labels start disabled, while the continue and tap labels start
		// enabled.
		input.congratzLabel_00.enabled = false;
		input.congratzLabel_01.enabled = false;

		GameObject giftBox = Make("GiftBox", box.transform);
		Animator animator = giftBox.AddComponent<Animator>();
		input.giftBoxanimator = animator;
		SurpriseBoxEvent events = giftBox.AddComponent<SurpriseBoxEvent>();
		events.input = input;
		events.view = boxView;
		events.confettiPSystem = Particles("Confetti", giftBox.transform);
		events.snowConfettiPSystem = Particles("SnowConfetti", giftBox.transform);
		events.openBoxAClip = Clip("box-open", 0.6f);
		events.labelsAClip = Clip("labels", 0.4f);
		// The events on the "ActiveAnim" clip are listed in ascending time, from OnInitAnim at 0
		// to FinishEvent at 2.0; the box opens at 0.6 and coins are added at 1.0.
		Host.SetAnimationEvents(animator, "ActiveAnim",
			new KeyValuePair<float, string>(0f, "OnInitAnim"),
			new KeyValuePair<float, string>(0.4f, "PlayOpenBoxClip"),
			new KeyValuePair<float, string>(0.6f, "OnBoxOpen"),
			new KeyValuePair<float, string>(0.8f, "LaunchSnowConfetti"),
			new KeyValuePair<float, string>(1.0f, "AddCoins"),
			new KeyValuePair<float, string>(1.2f, "PlayLabelsClip"),
			new KeyValuePair<float, string>(2.0f, "FinishEvent"));
	}

	static void BuildShop(Transform views, ButtonsController buttons)
	{
		GameObject shop = Make("Shop", views);
		ShopView shopView = View<ShopView>(shop, ViewManager.ViewNames.shop);
		shopView.currentCoinsLabel = Label("ShopCoinsLabel", shop.transform);
		// Twelve prices, one per character; character 0 costs 0.
		shopView.charactersPrice = new[] { 0, 100, 150, 200, 250, 300, 400, 500, 600, 800, 1000, 1500 };
		shopView.purchaseColorButton_Disabled = Color.grey;
		shopView.disabledButtons = Color.grey;
		shopView.unlockCharacterAudio = Clip("unlock", 1);
		shopView.coinPurchaseButton = Button("CoinPurchaseButton", shop.transform, shopView.PurchaseCharacterWithGameCoins);
		// The coin, money, unlock-all and remove-ads buttons each get a UIPlayTween; the select
		// and back buttons do not.
		shopView.coinPurchaseButton.gameObject.AddComponent<UIPlayTween>();
		shopView.coinPurchaseLabel = Label("CoinPriceLabel", shopView.coinPurchaseButton.transform);
		shopView.moneyPurchaseButton = Button("MoneyPurchaseButton", shop.transform, shopView.TryPurchaseCharacterWithMoney);
		shopView.moneyPurchaseButton.gameObject.AddComponent<UIPlayTween>();
		shopView.charactersMoneyPrice = Label("MoneyPriceLabel", shopView.moneyPurchaseButton.transform);
		shopView.selectCharButton = Button("SelectButton", shop.transform, shopView.SelectCharacter);
		shopView.selectedCharButton = Sprite("SelectedMark", shop.transform);
		shopView.unlockAllButton = Button("UnlockAllButton", shop.transform, shopView.TryToUnlockAllCharacters);
		shopView.unlockAllButton.gameObject.AddComponent<UIPlayTween>();
		shopView.removeAdsButton = Button("RemoveAdsButton", shop.transform, shopView.TryToRemoveAds);
		shopView.removeAdsButton.gameObject.AddComponent<UIPlayTween>();
		shop.AddComponent<ShopInputController>();
		// Back asks the buttons controller for the view shown before the shop.
		Button("BackButton", shop.transform, buttons.ActivateLastView);

		GameObject carousel = Make("Carousel", shop.transform);
		// The carousel carries UIScrollView, which the drag command finds and moves.
		carousel.AddComponent<UIScrollView>();
		carousel.AddComponent<GUIScrollView>();
		GameObject characters = Make("Characters", carousel.transform);
		ShopCharacter shopCharacter = characters.AddComponent<ShopCharacter>();
		shopCharacter.maxScale = 1.5f;
		shopCharacter.minScale = 1;
		shopCharacter.speedScale = 10;
		shopCharacter.thresholdToCenter = 80;
		shopCharacter.thresholdToPlaySound = 40;
		shopCharacter.audioWhenDrag = true;
		shopCharacter.centerCharAudio = Clip("carousel-tick", 0.2f);
		shopCharacter.centerCharAudioVolume = 0.6f;
		shopView.charactersBlackSprite = new UISprite[12];
		for (int i = 0; i < 12; i++)
		{
			// Shop characters stand 2 units apart, at local x 0 to 22, and their names contain a
			// space ("Character 3"), which is why the show and click commands take the rest of the
			// line.
			GameObject character = Make("Character " + i, characters.transform, 2 * i, 0);
			Label("CharacterName", character.transform, "Hero " + i);
			GameObject sprite = Make("Sprite " + i, character.transform);
			ShopCharacterMovement movement = sprite.AddComponent<ShopCharacterMovement>();
			movement.maxDisplacement = 0.2f;
			movement.speedDisplacement = 1;
			movement.speedRotation = 90;
			// Only odd-numbered characters rotate.
			movement.rotate = i % 2 == 1;
			UISprite black = sprite.AddComponent<UISprite>();
			// Every shop sprite starts black, and the view keeps all 12 in charactersBlackSprite
			// by index.
			black.color = Color.black;
			shopView.charactersBlackSprite[i] = black;
		}
	}
}
