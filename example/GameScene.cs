// Plays Unity's part: the game's scene, built in code as Unity would load it, each field set before
// Awake. The example and the tests play it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scene: every object stays inactive until Activate wakes them in order.
/// </summary>
public class GameScene
{
	public Camera Camera;
	public Main Main;
	public Engine Engine;
	public GameView GameView;
	public BackgroundEffect Background;
	public SpotlightEffect Spotlight;

	/// <summary>
	/// The objects that Activate turns on, in order.
	/// </summary>
	private readonly List<GameObject> _Activated = new List<GameObject>();

	/// <summary>
	/// Empties the scene and builds the game's.
	/// </summary>
	public GameScene()
	{
		Player.Clear();
		Camera = _New("Main Camera", true).AddComponent<Camera>();
		Camera.gameObject.tag = "MainCamera";
		Main = _New("Main", true).AddComponent<Main>();
		Main.NavigationCamera = Camera;

		// The life icons wake before Engine, whose Awake shows or hides them.
		List<GameObject> lifes = _Lifes("Life");
		List<GameObject> lifesReflect = _Lifes("LifeReflect");
		TargetScript target = _New("Target", true).AddComponent<TargetScript>();
		target.Arrow = _Sprite("Arrow", false);
		target.Turn = _Sprite("Turn", false);
		target.Bomb = _Sprite("Bomb", false);
		target.Purplz = _Sprite("Purplz", false);
		target.Heart = _Sprite("Heart", false);
		target.Triangle = _Sprite("Triangle", false);
		target.Zigzag = _Sprite("Zigzag", false);

		GameView = _New("GameView", true).AddComponent<GameView>();
		GameView.Score = _New("FinalScore", true).AddComponent<UILabel>();
		GameView.EndPanel = _New("EndPanel", false);

		Engine = _New("Engine", true).AddComponent<Engine>();
		Engine.FTU = _New("FTU", true);
		Engine.Purplzs = _New("Purplzs", true);
		Engine.UIScore = _New("Score", true).AddComponent<UILabel>();
		Engine.UIScore.text = "0000";
		Engine.Target = target;
		Engine.EffectPerfect = _Sprite("Perfect", false).AddComponent<GoodEffect>();
		Engine.EffectGood = _Sprite("Good", false).AddComponent<GoodEffect>();
		Engine.Lifes = lifes;
		Engine.LifesReflect = lifesReflect;
		Engine.SoundMusic = _New("SoundMusic", true).AddComponent<AudioSource>();
		Engine.SoundWin = _New("SoundWin", true).AddComponent<AudioSource>();
		Engine.SoundLoose = _New("SoundLoose", true).AddComponent<AudioSource>();
		Engine.SoundGood = _New("SoundGood", true).AddComponent<AudioSource>();
		Engine.SoundPerfect = _New("SoundPerfect", true).AddComponent<AudioSource>();
		Engine.SoundFinish = _New("SoundFinish", true).AddComponent<AudioSource>();
		Engine.Patterns = new List<string>
		{
			"R,B,L,T",
			"BR,BL,TL,TR,0LR,0RL",
			"Purplz,Bomb,*,^",
			"Heart,Zigzag,Triangle"
		};

		Background = _New("Background", true).AddComponent<BackgroundEffect>();
		Background.TL = _Sprites("TL");
		Background.TLReflect = _Sprites("TLReflect");
		Background.TR = _Sprites("TR");
		Background.TRReflect = _Sprites("TRReflect");
		Background.BL = _Sprites("BL");
		Background.BLReflect = _Sprites("BLReflect");
		Background.BR = _Sprites("BR");
		Background.BRReflect = _Sprites("BRReflect");
		Spotlight = _New("Spotlight", true).AddComponent<SpotlightEffect>();
	}

	/// <summary>
	/// Turns the objects on, so that Awake runs, as Unity does on loading the scene.
	/// </summary>
	public void Activate()
	{
		_Activated.ForEach(o => o.SetActive(true));
	}

	private GameObject _New(string name, bool activated)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(false);
		if (activated)
		{
			_Activated.Add(gameObject);
		}
		return gameObject;
	}

	private GameObject _Sprite(string name, bool activated)
	{
		GameObject sprite = _New(name, activated);
		sprite.AddComponent<Renderer>();
		return sprite;
	}

	private GameObject[] _Sprites(string name)
	{
		return new[] { _Sprite(name + "0", true), _Sprite(name + "1", true) };
	}

	private List<GameObject> _Lifes(string name)
	{
		List<GameObject> lifes = new List<GameObject>();
		for (int i = 0; i < 5; i++)
		{
			GameObject life = _New(name + i, true);
			life.AddComponent<Animator>();
			life.AddComponent<PurplzScript>();
			lifes.Add(life);
		}
		return lifes;
	}
}
