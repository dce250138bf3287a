// The objects a scene would hold, with their inspector fields, built in code; placeholder art.
using System;
using System.IO;
using System.Linq;
using HomeRunBattle;
using UnityEngine;

/// <summary>
/// Every GameObject made here joins Engine.objects, so a new Scene adds to, rather than replaces,
/// the objects that later frames tick.
/// </summary>
public class Scene
{
	public AudioSource speaker;
	public Animator ballAnimator;
	public Pitcher pitcher;
	public Batter batter;
	public HRBTelop telop;
	public Renderer screen;
	public BackScreen backScreen;

	public Scene()
	{
		// Awake reads seList, so the field is set while the object is inactive.
		var sound = new GameObject("SoundMaster");
		sound.SetActive(false);
		speaker = sound.AddComponent<AudioSource>();
		// se.json is read from the build output directory, not the working directory; speaker is
		// the only AudioSource on this object, so it is channel 0 for SoundMaster.PlaySE.
		sound.AddComponent<SoundMaster>().seList = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "se.json")));
		sound.SetActive(true);

		var ball = new GameObject("Ball");
		ballAnimator = ball.AddComponent<Animator>();
		var pitcherObject = new GameObject("Pitcher");
		pitcherObject.AddComponent<Animator>();
		pitcher = pitcherObject.AddComponent<Pitcher>();
		// Ball sits on the object that holds ballAnimator, so the state that
		// Ball.SetPitchTrajectory plays is the one read back through ballAnimator.
		pitcher.ball = ball.AddComponent<Ball>();

		var batterObject = new GameObject("Batter");
		batterObject.AddComponent<Animator>();
		batter = batterObject.AddComponent<Batter>();
		batter.bat = new GameObject("Bat");

		var caption = new GameObject("Telop");
		telop = caption.AddComponent<HRBTelop>();
		telop.bigResultSprite = caption.AddComponent<UISprite>();

		var screenObject = new GameObject("BackScreen");
		screen = screenObject.AddComponent<Renderer>();
		screen.material.color = new Color(1, 1, 1, 0);
		backScreen = screenObject.AddComponent<BackScreen>();
		backScreen.texture = Solid(256, 64, 0.1f);
		// numbers[n] is a flat grey of 0.3 + 0.07n, from 0.3 for 0 to 0.93 for 9, so each digit
		// has its own red value for pixel checks.
		backScreen.numbers = Enumerable.Range(0, 10).Select(n => Solid(16, 24, 0.3f + n * 0.07f)).ToArray();
	}

	public static GameObject Banner(string jsonUrl, int score)
	{
		var banner = new GameObject("Banner");
		banner.SetActive(false);
		banner.AddComponent<UITexture>();
		banner.AddComponent<Banner>().jsonUrl = jsonUrl;
		// global:: is needed because inside Scene the bare name Banner means this method; the
		// score is static, so the last call sets it for every banner.
		global::Banner.score = score;
		banner.SetActive(true);
		return banner;
	}

	public static Texture2D Solid(int width, int height, float grey)
	{
		var texture = new Texture2D(width, height);
		for (int i = 0; i < width * height; i++) texture.SetPixel(i % width, i / width, new Color(grey, grey, grey));
		return texture;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(0.05f);
	}
}
