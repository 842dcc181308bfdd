/*
 * Drives the game's movement, pattern, gift and surprise-box rules directly. Each test builds
 * GameObjects in memory, fills their fields by reflection, calls private methods by name and
 * checks the results against the shared singleton and pool. Lanes, Occupant and CoinOn build a
 * small board of linked path points and place objects on it. Heard subscribes to the notification
 * center, so a test can compare the exact sequence of notes a rule posts. The constructor runs
 * before every test and replaces the audio manager and the static object pool, but values in
 * GameDataSingleton carry over, so each test sets the ones it reads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, run in this process on the game's own classes. No scene is loaded
// here, so no message runs by itself: each test wires the objects and calls the rule. They share
// the game's static state (GameDataSingleton, NotificationCenter), so they run one at a time.
[Collection("game statics")]
public class RuleTests
{
	/// <summary>
	/// Every test reads and writes this one instance, so a value left by an earlier test is still
	/// there unless the test sets it first.
	/// </summary>
	static GameDataSingleton Data { get { return GameDataSingleton.GetInstance; } }

	static T Make<T>(string name = "test") where T : Component
	{
		// Adds the component to a fresh GameObject; a test that needs two components on one
		// object, such as the flow and its stairs, adds the second itself.
		return new GameObject(name).AddComponent<T>();
	}

	static FieldInfo Field(Type type, string name)
	{
		// Walks from the given type up through its base types and asks each level only for the
		// fields it declares itself, because a private field declared in a base class is not found
		// when searching from the derived type.
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		// A renamed or missing field fails the test here with the field's name, rather than as a
		// null reference later.
		throw new MissingFieldException(type.Name, name);
	}

	/// <summary>
	/// Looks the field up on the target's runtime type, so it cannot reach a static field through a
	/// null target; the overload taking a Type does that.
	/// </summary>
	static void Set(object target, string name, object value) { Field(target.GetType(), name).SetValue(target, value); }

	static object Get(object target, string name) { return Field(target.GetType(), name).GetValue(target); }

	static object Call(object target, string name, params object[] args)
	{
		// The method is matched on the runtime types of the arguments, so every argument must be
		// non-null; with no arguments the parameterless method is found. If no instance method
		// matches, m is null and the Invoke call throws.
		MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null);
		return m.Invoke(target, args);
	}

	static PathPoint Point(bool left, float y = 0)
	{
		PathPoint pp = Make<PathPoint>(left ? "left" : "right");
		pp.leftSide = left;
		// Left points sit at x = -0.75 and right ones at 0.75, at the given row height y.
		pp.transform.position = new Vector3(left ? -0.75f : 0.75f, y, 0);
		return pp;
	}

	// Two lanes of path points, each linked forward to the one below and sideways to its twin.
	static PathPoint[,] Lanes(int rows)
	{
		PathPoint[,] lanes = new PathPoint[rows, 2];
		// Row r sits at y = -r. For Lanes(3), lanes[0,1].forwardPoint is lanes[1,1] and
		// lanes[1,1].sidePoint is lanes[1,0]; the last row gets no forward point.
		for (int r = 0; r < rows; r++)
		{
			lanes[r, 0] = Point(true, -r);
			lanes[r, 1] = Point(false, -r);
			lanes[r, 0].sidePoint = lanes[r, 1];
			lanes[r, 1].sidePoint = lanes[r, 0];
			if (r > 0)
			{
				lanes[r - 1, 0].forwardPoint = lanes[r, 0];
				lanes[r - 1, 1].forwardPoint = lanes[r, 1];
			}
		}
		return lanes;
	}

	static T Occupant<T>(PathPoint pp, PlaceableObject.PlacebleObjectType type) where T : PlaceableObject
	{
		T o = Make<T>(type.ToString());
		o.pObjectType = type;
		// Links go both ways. Placing a second occupant on the same point overwrites
		// pp.currentObject, which some tests use to swap what stands there.
		o.currentPP = pp;
		pp.currentObject = o;
		// The notes that Awake would have made.
		if (o is CharController)
		{
			// These note fields are private, so they are filled by reflection; their types are the
			// ones Heard listens for.
			Set(o, "OnPlayerCantMove", new Notification(NotificationTypes.onplayercantmove));
			Set(o, "OnCoinPicked", new Notification(NotificationTypes.oncoinpicked));
		}
		if (o is DynamicEnemy) Set(o, "OnPlayerDie", new Notification(NotificationTypes.onplayerdie));
		return o;
	}

	static Coin CoinOn(PathPoint pp)
	{
		Coin coin = Make<Coin>("coin");
		coin.pObjectType = PlaceableObject.PlacebleObjectType.Coin;
		// 4410 samples at 44100 Hz on one channel make a 0.1 s clip, so the pickup has a sound to
		// play.
		coin.coinSound = AudioClip.Create("coin", 4410, 1, 44100, false);
		coin.partSystem = coin.gameObject.AddComponent<CoinParticle>();
		// The particle wrapper's private fields get a real ParticleSystem and the coin's own
		// transform.
		Set(coin.partSystem, "partSys", coin.gameObject.AddComponent<ParticleSystem>());
		Set(coin.partSystem, "myTr", coin.transform);
		coin.currentPP = pp;
		// A coin sets pp.coin and hasCoin but not currentObject, so a coin and an enemy can share
		// one point, as the first test needs.
		pp.coin = coin;
		pp.hasCoin = true;
		return coin;
	}

	static List<NotificationTypes> Heard(params NotificationTypes[] types)
	{
		List<NotificationTypes> heard = new List<NotificationTypes>();
		// Each listener appends note.type in the order the notes are posted, for every type given.
		foreach (NotificationTypes type in types) NotificationCenter.defaultCenter.addListener(note => heard.Add(note.type), type);
		return heard;
	}

	public RuleTests()
	{
		// A new audio manager goes into the singleton, and a fresh pool goes into
		// PlaceableObject's static objectsPool, so the pool's coins list holds only the coins
		// returned during the current test.
		Data.audioManager = Make<AudioManager>("audio");
		Set(null, typeof(PlaceableObject), "objectsPool", Make<PlaceableObjectPools>("pools"));
	}

	/// <summary>
	/// Static fields: the declaring type is given and the target is null.
	/// </summary>
	static void Set(object target, Type type, string name, object value) { Field(type, name).SetValue(target, value); }

	[Fact]
	public void ThePlayerIsBlockedByEnemiesAndConesAndCollectsTheCoinOnItsWay()
	{
		// Four rows: [1,0] holds a static enemy and a coin, [2,0] a cone and [3,1] a coin, and the
		// player stands on [0,0]. Every check below is made from there.
		PathPoint[,] lanes = Lanes(4);
		Occupant<StaticEnemy>(lanes[1, 0], PlaceableObject.PlacebleObjectType.Enemy);
		Occupant<ConeStaticEnemy>(lanes[2, 0], PlaceableObject.PlacebleObjectType.Cone);
		Coin coin = CoinOn(lanes[1, 0]);
		CoinOn(lanes[3, 1]);
		CharController player = Occupant<CharController>(lanes[0, 0], PlaceableObject.PlacebleObjectType.Player);
		List<NotificationTypes> heard = Heard(NotificationTypes.onplayercantmove, NotificationTypes.oncoinpicked);

		// Blocked by the enemy, the player still takes the coin on that point. The coin leaves the
		// point and goes back to the pool, and the notes come as cant-move, then coin-picked.
		Assert.False((bool)Call(player, "CheckIfCanMove", lanes[1, 0]));
		Assert.False(lanes[1, 0].hasCoin);
		Assert.Contains(coin, ((PlaceableObjectPools)Get(null, typeof(PlaceableObject), "objectsPool")).coins);
		Assert.False((bool)Call(player, "CheckIfCanMove", lanes[2, 0]));
		// An empty point gives true and posts nothing. The coin at [3,1] gives true and the second
		// coin-picked, which makes the four notes expected below.
		Assert.True((bool)Call(player, "CheckIfCanMove", lanes[2, 1]));
		Assert.True((bool)Call(player, "CheckIfCanMove", lanes[3, 1]));
		Assert.Equal(new[] { NotificationTypes.onplayercantmove, NotificationTypes.oncoinpicked, NotificationTypes.onplayercantmove, NotificationTypes.oncoinpicked }, heard);
	}

	/// <summary>
	/// Reads a static field, like the Set overload above.
	/// </summary>
	static object Get(object target, Type type, string name) { return Field(type, name).GetValue(target); }

	[Fact]
	public void ASwipeTowardTheLaneTheCharacterIsInDoesNothing()
	{
		// One row, with the player on the left point [0,0], whose side point is [0,1].
		PathPoint[,] lanes = Lanes(1);
		CharController player = Occupant<CharController>(lanes[0, 0], PlaceableObject.PlacebleObjectType.Player);

		// True is a swipe toward the left lane, the one the player is already in, so the player
		// neither starts moving nor changes point.
		player.MoveSide(true);

		Assert.False(player.isMoving);
		Assert.Same(lanes[0, 0], player.currentPP);
	}

	/// <summary>
	/// Typed Enemy, so Occupant also gives it its player-death note.
	/// </summary>
	static DynamicEnemy Walker(PathPoint pp) { return Occupant<DynamicEnemy>(pp, PlaceableObject.PlacebleObjectType.Enemy); }

	[Fact]
	public void AWalkerGoesDownItsLaneRoundStaticEnemiesAndRoundWalkersStuckAtACone()
	{
		// The walker starts on the right point [0,1]. Every check is made from there, and nextPp
		// records the point it chose.
		PathPoint[,] lanes = Lanes(3);
		DynamicEnemy walker = Walker(lanes[0, 1]);
		List<NotificationTypes> heard = Heard(NotificationTypes.onplayerdie);

		Assert.True((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));
		// With nothing ahead it goes straight down its lane to [1,1].
		Assert.Same(lanes[1, 1], Get(walker, "nextPp"));

		Occupant<StaticEnemy>(lanes[1, 1], PlaceableObject.PlacebleObjectType.Enemy);
		Assert.True((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));
		// A static enemy ahead sends it sideways to the twin point [0,0].
		Assert.Same(lanes[0, 0], Get(walker, "nextPp"));

		Occupant<StaticEnemy>(lanes[0, 0], PlaceableObject.PlacebleObjectType.Enemy);
		// With the points ahead and beside both blocked by static enemies, it cannot move.
		Assert.False((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));

		// Clearing currentObject frees the point for the walker placed next; the static enemy
		// object itself is left as it is.
		lanes[1, 1].currentObject = null;
		DynamicEnemy ahead = Walker(lanes[1, 1]);
		// Unlike a static enemy, a walker ahead blocks it even with the side point free: it does
		// not go round another walker.
		Assert.False((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));
		lanes[0, 0].currentObject = null;
		Assert.False((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));

		Occupant<ConeStaticEnemy>(lanes[2, 1], PlaceableObject.PlacebleObjectType.Cone);
		// The cone stops the walker in front, which then reports facingCone. That stuck walker can
		// be passed, so the one behind goes round it to [0,0] again.
		Assert.False((bool)Call(ahead, "CheckIfCanMove", lanes[1, 1]));
		Assert.True(ahead.facingCone);
		Assert.True((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));
		Assert.Same(lanes[0, 0], Get(walker, "nextPp"));
		// None of these moves reaches a player, so no death note is posted.
		Assert.Empty(heard);
	}

	[Fact]
	public void AWalkerKillsThePlayerAheadOrBesideTheRockAndTakesACoinAway()
	{
		// Two rows, with the walker on [0,1] and the player straight ahead on [1,1].
		PathPoint[,] lanes = Lanes(2);
		DynamicEnemy walker = Walker(lanes[0, 1]);
		Occupant<CharController>(lanes[1, 1], PlaceableObject.PlacebleObjectType.Player);
		List<NotificationTypes> heard = Heard(NotificationTypes.onplayerdie);

		// Moving onto the player is allowed and posts one player-death note.
		Assert.True((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));
		Assert.Single(heard);

		// A static enemy now replaces the player on [1,1], and a second player with a coin stands
		// on the side point [0,0].
		Occupant<StaticEnemy>(lanes[1, 1], PlaceableObject.PlacebleObjectType.Enemy);
		Occupant<CharController>(lanes[0, 0], PlaceableObject.PlacebleObjectType.Player);
		Coin coin = CoinOn(lanes[0, 0]);
		// The walker steps sideways onto the player, posts the second death note and takes the
		// coin off that point.
		Assert.True((bool)Call(walker, "CheckIfCanMove", lanes[0, 1]));
		Assert.Same(lanes[0, 0], Get(walker, "nextPp"));
		Assert.Equal(2, heard.Count);
		Assert.False(lanes[0, 0].hasCoin);
		Assert.Null(coin.currentPP.coin);
	}

	static CogPatternFolder Folder(CogPatternFolder.PatternDifficulty difficulty, float speed, int patterns)
	{
		// One folder of the given tier, holding the given number of patterns, each with two stair
		// steps and the same stair speed.
		CogPatternFolder folder = Make<CogPatternFolder>(difficulty.ToString());
		folder.difficulty = difficulty;
		for (int i = 0; i < patterns; i++)
		{
			CognitivePattern pattern = Make<CognitivePattern>();
			pattern.stairSpeed = speed;
			pattern.steps = new[] { new CognitiveStepStair(), new CognitiveStepStair() };
			folder.patterns.Add(pattern);
		}
		return folder;
	}

	[Fact]
	public void TheDifficultyRisesEveryFoldersBetweenDifficultFoldersAndEachPatternSetsTheSpeed()
	{
		// The stairs controller shares the flow's GameObject and is put into its private field.
		// GetDifferentPatterns and ResetProperties are called by hand because no Start runs here.
		CognitiveFlow flow = Make<CognitiveFlow>("flow");
		StairsController stairs = flow.gameObject.AddComponent<StairsController>();
		Set(flow, "stairsController", stairs);
		// The easy folder has two patterns at speed 1, medium one pattern at speed 2 and hard one
		// pattern at speed 3.
		flow.foldersBetweenDifficult = 2;
		flow.currentPatternList.Add(Folder(CogPatternFolder.PatternDifficulty.easy, 1f, 2));
		flow.currentPatternList.Add(Folder(CogPatternFolder.PatternDifficulty.medium, 2f, 1));
		flow.currentPatternList.Add(Folder(CogPatternFolder.PatternDifficulty.hard, 3f, 1));
		Call(flow, "GetDifferentPatterns");
		Call(flow, "ResetProperties");
		StairStep step = Make<StairStep>();
		step.leftPP = Point(true);
		step.rightPP = Point(false);

		List<float> speeds = new List<float>();
		List<CogPatternFolder.PatternDifficulty> tiers = new List<CogPatternFolder.PatternDifficulty>();
		for (int i = 0; i < 16; i++)
		{
			// The same StairStep is passed for both arguments. Each call advances the flow by one
			// step, and then the tier and the controller's speed are sampled.
			flow.SetObjectsToStair(step, step);
			speeds.Add(stairs.stairSpeed);
			tiers.Add(flow.currentPatternFolder.difficulty);
		}

		// Two steps a pattern, two patterns in the easy folder: a folder ends every fourth step
		// there, every second step after; the tier rises after every second folder.
		Assert.Equal(new CogPatternFolder.PatternDifficulty[]
		{
			CogPatternFolder.PatternDifficulty.easy, CogPatternFolder.PatternDifficulty.easy, CogPatternFolder.PatternDifficulty.easy, CogPatternFolder.PatternDifficulty.easy,
			CogPatternFolder.PatternDifficulty.easy, CogPatternFolder.PatternDifficulty.easy, CogPatternFolder.PatternDifficulty.easy, CogPatternFolder.PatternDifficulty.medium,
			CogPatternFolder.PatternDifficulty.medium, CogPatternFolder.PatternDifficulty.medium, CogPatternFolder.PatternDifficulty.medium, CogPatternFolder.PatternDifficulty.hard,
			CogPatternFolder.PatternDifficulty.hard, CogPatternFolder.PatternDifficulty.hard, CogPatternFolder.PatternDifficulty.hard, CogPatternFolder.PatternDifficulty.hard,
		}, tiers);
		// Speeds change at the same indices as the tiers: 1 at index 1, 2 at index 7 and 3 at
		// index 11. Index 0 reads 0, the controller's value before any pattern speed reached it.
		Assert.Equal(new[] { 0f, 1f, 1f, 1f, 1f, 1f, 1f, 2f, 2f, 2f, 2f, 3f, 3f, 3f, 3f, 3f }, speeds);

		// Losing the level sends the flow back to the easy tier.
		Call(flow, "OnLoseLevelCallBack", new Notification(NotificationTypes.onloselevel));
		Assert.Equal(CogPatternFolder.PatternDifficulty.easy, flow.currentPatternFolder.difficulty);
	}

	[Fact]
	public void AFreeGiftComesAtIndexZeroOrOnceItsWaitingTimeHasPassed()
	{
		FreeGiftManager gifts = Make<FreeGiftManager>();
		// Waits in seconds, indexed by FreeGiftIndex: none for the first gift, 120 s before the
		// second, and 600 s for the third and any later one.
		gifts.timeBetweenNextGift = new[] { 0, 120, 600 };
		// Times are stored as DateTime ticks of 100 ns each, so 100 s is 1,000,000,000 ticks.
		long now = DateTime.Now.Ticks;

		Data.FreeGiftIndex = 0;
		Data.LastFreeGiftTime = now.ToString();
		// At index 0 a gift is due even though the last one was given just now.
		Assert.True(gifts.CanGiveAFreeGift());

		Data.FreeGiftIndex = 1;
		Data.LastFreeGiftTime = (now - TimeSpan.FromSeconds(100).Ticks).ToString();
		// 100 s since the last gift is short of the 120 s wait, while 130 s is past it. A granted
		// check stamps LastFreeGiftTime with the current time.
		Assert.False(gifts.CanGiveAFreeGift());
		Data.LastFreeGiftTime = (now - TimeSpan.FromSeconds(130).Ticks).ToString();
		Assert.True(gifts.CanGiveAFreeGift());
		Assert.True(long.Parse(Data.LastFreeGiftTime) >= now);

		// An index past the table waits as long as its last entry.
		Data.FreeGiftIndex = 7;
		Data.LastFreeGiftTime = (now - TimeSpan.FromSeconds(500).Ticks).ToString();
		// Index 7 is pulled back to 2, the last entry, and 500 s is short of its 600 s wait.
		Assert.False(gifts.CanGiveAFreeGift());
		Assert.Equal(2, Data.FreeGiftIndex);
		Data.LastFreeGiftTime = "";
		Assert.True(gifts.CanGiveAFreeGift());
	}

	static SurpriseBoxView Box()
	{
		SurpriseBoxView box = Make<SurpriseBoxView>();
		// The coin tiers 25, 50 and 100 start at rolls 0, 60 and 90, and character 4 is the one
		// the first box gives. The labels, sprites and clips give the view something to write to
		// and play.
		box.amountOfFreeCoins = new[] { 25, 50, 100 };
		box.probFreeCoins = new[] { 0, 60, 90 };
		box.freeCharIndex = 4;
		box.amountOfCoinsLabel = Make<UILabel>();
		box.totalCoins = Make<UILabel>();
		box.characterSprite = Make<UISprite>();
		box.coinSprite = Make<UISprite>();
		box.charName = Make<UILabel>();
		box.grantCoinsInitAClip = AudioClip.Create("granted", 4410, 1, 44100, false);
		box.grantCoinsLoopAClip = AudioClip.Create("counting", 4410, 1, 44100, false);
		// The selection note is a private field, made by hand with the type Heard listens for.
		Set(box, "OnCharacterSelected", new Notification(NotificationTypes.oncharacterselected));
		return box;
	}

	// The seed whose first roll of 0..99 is the given one.
	static int SeedRolling(int roll)
	{
		// Tries seeds from 0 upward with no limit. Callers reseed with the result, so the next
		// Range(0, 100) call returns the wanted roll.
		for (int seed = 0; ; seed++)
		{
			UnityEngine.Random.InitState(seed);
			if (UnityEngine.Random.Range(0, 100) == roll) return seed;
		}
	}

	[Fact]
	public void TheFirstBoxGivesTheFreeCharacterLaterOnesACoinAmountRolledFromTheTable()
	{
		// Gift index 0 with character 4 not owned, so the box must grant the character.
		SurpriseBoxView box = Box();
		Data.FreeGiftIndex = 0;
		Data.HaveCharacter04 = 0;
		Data.SelectedCharacter = 0;
		List<NotificationTypes> heard = Heard(NotificationTypes.oncharacterselected);

		Assert.True((bool)Call(box, "GrantCharacter"));
		int coins = Data.TotalCoins;
		// Granting the character adds no coins. It owns and selects character 4, marks it as
		// bought in game and posts one selection note.
		box.AddCoins();
		Assert.Equal(1, Data.HaveCharacter04);
		Assert.Equal(1, Data.Char04InGamePurchased);
		Assert.Equal(4, Data.SelectedCharacter);
		Assert.Equal(coins, Data.TotalCoins);
		Assert.Single(heard);

		// After the first box, GrantCharacter is false and the box rolls coins instead.
		Assert.False((bool)Call(box, "GrantCharacter"));
		Dictionary<int, string> amounts = new Dictionary<int, string>();
		foreach (int roll in new[] { 0, 1, 59, 60, 61, 89, 90, 91, 99 })
		{
			UnityEngine.Random.InitState(SeedRolling(roll));
			Call(box, "CalculateAmountOfFreeCoins");
			amounts[roll] = box.amountOfCoinsLabel.text;
		}
		// Each boundary roll falls in the tier it starts: 59 gives 25, 60 gives 50, 89 gives 50
		// and 90 gives 100.
		Assert.Equal(new[] { "25", "25", "25", "50", "50", "50", "100", "100", "100" }, new List<string>(amounts.Values).ToArray());

		// Roll 70 lies in the 60–89 tier, so AddCoins adds 50. The gift index ends at 2, and the
		// selected character stays 4.
		UnityEngine.Random.InitState(SeedRolling(70));
		Call(box, "CalculateAmountOfFreeCoins");
		box.AddCoins();
		Assert.Equal(coins + 50, Data.TotalCoins);
		Assert.Equal(2, Data.FreeGiftIndex);
		Assert.Equal(4, Data.SelectedCharacter);
	}
}
