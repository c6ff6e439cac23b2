/*
 * Builds each prop by hand in an empty scene named Props, which Build leaves bare, then steps
 * frames and checks positions, physics, spawns, sounds and settings. OnCollisionEnter and
 * OnTriggerEnter are called directly with hand-made arguments, so no physics contact is needed.
 * Game statics such as the coin count and the ad counters survive Host.Start and are reset or read
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests
{
	/// <summary>The press's height each frame for 4 s: it must reach both ends, wait there and turn.</summary>
	static List<float> Cycle(Component press, Vector3 euler)
	{
		press.transform.rotation = Quaternion.Euler(euler.x, euler.y, euler.z);
		List<float> ys = new List<float>();
		for (int i = 0; i < 120; i++)
		{
			Host.Frames(1);
			ys.Add(press.transform.localPosition.y);
		}
		// Reaching 0 and 5 means the full travel of 5 set by up or maxUp.
		Assert.True(ys.Min() <= 0 && ys.Max() >= 5);
		int bottom = ys.IndexOf(ys.Min());
		// Counts equal heights from the first low point: with a delay of 1 that is about 30
		// frames, and 28 to 32 allows a frame or two either way.
		Assert.InRange(ys.Skip(bottom).TakeWhile(y => y == ys[bottom]).Count(), 28, 32);
		int top = ys.IndexOf(ys.Max());
		// Only the bottom is checked for a pause; at the top the very next height must already be
		// lower.
		Assert.True(ys[top + 1] < ys[top]);
		return ys;
	}

	[Fact]
	public void Presses_RunTheirCycleWithPauses()
	{
		Host.Start("Props");
		Stamper stamper = Host.Make<Stamper>("Stamper");
		stamper.transform.position = new Vector3(0, 5, 0);
		stamper.speed = 10;
		stamper.up = 5;
		stamper.delay = 1;
		// The stamper at y 5 starts by going down; the lower press below starts by going up.
		Assert.True(Cycle(stamper, Vector3.zero)[0] < 5);
		Host.Start("Props");
		UpperPress upper = Host.Make<UpperPress>("UpperPress");
		upper.transform.position = new Vector3(0, 5, 0);
		upper.speed = 10;
		upper.up = 5;
		upper.delay = 1;
		Assert.True(Cycle(upper, new Vector3(-90, 0, 0))[0] < 5);
		Host.Start("Props");
		LowerPress lower = Host.Make<LowerPress>("LowerPress");
		lower.speed = 10;
		lower.maxUp = 5;
		lower.delay = 1;
		lower.open = Host.Clips("open")[0];
		Assert.True(Cycle(lower, new Vector3(90, 0, 0))[0] > 0);
		Host.Run(0.3f);
		// 0.3 s on, the lower press is playing its open clip.
		Assert.True(lower.audio.isPlaying);
		Assert.Equal(lower.open, lower.audio.clip);
	}

	[Fact]
	public void Enemies_DriveBounceOffTheCarAndVanish()
	{
		Host.Start("Props");
		Enemy enemy = Host.Thing("Enemy").AddComponent<Enemy>();
		enemy.speed = 10;
		enemy.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		Host.Run(1);
		// Moves about 10 along -z in one second at speed 10, though its body is frozen on every
		// axis.
		Assert.Equal(-10, enemy.transform.position.z, 0);
		enemy.OnCollisionEnter(new Collision { gameObject = Host.Thing("Car") });
		// Hitting a car frees the body and turns on gravity; the enemy is gone between 1.9 and 2.1
		// s later.
		Assert.Equal(RigidbodyConstraints.None, enemy.rigidbody.constraints);
		Assert.True(enemy.rigidbody.useGravity);
		Host.Run(1.9f);
		Assert.True(enemy);
		Host.Run(0.2f);
		Assert.False(enemy);
		enemy = Host.Thing("Enemy").AddComponent<Enemy>();
		// Meeting EnemyFinish removes the enemy by the next frame.
		enemy.OnCollisionEnter(new Collision { gameObject = Host.Thing("EnemyFinish") });
		Host.Frames(1);
		Assert.False(enemy);
	}

	[Fact]
	public void Explosion_PushesEnemiesAwayAndPaysForEach()
	{
		Host.Start("Props");
		// The coin count is static and is set to 0 so the payment can be counted.
		PlayerStats.GiveCoin.coins = 0;
		Explosion bomb = new GameObject("Bomb").AddComponent<Explosion>();
		bomb.explosion = Engine.Prefab(new GameObject("Boom"));
		bomb.expPos = new GameObject("Spot").transform;
		bomb.expPos.position = new Vector3(0, 5, 0);
		bomb.radius = 50;
		GameObject[] enemies = { Host.Thing("Enemy"), Host.Thing("Enemy") };
		enemies[0].transform.position = new Vector3(3, 0, 0);
		enemies[1].transform.position = new Vector3(0, 0, -4);
		GameObject rock = Host.Thing("Untagged");
		rock.transform.position = new Vector3(2, 0, 0);
		// Both enemies lie within the radius of 50 and are pushed away from the blast spot, the
		// one on +x toward +x and the one on -z toward -z; the untagged rock stays still, and two
		// enemies paying 20 means 10 each.
		bomb.gameObject.SendMessage("Explode", null);
		Assert.Equal(new Vector3(0, 5, 0), GameObject.Find("Boom(Clone)").transform.position);
		Assert.True(enemies[0].rigidbody.velocity.x > 0);
		Assert.True(enemies[1].rigidbody.velocity.z < 0);
		Assert.Equal(Vector3.zero, rock.rigidbody.velocity);
		Assert.Equal(20, PlayerStats.GiveCoin.coins);
		Host.Run(2.1f);
		// The enemies are destroyed by 2.1 s; the rock stays.
		Assert.DoesNotContain(enemies, e => e);
		Assert.True(rock);
	}

	[Fact]
	public void Pickups_SpawnAtRandomPointsEveryTwoSeconds()
	{
		Host.Start("Props");
		RandInstantiate spawner = new GameObject("Spawner").AddComponent<RandInstantiate>();
		spawner.gos = new[] { Engine.Prefab(new GameObject("Nitro") { tag = "Pickup" }), Engine.Prefab(new GameObject("Cube") { tag = "Pickup" }) };
		spawner.spawnPoints = new[] { new Vector3(5, 0, 0), new Vector3(-5, 0, 0) }.Select(v => { Transform t = new GameObject("Point").transform; t.position = v; return t; }).ToArray();
		Host.Frames(1);
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("Pickup");
		// The first frame spawns one pickup at one of the two points, x = 5 or x = -5.
		Assert.Single(spawned);
		Assert.Equal(5, System.Math.Abs(spawned[0].transform.position.x));
		Host.Run(1.9f);
		// 1 + 57 frames is about 1.93 s and still one pickup; 6 more frames, about 2.13 s, bring
		// the second.
		Assert.Single(GameObject.FindGameObjectsWithTag("Pickup"));
		Host.Run(0.2f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Pickup").Length);
	}

	[Fact]
	public void Triggers_DropObjectsForTheCarAndPlayAnimations()
	{
		Host.Start("Props");
		GameObject[] drops = { Host.Thing("Untagged"), Host.Thing("Untagged") };
		CarGravityActivator activator = Host.Thing("Untagged").AddComponent<CarGravityActivator>();
		activator.yourObject = drops[0];
		CarGravityTrigger trigger = Host.Thing("Untagged").AddComponent<CarGravityTrigger>();
		trigger.yourObject = drops[1];
		foreach (string tag in new[] { "Enemy", "Car" })
		{
			// Enemy contacts drop nothing; only the car's contacts do.
			Assert.DoesNotContain(drops, d => d.rigidbody.useGravity);
			activator.OnTriggerEnter(Host.Thing(tag).GetComponent<Collider>());
			trigger.OnTriggerEnter(Host.Thing(tag).GetComponent<Collider>());
		}
		Assert.All(drops, d => Assert.True(d.rigidbody.useGravity));

		AnimationSpeedHandler handler = new GameObject("Bridge").AddComponent<AnimationSpeedHandler>();
		handler.animatedObject = new GameObject("Gate");
		Animation animation = handler.animatedObject.AddComponent<Animation>();
		handler.animationName = "open";
		handler.speed = 2;
		handler.gameObject.SendMessage("OnTriggerEnter", Host.Thing("Car", "Jamarrow").GetComponent<Collider>());
		// A car named Jamarrow does not start the animation; one named Duplex does, at speed 2.
		Assert.False(animation.IsPlaying("open"));
		handler.gameObject.SendMessage("OnTriggerEnter", Host.Thing("Car", "Duplex").GetComponent<Collider>());
		Assert.True(animation.IsPlaying("open"));
		Assert.Equal(2, animation["open"].speed);
	}

	[Fact]
	public void Sound_PlaysClipsByIndexNameAndRangeWithinLimits()
	{
		Host.Start("Props");
		CAudioManager sound = new GameObject("Sound").AddComponent<CAudioManager>();
		AudioClip[] clips = sound.clips = Host.Clips("a", "b", "c");
		sound.Play(false, 1);
		Assert.Same(clips[1], sound.audio.clip);
		Assert.True(sound.IsPlaying("b"));
		sound.Play(false, "c");
		// An unknown name leaves the clip as it was.
		sound.Play(false, "unknown");
		Assert.Same(clips[2], sound.audio.clip);
		sound.Play(true, 0);
		// Play with true and index 0 leaves c as the clip, and a is not reported playing.
		Assert.Same(clips[2], sound.audio.clip);
		Assert.False(sound.IsPlaying("a"));
		for (int i = 0; i < 20; i++)
		{
			sound.PlayRandom(false, 0, 2);
			// Over 20 tries a range of 0 to 2 never picks clips[2], so the upper bound is left
			// out.
			Assert.NotSame(clips[2], sound.audio.clip);
		}
		sound.Volume = 2;
		// Volume is held within 0 to 1.
		Assert.Equal(1, sound.Volume);
		sound.Volume = -1;
		Assert.Equal(0, sound.Volume);
		sound.SetPitch(5);
		// Pitch is held within -3 to 3.
		Assert.Equal(3, sound.audio.pitch);
		sound.SetPitch(-5);
		Assert.Equal(-3, sound.audio.pitch);
		PlayerPrefs.SetInt("Sound Mute", 1);
		Host.Frames(1);
		// The mute pref alone pauses all audio after one frame.
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void Quality_FollowsTheDevicesFigures()
	{
		Host.Start("Props");
		AdjustQuality quality = Host.Make<AdjustQuality>("Quality");
		Host.Frames(1);
		// Host.Start puts SystemInfo back at shader level 30, fill rate -1, memory 512 and 4
		// cores, which give quality 4, a fill shown as 24000 and fillne beginning with 967.6.
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(new[] { "30", "24000", "512", "4" }, new[] { quality.shader.text, quality.fill.text, quality.vrm.text, quality.cpu.text });
		Assert.StartsWith("967.6", quality.fillne.text);
		Host.Start("Props");
		// Written after Host.Start, which resets them; shader level 5, one core and memory 128
		// give quality 0.
		SystemInfo.graphicsShaderLevel = 5;
		SystemInfo.processorCount = 1;
		SystemInfo.graphicsMemorySize = 128;
		Host.Make<AdjustQuality>("Quality");
		Host.Frames(1);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void Ads_EachHandlerHasItsServiceShowAnAd()
	{
		Host.Start("Props");
		// The ad counters are static and are read first, so only this test's ads are counted.
		int adBuddiz = AdBuddizBinding.adsShown, chartboost = Chartboost.CBBinding.adsShown;
		new GameObject("Ads").AddComponent<AdBuddizExample>().gameObject.AddComponent<ChartBoostHandler>();
		Host.Frames(1);
		Assert.Equal(adBuddiz + 1, AdBuddizBinding.adsShown);
		Assert.Equal(chartboost + 1, Chartboost.CBBinding.adsShown);
	}
}
