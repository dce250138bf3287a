/*
 * Builds a Scene, steps the player loop with Scene.Frames and calls the scripts as the scene
 * would, then checks animator states, sprite names, tween values, drawn pixels and printed links.
 * Parallel runs are turned off because the tests share static state: Engine.objects, SoundMaster's
 * instance, Banner.score, Application.platform and Console output. Each test builds its own Scene,
 * but objects from earlier scenes stay in Engine.objects and keep ticking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HomeRunBattle;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	static bool InState(Animator animator, string state) => animator.GetCurrentAnimatorStateInfo(0).IsName(state);

	[Fact]
	public void PitcherThrowsAndReleasesARowTwoPitchWithItsSound()
	{
		var scene = new Scene();
		Pitcher pitcher = scene.pitcher;
		Scene.Frames(1);

		Assert.True(pitcher.isIdle);
		pitcher.Throw();
		Assert.True(InState(pitcher.GetComponent<Animator>(), "throw"));
		// Releases thirty times so the random choice of pitch type and speed is checked over many
		// draws; the range allows min to max - 1, an exclusive upper bound.
		for (int i = 0; i < 30; i++)
		{
			pitcher.ReleaseBall();
			// Finds the row-two entry whose Japanese name is the one shown; Single throws if the
			// name is missing from row two or appears there twice.
			Pitcher.BallParam param = Pitcher.BallParams[2].Single(p => Pitcher.PitchTypeNamesJp[p.type] == pitcher.pitchTypeName);
			Assert.InRange(pitcher.speed, param.min, param.max - 1);
			Assert.True(InState(scene.ballAnimator, Pitcher.PitchTypeNames[param.type] + "_overarm"));
			Assert.Equal(pitcher.speed, scene.ballAnimator.GetFloat("speed"));
		}
		// The expected 0.8 must match the mg_pitching entry of se.json, which SoundMaster loads
		// into the volume table.
		Assert.Equal(("mg_pitching", 0.8f, true), (scene.speaker.clip.name, scene.speaker.volume, scene.speaker.isPlaying));
	}

	[Fact]
	public void BatterSwingsAndShowsEachResultUntilInit()
	{
		Batter batter = new Scene().batter;
		Animator animator = batter.GetComponent<Animator>();
		Scene.Frames(1);

		batter.Concentrate();
		Assert.True(batter.isConcentrate && !batter.isIdle);
		batter.Swing();
		Assert.True(InState(animator, "swing"));
		var results = new Dictionary<string, Action> { { "win", batter.Win }, { "win2", batter.Win2 }, { "lose", batter.Lose } };
		foreach (var result in results)
		{
			// The bat is switched back on before each result, so every result's own hiding of the
			// bat is tested.
			batter.bat.SetActive(true);
			result.Value();
			Assert.False(batter.bat.activeSelf);
			Assert.True(animator.GetBool(result.Key));
		}
		batter.Init();
		Assert.True(batter.bat.activeSelf);
		// With GetBool as the predicate, this passes only if all three result flags read false
		// after Init.
		Assert.DoesNotContain(results.Keys, animator.GetBool);
	}

	[Theory]
	[InlineData(0, "foul")]
	[InlineData(4, "homerun")]
	[InlineData(-1, "miss")]
	public void CaptionShowsTheResultThenHides(int result, string sprite)
	{
		HRBTelop telop = new Scene().telop;
		Scene.Frames(1);
		Assert.False(telop.gameObject.activeSelf);

		telop.Fire(result);
		Assert.Equal(sprite, telop.bigResultSprite.spriteName);
		Assert.Equal(0, telop.bigResultSprite.alpha);
		// The expected timing: the sprite is fully shown after 4 frames (0.2 s), the caption is
		// still up at 12 frames and hidden by 16.
		Scene.Frames(4);
		Assert.Equal(1, telop.bigResultSprite.alpha);
		Scene.Frames(8);
		Assert.True(telop.gameObject.activeSelf);
		Scene.Frames(4);
		Assert.False(telop.gameObject.activeSelf);
	}

	[Fact]
	public void BackScreenDrawsTheRecordRightToLeftThenFadesIn()
	{
		var scene = new Scene();
		Texture2D[] numbers = scene.backScreen.numbers;
		// The backdrop is sampled before drawing, and the check after drawing confirms that the
		// source texture itself is left unchanged.
		float backdrop = scene.backScreen.texture.GetPixel(230, 13).r;
		Scene.Frames(1);

		scene.backScreen.SetNewRecord(125);
		var drawn = (Texture2D)scene.screen.material.mainTexture;
		float[] expected = { backdrop, numbers[1].GetPixel(0, 0).r, numbers[2].GetPixel(0, 0).r, numbers[5].GetPixel(0, 0).r };
		// The expected layout puts the last digit's right edge at x 245, with each earlier digit
		// 16 px further left on rows 13 to 36: for 125, 5 spans x 230–245, 2 spans 214–229 and 1
		// spans 198–213, so x 197 stays backdrop.
		Assert.Equal(expected, new[] { drawn.GetPixel(197, 13).r, drawn.GetPixel(198, 13).r, drawn.GetPixel(229, 36).r, drawn.GetPixel(245, 13).r });
		Assert.Equal(backdrop, scene.backScreen.texture.GetPixel(230, 13).r);
		// The fade is expected to hold alpha 0 through 20 frames (one second) and to reach 1 by 33
		// frames.
		Scene.Frames(19);
		Assert.Equal(0, scene.screen.material.color.a);
		Scene.Frames(13);
		Assert.Equal(1, scene.screen.material.color.a);

		scene.backScreen.SetNewRecord(0);
		// A record of 0 is expected to leave x 230, where a one-digit record would begin, as
		// backdrop.
		Assert.Equal(backdrop, ((Texture2D)scene.screen.material.mainTexture).GetPixel(230, 13).r);
	}

	[Fact]
	public void SoundTableParsesEachEntryAndTheFirstMatchWins()
	{
		var table = new NativeSoundData();
		table.SetSEData(new List<object> {
			new Dictionary<string, object> { { "file_name", "hit" }, { "length", 1.5f }, { "fade_volume", 0.25f } },
			new Dictionary<string, object> { { "file_name", "hit" }, { "length", 9f }, { "fade_volume", 1f } },
		});

		// Both entries share "hit", and the first entry's length and fade_volume are the ones
		// expected back.
		NativeSoundData.SEData hit = table.GetData("hit");
		Assert.Equal((1.5f, 0.25f), (hit.length, hit.volume));
		NativeSoundData.SEData missing = table.GetData("none");
		// An unknown name is expected to give an empty entry with a null file name and volume 0.
		Assert.Equal((null, 0f), (missing.fileName, missing.volume));
	}

	[Fact]
	public void BannerLoadsAThreeFieldLineAndClickOpensThePlatformLink()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllBytes(Path.Combine(folder, "banner.png"), Scene.Solid(4, 2, 1).EncodeToPNG());
		// The first line of each file is a header; banner.json has three fields (image, iOS link,
		// Android link), and none.json has four, which is expected to leave that banner at scale
		// 0.
		File.WriteAllText(Path.Combine(folder, "banner.json"), "a,b\nhttp://127.0.0.1:8765/banner.png,ios,android\n");
		File.WriteAllText(Path.Combine(folder, "none.json"), "a,b\nhttp://127.0.0.1:8765/banner.png,1,2,3\n");
		new BannerServer(folder, 8765);

		GameObject none = Scene.Banner("http://127.0.0.1:8765/none.json", 0);
		GameObject banner = Scene.Banner("http://127.0.0.1:8765/banner.json", 0);
		Scene.Frames(10);
		Assert.Equal(0, none.transform.localScale.x);
		Assert.Equal(4, banner.GetComponent<UITexture>().mainTexture.width);
		Assert.Equal((500f, 100f), (banner.transform.localScale.x, banner.transform.localScale.y));

		var opened = new StringWriter();
		Console.SetOut(opened);
		foreach (var platform in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer, RuntimePlatform.LinuxPlayer })
		{
			Application.platform = platform;
			banner.SendMessage("Click");
		}
		// Android prints the third field and iPhone the second, in loop order, and LinuxPlayer
		// prints nothing.
		Assert.Equal("OpenURL android\nOpenURL ios\n", opened.ToString());
	}
}
