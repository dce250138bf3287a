// Does the engine's part only: builds the scene, runs frames with the stand-in's loop and makes
// the calls the scene makes. From the repo root: dotnet run --project example -- <record> <result>
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Both values go through int.Parse, so a missing or non-numeric argument throws before anything is
// built; record feeds the banner and the back screen, result the caption.
int record = int.Parse(args[0]), result = int.Parse(args[1]);
// The folder path is relative to the working directory, which is why the program runs from the
// repo root, and the port must match the banner URL below.
new BannerServer("stubs/banner", 8088);
var scene = new Scene();
GameObject banner = Scene.Banner("http://127.0.0.1:8088/banner.json", record);
Scene.Frames(1);

scene.pitcher.Throw();
scene.pitcher.ReleaseBall();
// Tries each name in Pitcher.PitchTypeNames with "_overarm" appended until one matches the ball
// animator's state; First throws if none matches.
string state = HomeRunBattle.Pitcher.PitchTypeNames.Values.Select(n => n + "_overarm").First(scene.ballAnimator.GetCurrentAnimatorStateInfo(0).IsName);
Console.WriteLine($"Pitcher: {scene.pitcher.pitchTypeName} {scene.pitcher.speed} km/h, ball {state}, SE {scene.speaker.clip.name} at volume {scene.speaker.volume}");

scene.batter.Concentrate();
Console.Write($"Batter: concentrate {scene.batter.isConcentrate}, ");
scene.batter.Swing();
Console.WriteLine($"swing {scene.batter.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("swing")}");

scene.telop.Fire(result);
Console.Write($"Telop: {scene.telop.bigResultSprite.spriteName}, ");
// Twenty frames of 0.05 s make one second, so the caption's timed steps finish before its active
// flag is read.
Scene.Frames(20);
Console.WriteLine($"hidden again {!scene.telop.gameObject.activeSelf}");

scene.backScreen.SetNewRecord(record);
Scene.Frames(40);
File.WriteAllBytes("backscreen.png", ((Texture2D)scene.screen.material.mainTexture).EncodeToPNG());
Console.WriteLine($"BackScreen: alpha {scene.screen.material.color.a}, written to backscreen.png");

Texture image = banner.GetComponent<UITexture>().mainTexture;
Console.WriteLine($"Banner: image {image.width}x{image.height}, scale {banner.transform.localScale.x}x{banner.transform.localScale.y}");
Application.platform = RuntimePlatform.Android;
banner.SendMessage("Click");
