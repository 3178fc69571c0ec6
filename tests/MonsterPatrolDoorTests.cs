/*
 * Drives Mira, the monster detector, patrols and sliding doors through game time. Mira builds the
 * level with a fixed seed, a MiraNodes node, a wall at x -2.5 and the detector HUD. It adds Mira
 * unless told not to, then activates, steps once and posts 27. Doors builds two doors and has the
 * player step in. Until steps frames until a condition holds or time runs out and returns the
 * time, which tests use to wait and to measure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MonsterPatrolDoorTests : GameTest
{
	Level l;
	Image icon;
	static readonly Vector3 Node = new Vector3(4, 0, 0), Away = new Vector3(14.616f, 0.05f, -2.9f);

	float Health => l.Handler.Health.Get();
	/// <summary>
	/// Matches either group or variation name, so one name can count plays of both.
	/// </summary>
	static int Count(string name) => MasterAudio.Played.Count(p => p.GroupName == name || p.VariationName == name);
	static bool At(Vector3 p, Component c) => Vector3.Distance(p, c.transform.position) < 1e-3f;
	/// <summary>
	/// Checks done before each step and gives up silently after max seconds, so callers must assert
	/// the outcome themselves.
	/// </summary>
	static float Until(Func<bool> done, float max = 30f)
	{
		for (float end = Time.time + max; !done() && Time.time < end;) Host.Step();
		return Time.time;
	}

	GameObject Put(string name, string tag, Vector3 p)
	{
		GameObject go = Level.Child(l.Root, name);
		go.tag = tag;
		go.transform.position = p;
		return go;
	}

	// Mira, her node, a wall, the detector; then the level posts 27.
	MiraController Mira(Vector3 node, bool monster = true)
	{
		// A fixed seed makes Mira's random choices repeat from run to run.
		UnityEngine.Random.InitState(1);
		l = Level.Build(false);
		Put("Node", "MiraNodes", node);
		Put("Wall", "Untagged", new Vector3(-2.5f, 0, 0)).AddComponent<Collider>();
		GameObject hud = Level.Child(l.Root, "Detector");
		icon = Level.Child(hud, "Icon").AddComponent<Image>();
		Level.Set(icon.gameObject.AddComponent<MonsterDetectorGUI>(), "parent", hud);
		MiraController m = null;
		if (monster)
		{
			GameObject go = Put("Mira", "Monster", new Vector3(30, 0, 30)).AddComponent<Collider>().gameObject;
			go.AddComponent<Animator>();
			m = go.AddComponent<MiraController>();
			Level.Set(m, "miracules", go.AddComponent<ParticleSystem>());
			Level.Set(m, "miraFaceCamera", Level.Child(go, "Face").AddComponent<Camera>());
			Level.Set(m, "playerRaycastLayers", (LayerMask)(1 | 1 << LayerMask.NameToLayer("LocalPlayer")));
			Level.Set(go.AddComponent<MonsterDamageHandler>(), "monsterController", m);
		}
		l.Root.SetActive(true);
		Host.Step();
		MessageKit.post(27);
		return m;
	}

	[Fact]
	public void MiraMaterializesChargesHurtsOnceAChargeAndLeaves()
	{
		MiraController m = Mira(Node);
		for (int charge = 1; charge <= 2; charge++)
		{
			// Each charge starts with one more Mira sound. She must be at the node facing -x,
			// reach the heart, and take only 0.2 from two touches before sleeping at Away.
			Until(() => Count("Mira") == charge);
			Assert.True(At(Node, m) && m.transform.forward.x < -0.9f);
			Until(() => At(l.Heart.transform.position, m));
			float h = Health;
			Trigger(m, l.Player.transform);
			Trigger(m, l.Player.transform);
			Assert.Equal(h - 0.2f, Health, 3);
			Until(m.IsSleeping);
			Assert.True(At(Away, m));
		}
		Assert.Equal(1, Count("MiraHost"));
		Assert.DoesNotContain(MasterAudio.Playing, p => p.GroupName == "Mira");
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData(1.3f, false)]
	[InlineData(1.4f, true)]
	[InlineData(5.8f, true)]
	[InlineData(6f, false)]
	[InlineData(-4f, false)]
	public void MiraMaterializesOnlyBetweenTheDistancesInSight(float x, bool spot)
	{
		// Nodes at 1.4 and 5.8 are used while 1.3 and 6 are not, which bounds the allowed
		// distance. A node at -4 lies behind the wall at -2.5.
		MiraController m = Mira(new Vector3(x, 0, 0));
		Host.Run(17f);
		Assert.Equal(spot, At(new Vector3(x, 0, 0), m));
	}

	[Fact]
	public void SpeedUpShortensSleep()
	{
		MiraController m = Mira(Node);
		// After message 11, a whole sleep, measured from falling asleep to waking, must last 3.9
		// to 5.6 s.
		MessageKit.post(11);
		Until(() => !m.IsSleeping());
		float slept = Until(m.IsSleeping);
		Assert.InRange(Until(() => !m.IsSleeping()) - slept, 3.9f, 5.6f);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void TurnedOffOrShotMiraFadesForGood(bool shot)
	{
		MiraController m = Mira(Node);
		Until(() => m.GetComponent<Animator>().Triggers.Contains("charge"));
		// Either ending comes during the first charge. After 40 s transparency is 0 and no second
		// Mira sound has played.
		if (shot) m.GetComponent<vp_DamageHandler>().Damage(0.05f); else MessageKit.post(33);
		int beeps = Count("Success");
		Host.Run(40f);
		Assert.Equal(0f, Shader.GetGlobalFloat("_MiraTransparency"));
		Assert.Equal(1, Count("Mira"));
		Assert.DoesNotContain(MasterAudio.Playing, p => p.GroupName == "Mira");
		// Killed, she is silent to the detector, and her collider meets no one.
		if (shot) Assert.Equal((beeps, false), (Count("Success"), m.GetComponent<Collider>().enabled));
	}

	[Fact]
	public void DistortionPassesAndEndingShowsMirasFace()
	{
		MiraController m = Mira(Node);
		MessageKit<float>.post(46, 1f);
		// Message 46 with 1 sets distortion to 0.007, and it is gone within 1.1 s along with any
		// zap sound.
		Assert.Equal(0.007f, Shader.GetGlobalFloat("_MiraDistortion"), 4);
		Host.Run(1.1f);
		Assert.Equal(0f, Shader.GetGlobalFloat("_MiraDistortion"));
		Assert.DoesNotContain(MasterAudio.Playing, p => p.VariationName == "ElectricZap");
		MessageKit.post(10);
		// Message 10 gives the ending trigger within 3.1 s, with the face camera on and Mira at
		// Away.
		Host.Run(3.1f);
		Assert.Contains("ending_sequence", m.GetComponent<Animator>().Triggers);
		Assert.True(m.GetComponentInChildren<Camera>().enabled && At(Away, m));
		UnityEngine.Object.Destroy(m.gameObject);
		MessageKit<float>.post(46, 1f); // a destroyed Mira no longer answers
		// The only zap counted is the first one, and distortion stays at 0.
		Assert.Equal((1, 0f), (Count("ElectricZap"), Shader.GetGlobalFloat("_MiraDistortion")));
	}

	[Theory, InlineData(false), InlineData(true)]
	public void DetectorBeepsAndBlinksFasterAsMiraNears(bool walkAway)
	{
		MiraController m = Mira(Node);
		Until(() => Count("Mira") > 0);
		Assert.Equal(0, Count("Success"));
		if (walkAway) l.Player.transform.position = new Vector3(-16, 0, 0);
		var beeps = new List<float>();
		bool red = false;
		Until(() =>
		{
			// Records the time of each new beep and whether the icon ever turned red. At least two
			// beeps are needed, or beeps[1] throws.
			red |= icon.color.Equals(Color.red);
			if (Count("Success") > beeps.Count) beeps.Add(Time.time);
			return m.IsSleeping();
		});
		Assert.True(red);
		// Standing at x -16 spaces the first two beeps more than 0.5 s apart, while staying put
		// keeps them closer.
		Assert.Equal(walkAway, beeps[1] - beeps[0] > 0.5f);
	}

	[Fact]
	public void DetectorIsHiddenWithNoMonster()
	{
		Mira(Node, false);
		Assert.False(icon.gameObject.activeInHierarchy);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void PatrolsWalkBetweenTheNodes(bool bug)
	{
		// Until always gets false here, so the full 60 s runs while every touched node is
		// recorded.
		UnityEngine.Random.InitState(2);
		l = Level.Build(false);
		var nodes = new[] { new Vector3(5, 0, 0), new Vector3(0, 0, 5), new Vector3(-5, 0, 0) };
		foreach (Vector3 p in nodes) Put("Node", "node", p);
		Level.Child(l.Root, "Nodes").AddComponent<NodesManager>();
		GameObject go = Level.Child(l.Root, "Patrol");
		Animator animator = go.AddComponent<Animator>();
		if (bug) Level.Set(go.AddComponent<Bug>(), "agentSpeed", 3f); else go.AddComponent<Patrol>();
		l.Root.SetActive(true);
		var reached = new HashSet<Vector3>();
		Until(() => { reached.UnionWith(nodes.Where(p => At(p, go.transform))); return false; }, 60f);
		Assert.True(reached.Count >= 2);
		Assert.Empty(Host.Errors);
		if (bug)
		{
			Assert.Contains("Walk", animator.Triggers);
			// Every Attack_ trigger must come with one Bug sound.
			Assert.Equal(animator.Triggers.Count(t => t.StartsWith("Attack_")), Count("Bug"));
		}
	}

	// Two sliding doors; the player steps in.
	DoorManager Doors(bool locked)
	{
		l = Level.Build(false);
		DoorManager d = Level.Child(l.Root, "Doors").AddComponent<DoorManager>();
		DoorSLK Door(float z)
		{
			DoorSLK door = Level.Child(d.gameObject, "Door").AddComponent<DoorSLK>();
			door.transform.localPosition = new Vector3(0, 0, z);
			(door.translateValue, door.easeTime, door.waitTime, door.isRotated) = (2, 1, 2, true);
			return door;
		}
		(d.isLocked, d.door1, d.door2) = (locked, Door(1), Door(-1));
		l.Root.SetActive(true);
		Host.Step();
		Trigger(d, l.Player.transform);
		return d;
	}

	/// <summary>
	/// Open means both doors at x -2 and closed means x 0, each at its z of 1 or -1.
	/// </summary>
	static bool DoorsAt(DoorManager d, float x) => At(new Vector3(x, 0, 1), d.door1) && At(new Vector3(x, 0, -1), d.door2);

	[Fact]
	public void DoorsSlideOpenForThePlayerThenClose()
	{
		DoorManager d = Doors(false);
		// The doors are open by 1.1 s. After the player leaves they must close within 6 s, with
		// four doorOpen plays in all.
		Host.Run(1.1f);
		Assert.True(DoorsAt(d, -2));
		Trigger(d, l.Player.transform, false);
		Host.Run(6f);
		Assert.True(DoorsAt(d, 0));
		Assert.Equal(4, Count("doorOpen"));
	}

	[Fact]
	public void DoorsStayOpenWhileAnyoneIsInside()
	{
		DoorManager d = Doors(false);
		Collider monster = Put("Mira", "Monster", Vector3.zero).AddComponent<Collider>();
		Host.Run(5f);
		Trigger(d, monster.transform);
		Trigger(d, l.Player.transform, false);
		// Waits up to 20 s for the doors to move, yet they must still be open, held by the monster
		// inside, until it leaves too.
		Until(() => !DoorsAt(d, -2), 20f);
		Assert.True(DoorsAt(d, -2));
		Trigger(d, monster.transform, false);
		Host.Run(5f);
		Assert.True(DoorsAt(d, 0));
	}

	[Fact]
	public void ALockedDoorIgnoresEntries()
	{
		DoorManager d = Doors(true);
		// Locked doors are still closed 2 s after the player entered.
		Host.Run(2f);
		Assert.True(DoorsAt(d, 0));
	}
}
