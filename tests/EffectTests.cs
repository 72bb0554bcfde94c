using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each component on its own object, run from its Start/Update or the message that reaches it.
public class EffectTests
{
	public EffectTests() { Engine.Reset(); }

	static string Log(Action action)
	{
		var error = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		action();
		Console.SetError(error);
		return log.ToString();
	}

	[Fact]
	public void BreakableLightGivesWayToTheBrokenObjectAtZeroHitpoints()
	{
		// A prefab lives outside the scene: under an inactive holder.
		var prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		var broken = new GameObject("broken") { tag = "Broken" };
		broken.transform.parent = prefabs.transform;
		var lamp = new GameObject("lamp");
		lamp.transform.position = new Vector3(1, 2, 3);
		lamp.AddComponent<breakablelight>().brokenobject = broken.transform;
		lamp.SendMessage("Damage", 20f);
		lamp.SendMessage("Damage", 20f);
		Engine.Frame();
		Assert.True(lamp);
		// FindGameObjectWithTag skips objects that are not active in the hierarchy, so the Broken
		// object under the inactive holder stays unfound until the third 20-point hit removes the
		// lamp and an active Broken object stands at its position.
		Assert.Null(GameObject.FindGameObjectWithTag("Broken"));
		lamp.SendMessage("Damage", 20f);
		Engine.Frame();
		Assert.False(lamp);
		Assert.Equal("(1.0, 2.0, 3.0)", GameObject.FindGameObjectWithTag("Broken").transform.position.ToString());
	}

	[Fact]
	public void LightflickerFollowsNoiseBetweenMinAndMax()
	{
		var lamp = new GameObject("lamp");
		var light = lamp.AddComponent<Light>();
		lamp.AddComponent<Lightflicker>();
		var seen = Enumerable.Range(0, 200).Select(_ => { Engine.Frame(); return light.intensity; }).ToList();
		Assert.All(seen, intensity => Assert.InRange(intensity, 0.5f, 2.5f));
		Assert.True(seen.Distinct().Count() > 100);
	}

	[Fact]
	public void MuzzleFlashFadesToZeroInAboutTwoSeconds()
	{
		var flash = new GameObject("flash");
		var light = flash.AddComponent<Light>();
		light.intensity = 2;
		flash.AddComponent<MuzzleFlash>();
		// With 0.02 s frames, Run(1.9f) is 95 frames and Run(0.2f) is 10 more, so the light must
		// still glow at 1.9 s and be exactly 0 by 2.1 s.
		Engine.Run(1.9f);
		Assert.True(light.intensity > 0);
		Engine.Run(0.2f);
		Assert.Equal(0, light.intensity);
	}

	[Fact]
	public void ImpactAudioPlaysAnotherClipOnAFastCollisionOnly()
	{
		var box = new GameObject("box");
		var source = box.AddComponent<AudioSource>();
		var impact = box.AddComponent<ImpactAudio>();
		var first = new AudioClip { name = "first" };
		impact.impactSounds = new[] { first, new AudioClip { name = "second" }, new AudioClip { name = "third" } };
		Engine.Frame();
		// (1, 1, 0) has a magnitude of about 1.41 and must play nothing; (3, 0, 0), magnitude 3,
		// must play a clip other than the first one and put it in slot 0.
		box.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(1, 1, 0) });
		Assert.Null(source.clip);
		Assert.Contains("box plays", Log(() => box.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(3, 0, 0) })));
		Assert.NotSame(first, source.clip);
		Assert.Same(source.clip, impact.impactSounds[0]);
		Assert.Contains(first, impact.impactSounds);
		Assert.InRange(source.pitch, 0.9f, 1f);
	}

	[Fact]
	public void MapArrowTurnsItsRectTransformOrLogsItsAbsence()
	{
		var arrow = new GameObject("arrow");
		var group = arrow.AddComponent<MarkerGroup>();
		var map = arrow.AddComponent<MapArrow>();
		map.rotate(Quaternion.Euler(0, 0, 90));
		Assert.Same(group.MarkerGroupRect, map.ArrowRect);
		// Euler(0, 0, 90) has z = sin 45° ≈ 0.7071, compared to four places.
		Assert.Equal(Quaternion.Euler(0, 0, 90).z, group.MarkerGroupRect.rotation.z, 4);

		var plain = new GameObject("plain").AddComponent<MapArrow>();
		RectTransform found = null;
		Assert.Contains("RectTransform not found", Log(() => found = plain.ArrowRect));
		Assert.Null(found);
	}

	[Fact]
	public void RagdollForceGivesEveryRigidbodyTheStartingVelocity()
	{
		var body = new GameObject("body");
		body.AddComponent<Rigidbody>();
		var arm = new GameObject("arm");
		arm.transform.parent = body.transform;
		arm.AddComponent<Rigidbody>();
		body.AddComponent<RagdollForce>().startingVelocity = new Vector3(0, 5, 0);
		Engine.Frame();
		// GetComponentsInChildren lists the body before its child arm, and both must carry the 5
		// upward.
		Assert.Equal(new[] { 5f, 5f }, body.GetComponentsInChildren<Rigidbody>().Select(r => r.velocity.y));
	}

	[Fact]
	public void SimpleControllerMovesAlongTheWorldAxesWithTheArrowKeys()
	{
		var mover = new GameObject("mover").transform;
		mover.gameObject.AddComponent<SimpleController>();
		Input.Press(KeyCode.UpArrow);
		Engine.Run(1);
		// Run(1) is 50 frames of 0.02 s, so z = 3 means 3 units a second; with both keys held for
		// another second, x gains 3 and z gains another 3, each axis at full speed.
		Assert.Equal(3, mover.position.z, 3);
		Input.Press(KeyCode.RightArrow);
		Engine.Run(1);
		Assert.Equal((3f, 6f), ((float)Math.Round(mover.position.x, 3), (float)Math.Round(mover.position.z, 3)));
	}

	[Fact]
	public void BackButtonQuitsWhereTheAdServiceHasNoExitAd()
	{
		new GameObject("back").AddComponent<StartAppBackPlugin>();
		Assert.Contains("exit ad", Log(Engine.Frame));
		Input.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.False(Engine.quit);
		Input.Release(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RotateTurnsAboutTheUpAxisByRotSpeedASecond()
	{
		var top = new GameObject("top");
		top.AddComponent<Rotate>();
		Engine.Run(1);
		// 50 frames must add up to 60 degrees about y; Euler(0, 60, 0) has y = sin 30° = 0.5.
		Assert.Equal(Quaternion.Euler(0, 60, 0).y, top.transform.rotation.y, 3);
	}
}
