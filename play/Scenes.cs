/*
 * Builds the Splash and Gameplay scenes in code and registers them with the engine. It also
 * registers a prefab under "Characters/NAME" for every character but the first, which Gameplay
 * builds in place. Make and Add create objects and components, and each builder sets a component's
 * fields right after adding it, passing in references to objects built earlier. Pools of roads,
 * transitions and obstacles sit far below the play area at negative y. Pop-ups are built inactive
 * and handed to one PopUpManager at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out the game's two scenes from its own components, as the editor would: Splash (0) and
/// Gameplay (1). Prefabs are objects taken out of the scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The distance from a road's start to its end point; the road colliders at 115 and 50 and the
	/// second road's start at -65 all follow from it.
	/// </summary>
	public const float RoadLength = 100f;
	public static readonly string[] Characters = { "HUMPTY DUMPTY", "KARATE EGG", "THE BOXER", "ULTIMATE VILLIAN", "X-EGG", "QUARTER-EGG" };

	public static void Register ()
	{
		Engine.RegisterScene ("Splash", Splash);
		Engine.RegisterScene ("Gameplay", Gameplay);
		// Skips the first character, which Gameplay builds straight into the scene.
		foreach (string name in Characters.Skip (1))
			Resources.Registered["Characters/" + name] = Engine.MakePrefab (Character (name));
	}

	/// <summary>
	/// The parent is set without keeping world position, so x, y and z are offsets local to it.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent, false);
		go.transform.localPosition = new Vector3 (x, y, z);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// set runs on the new component before it is returned, so builders can fill its fields inline.
	/// </summary>
	static T Add<T> (GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T> ();
		set?.Invoke (c);
		return c;
	}

	/// <summary>
	/// The centre is offset only in y and z: Box(go, 6, 12, 1, 6) is 12 high with its base at the
	/// object's origin.
	/// </summary>
	static BoxCollider Box (GameObject go, float sx, float sy, float sz, float cy = 0, float cz = 0) =>
		Add<BoxCollider> (go, b => { b.size = new Vector3 (sx, sy, sz); b.center = new Vector3 (0, cy, cz); });

	static Text Label (Transform parent, string name) => Add<Text> (Make (name, parent));
	/// <summary>
	/// Returns the GameObject rather than the Button, so callers can hang labels under it or store
	/// it in GameObject fields such as powerBtn.
	/// </summary>
	static GameObject Button (Transform parent, string name, bool active = true)
	{
		GameObject go = Make (name, parent, active: active);
		Add<Button> (go);
		return go;
	}

	/// <summary>
	/// A body at the origin and a head one unit above it.
	/// </summary>
	static GameObject Character (string name)
	{
		GameObject go = Make (name);
		Add<MeshRenderer> (Make ("Body", go.transform));
		Add<MeshRenderer> (Make ("Head", go.transform, y: 1));
		return go;
	}

	static void Splash ()
	{
		Add<SwitchScene> (Make ("SwitchScene"));
		// The AndroidInterface component goes onto the object after it becomes a prefab, and
		// LoadPrefabs is then given that prefab.
		GameObject android = Engine.MakePrefab (Make ("AndroidInterface"));
		Add<AndroidInterface> (android);
		Add<LoadPrefabs> (Make ("LoadPrefabs"), l => l.androidInterfacePrefab = android);
		GameObject ads = Make ("AdsManager");
		Add<AdsManager> (ads);
		Add<DontDestroy> (ads);

		GameObject sounds = Engine.MakePrefab (Make ("Sounds"));
		Add<AudioSource> (sounds, a => a.clip = new AudioClip { name = "Music" });
		Add<GamePlayMusic> (sounds);
		Add<DontDestroy> (sounds);
		// The six effect sources sit on Effects, the same object as GamePlaySounds, which collects
		// the AudioSources on its own object and plays them by clip name. The music source stays
		// on the parent, outside that list.
		GameObject effects = Make ("Effects", sounds.transform);
		foreach (string clip in new[] { "CherryCollect", "star", "Smash", "Boxing", "GameOver2", "Failure" })
			Add<AudioSource> (effects, a => a.clip = new AudioClip { name = clip });
		Add<GamePlaySounds> (effects);
		Add<LoadNotDestructible> (Make ("LoadNotDestructible"), l => l.notDestructiblePrefab = sounds.transform);
		Add<ShowAdOnStart> (Make ("ShowAdOnStart"));
	}

	static void Gameplay ()
	{
		// The camera is a child of the character, 4 up and 10 behind and tilted 15 degrees down,
		// so it moves with the runner.
		GameObject character = Make ("Character", y: 1);
		GameObject cam = Make ("Main Camera", character.transform, 0, 4, -10);
		// Unity's Camera.main finds the camera by this tag.
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = new Vector3 (15, 0, 0);
		Add<Camera> (cam);
		Add<CameraMovement> (cam);
		Character (Characters[0]).transform.SetParent (character.transform, false);
		Animator animator = Add<Animator> (character);
		Add<PlayerMovement> (character, p => { p.animator = animator; p.camSmoothness = 2; });
		Add<SwitchRoad> (character);
		Box (character, 1, 2, 1);
		Add<CharacterChanger> (Make ("CharacterChanger"));

		// Snow and Ice each hold two straight roads and two turns, and WorldGeneration starts on
		// Snow.
		GameObject roads = Make ("RoadsPool", y: -500);
		foreach (string set in new[] { "Snow", "Ice" }) {
			GameObject env = Make (set, roads.transform);
			Road (env.transform, "FirstRoad");
			Road (env.transform, "SecondRoad");
			Turn (env.transform, "LeftTurn", -1);
			Turn (env.transform, "RightTurn", 1);
		}
		GameObject transitions = Make ("Transitions", y: -600);
		GameObject bridge = Make ("Bridge", transitions.transform);
		Make ("EndPoint", bridge.transform, z: 30);
		// The bridge follows the road pattern with a length of 30: its end point is at 30, the
		// current-road collider at 30 + 15 = 45 and the switch collider halfway, at 15.
		Box (Make ("CurrentRoadCollider", bridge.transform), 30, 30, 1, 1, 45);
		Box (Make ("RoadSwitchCollider", bridge.transform), 30, 30, 1, 1, 15);

		GameObject world = Make ("World");
		Make ("FirstRoadStartPoint", world.transform);
		// With RoadLength 100 this is z -65.
		Make ("SecondRoadStartPoint", world.transform, z: 35 - RoadLength);
		Make ("LeftTurnStartPoint", world.transform, y: 1000);
		Make ("RightTurnStartPoint", world.transform, y: 1000);
		Add<WorldGeneration> (world, w => w.currentEnvironment = roads.transform.Find ("Snow"));

		GameObject pool = Make ("ObstaclePool", y: -300);
		foreach (string door in new[] { "1_door_1", "2_door_1", "3_door_1", "1_door_2", "2_door_2", "3_door_2" }) {
			GameObject go = Make (door, pool.transform);
			// Every door is on layer 11, and its 6 by 12 collider stands on the object's origin.
			go.layer = 11;
			Box (go, 6, 12, 1, 6);
			Add<ObstacleBoom> (go);
			Add<MeshRenderer> (Make ("broken", go.transform));
			Add<MeshRenderer> (Make ("right", go.transform));
			GameObject effect = Make ("doorbreak", go.transform);
			Add<ParticleSystem> (effect);
			Add<TimeDeactivateScript> (effect, t => t.time = 1);
		}
		foreach (string piece in new[] { "barrel", "snowball" })
			foreach (string n in new[] { "", " (1)", " (2)", " (3)" }) {
				// Eight pieces, from "barrel" to "snowball (3)", each with a 1.5-high box and a 6
				// by 6 Jump box centred 1.5 lower in z.
				GameObject go = Make (piece + n, pool.transform);
				Box (go, 4, 1.5f, 1, 0.75f);
				Add<ObstacleBoom1> (go);
				Add<MeshRenderer> (go);
				Box (Make ("Jump", go.transform), 6, 6, 2, 3, -1.5f);
			}
		// (2) to (5) stand over a barrel or snowball, the reward for jumping it: as tall as the jump.
		for (int n = 2; n <= 16; n++) Collectible (pool.transform, "Coin (" + n + ")", n <= 5 ? 12 : 1.5f);
		// Four cherries, as tall as coins (2) to (5); they share CherryHandler with the coins, and
		// only they carry the Cherry tag.
		for (int n = 2; n <= 5; n++) Collectible (pool.transform, "cherries (" + n + ")", 12).tag = "Cherry";
		GameObject generation = Make ("ObstacleGeneration");
		Add<ObstacleGeneration> (generation, o => o.resettingOffset = 5);
		Add<PatternGeneration> (generation);
		Add<InputProcessor> (Make ("InputProcessor"));
		Background ();
		PopUps ();
	}

	static void Road (Transform env, string name)
	{
		GameObject road = Make (name, env);
		Add<MeshRenderer> (road);
		Make (name + "EndPoint", road.transform, z: RoadLength);
		// Past the road's end, straight ahead: it is reached on the next road when the way goes
		// on straight, and passed by when a turn there has already switched the current road.
		Box (Make ("CurrentRoadCollider", road.transform), 30, 30, 1, 1, RoadLength + 15);
		// Halfway along the road: z 50 for a length of 100.
		Box (Make ("RoadSwitchCollider", road.transform), 30, 30, 1, 1, RoadLength / 2);
	}

	static void Turn (Transform env, string name, int side)
	{
		GameObject turn = Make (name, env);
		Add<MeshRenderer> (turn);
		// The end point sits 10 to the side and 10 ahead, turned 90 degrees toward that side: for
		// LeftTurn, side -1, it is at (-10, 0, 10) facing -90.
		Make (name + "EndPoint", turn.transform, 10 * side, 0, 10).transform.localEulerAngles = new Vector3 (0, 90 * side, 0);
		Box (Make (name + "Collider", turn.transform), 6, 30, 0.5f, 1, 10);
	}

	static GameObject Collectible (Transform pool, string name, float height)
	{
		GameObject go = Make (name, pool);
		// The box's base sits 0.25 above the origin: height 12 gives centre 6.25 and spans 0.25 to
		// 12.25, and height 1.5 gives centre 1.
		Box (go, 1.5f, height, 1.5f, 0.25f + height / 2);
		Add<Rotate> (go, r => r.speed = 90);
		Add<CherryHandler> (go);
		Add<MeshRenderer> (Make ("Mesh", go.transform, y: 1));
		Add<MeshRenderer> (Make ("Shadow", go.transform));
		GameObject particle = Make ("Particle", go.transform, y: 1);
		Add<ParticleSystem> (particle);
		Add<CameraFacingBillBaord> (particle);
		Add<TimeDeactivateScript> (particle, t => t.time = 1);
		return go;
	}

	/// <summary>A second camera, off to the side, looks at two scrolling parallax layers.</summary>
	static void Background ()
	{
		// Placed at x 1000 and turned to face -x, so the layers' sprites at x 950 are 50 units in
		// front of it.
		GameObject cam = Make ("Background", x: 1000);
		cam.transform.localEulerAngles = new Vector3 (0, -90, 0);
		Add<Camera> (cam);
		string[] layers = { "Mountains", "Clouds" };
		Transform[] parents = new Transform[layers.Length];
		for (int i = 0; i < layers.Length; i++) {
			parents[i] = Make (layers[i]).transform;
			for (int j = 0; j < 4; j++) {
				GameObject sprite = Make (layers[i] + " " + j, parents[i], 950, 0, -40);
				sprite.transform.localEulerAngles = new Vector3 (0, 90, 0);
				// Each layer gets four 40 by 20 sprites, ordered 0 to 3 within the Background
				// sorting layer.
				Add<SpriteRenderer> (sprite, s => s.sprite = new Sprite { bounds = new Bounds (Vector3.zero, new Vector3 (40, 20, 0)) });
				int order = j;
				Add<AdjustSortingLayer> (sprite, a => { a.layer = "Background"; a.orderInLayer = order; });
			}
		}
		// The arrays line up with parents: Mountains move at speed 1 with damping and no x offset,
		// and Clouds at 0.5 without damping and with up to 5 of offset.
		Add<ParallaxSystem> (cam, p => {
			p.playerSpeedFactor = 0.5f;
			p.layerSpeeds = new[] { 1f, 0.5f };
			p.layersParentTransform = parents;
			p.isAffectedByDamping = new[] { true, false };
			p.maxXOffset = new[] { 0f, 5f };
		});
	}

	static void PopUps ()
	{
		GameObject root = Make ("PopUps");
		List<PopUpManager.PopUpData> list = new List<PopUpManager.PopUpData> ();
		// Buttons are added before the pop-up component, and every pop-up is recorded with its
		// type for the manager.
		T PopUp<T> (PopUp type, params string[] buttons) where T : PopUpBase
		{
			GameObject go = Make (type.ToString (), root.transform, active: false);
			foreach (string b in buttons) Button (go.transform, b);
			T popUp = Add<T> (go);
			list.Add (new PopUpManager.PopUpData { popUpType = type, popUpBase = popUp });
			return popUp;
		}
		GameObject State (Transform parent, string name) => Make (name, parent);

		// global:: is needed because the local function PopUp hides the enum of the same name.
		Home home = PopUp<Home> (global::PopUp.HOME, "PlayBtn", "SettingsBtn", "CoinsBtn", "SledgeBtn", "AchievementsBtn", "LeaderBoardBtn", "LikeBtn");
		home.coinsText = Label (home.transform, "Coins");
		home.sledgesText = Label (home.transform, "Sledges");
		home.highScore = Label (home.transform, "HighScore");
		Sliding (home.gameObject, MOTION.CURVE, 1);

		Loading (PopUp<Tutorial> (global::PopUp.TUTORIAL, "OkBtn").gameObject);

		GamePlay hud = PopUp<GamePlay> (global::PopUp.GAMEPLAY, "PauseBtn", "JUMP", "TAP");
		hud.sessionCoinsLbl = Label (hud.transform, "Coins");
		hud.sledgesLbl = Label (hud.transform, "Sledges");
		hud.sessionScoreLbl = Label (hud.transform, "Score");
		hud.doorsLbl = Label (hud.transform, "Doors");
		hud.countDownLbl = Label (hud.transform, "CountDown");
		hud.powerBtn = Button (hud.transform, "PowerBtn");

		Pause pause = PopUp<Pause> (global::PopUp.PAUSE, "PlayBtn", "HomeBtn", "RestartBtn", "SoundBtn", "MusicBtn");
		pause.sfxOnState = State (pause.transform, "SfxOn");
		pause.sfxOffState = State (pause.transform, "SfxOff");
		pause.musicOnState = State (pause.transform, "MusicOn");
		pause.musicOfFState = State (pause.transform, "MusicOff");
		Fade (pause.gameObject);

		// 1_Cont_Btn is made apart from the other buttons because its object is kept in continueGO
		// and holds the Cost label.
		Continue cont = PopUp<Continue> (global::PopUp.CONTINUE, "2_Cont_Btn", "3_Cont_Btn", "CloseBtn");
		cont.continueGO = Button (cont.transform, "1_Cont_Btn");
		cont.continueCoinLbl = Label (cont.continueGO.transform, "Cost");
		Fade (cont.gameObject);

		Over over = PopUp<Over> (global::PopUp.OVER, "FBShare", "HomeBtn", "RestartBtn");
		over.scoreLbl = Label (over.transform, "Score");
		over.coinLbl = Label (over.transform, "Coins");
		over.doorsLbl = Label (over.transform, "Doors");
		Fade (over.gameObject);

		Fade (PopUp<RateUs> (global::PopUp.RATE, "NeverBtn", "RateBtn", "LaterBtn").gameObject);

		Shop shop = PopUp<Shop> (global::PopUp.SHOP, "OfferBtn", "VideoBtn", "CloseBtn");
		shop.inAppCostLbls = new Text[5];
		shop.inAppCoinsLbls = new Text[5];
		for (int i = 0; i < 5; i++) {
			// Five packs, named 1_InfoBase and 1_InfoBase (1) to (4), each with Price and Coins
			// labels at the matching index of the two arrays.
			GameObject pack = Button (shop.transform, i == 0 ? "1_InfoBase" : "1_InfoBase (" + i + ")");
			shop.inAppCostLbls[i] = Label (pack.transform, "Price");
			shop.inAppCoinsLbls[i] = Label (pack.transform, "Coins");
		}
		shop.freeBtnLbl = Label (Button (shop.transform, "FreeBtn").transform, "Label");
		Sliding (shop.gameObject, MOTION.LERP, 1);

		Boost boost = PopUp<Boost> (global::PopUp.BOOST, "BuyBtn", "UpgradeBtn", "CloseBtn");
		boost.sledgeCountLbl = Label (boost.transform, "SledgeCount");
		boost.sledgeUpgradeCost = Label (boost.transform, "UpgradeCost");
		boost.sledgeCost = Label (boost.transform, "SledgeCost");
		boost.lvls = Make ("Levels", boost.transform).transform;
		for (int i = 1; i <= 5; i++) Make ("Bar" + i, boost.lvls);
		Sliding (boost.gameObject, MOTION.MOVETOWARDS, 1);

		Settings settings = PopUp<Settings> (global::PopUp.SETTINGS, "MusicBtn", "SoundBtn", "DisableAdsBtn", "CloseBtn");
		settings.sfxOnState = State (settings.transform, "SfxOn");
		settings.sfxOffState = State (settings.transform, "SfxOff");
		settings.musicOnState = State (settings.transform, "MusicOn");
		settings.musicOfFState = State (settings.transform, "MusicOff");
		// TutorialBtn carries both a Button and a Toggle.
		settings.toggle = Add<Toggle> (Button (settings.transform, "TutorialBtn"));
		Sliding (settings.gameObject, MOTION.CURVE, 1);

		Fade (PopUp<NoAds> (global::PopUp.NO_ADS, "LaterBtn", "ShowBtn", "CloseBtn").gameObject);
		Fade (PopUp<Quit> (global::PopUp.QUIT, "YesBtn", "NoBtn").gameObject);

		// Added last, once every pop-up is in the list, in the order built: HOME first, QUIT last.
		Add<PopUpManager> (root, m => m.popUpList = list.ToArray ());
	}

	/// <summary>
	/// Adds a Panel that TranslateGO moves along a linear 0 to 1 curve, from (0, -distance, 0) to
	/// the origin, plus an Image fading plane that SlidingAnim fades at speed 5 toward 0.8; every
	/// caller passes distance 1.
	/// </summary>
	static void Sliding (GameObject popUp, MOTION motion, float distance)
	{
		GameObject panel = Make ("Panel", popUp.transform);
		TranslateGO mover = Add<TranslateGO> (panel, t => {
			t.motion = motion;
			t.speedCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));
		});
		Image plane = Add<Image> (Make ("FadingPlane", popUp.transform));
		Add<SlidingAnim> (popUp, s => {
			s.fadingPlane = plane;
			s.fadeSpeed = 5;
			s.fadeTarget = 0.8f;
			s.translators = new[] { new Translator { translator = mover, initialPos = new Vector3 (0, -distance, 0), finalPos = Vector3.zero } };
		});
	}

	/// <summary>
	/// Fade and Loading use a SpriteRenderer as the fading plane, where Sliding uses an Image.
	/// </summary>
	static void Fade (GameObject popUp) =>
		Add<FadeInOutAnim> (popUp, f => { f.fadingPlane = Add<SpriteRenderer> (Make ("FadingPlane", popUp.transform)); f.fadeSpeed = 5; });

	static void Loading (GameObject popUp) =>
		Add<LoadingFadeInOut> (popUp, f => { f.fadingPlane = Add<SpriteRenderer> (Make ("FadingPlane", popUp.transform)); f.fadeInSpeed = 5; });
}
