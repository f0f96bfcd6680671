using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test sets a scene up as the editor would, from an empty scene; one class, so they run one at a time.
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, and Engine keeps its objects statically, so each
	/// test starts by emptying it.
	/// </summary>
	public GameTests() {
		Engine.Clear();
	}

	static GameObject Make(string name, float x, float z, float radius = 0, bool trigger = false) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0, z);
		if (radius > 0) {
			SphereCollider c = go.AddComponent<SphereCollider>();
			c.radius = radius;
			c.isTrigger = trigger;
		}
		return go;
	}

	static Player MakePlayer() {
		GameObject go = Make("Player", 0, 0, 0.5f);
		go.tag = "Player";
		go.AddComponent<Rigidbody>();
		Player player = go.AddComponent<Player>();
		player.inventoryLabel = go.AddComponent<Text>();
		player.craftingNotifier = go.AddComponent<Text>();
		player.craftDart = go.AddComponent<Text>();
		player.crossHair = go.AddComponent<RawImage>();
		return player;
	}

	static WitchHunter MakeWitchHunter(float z, params Vector3[] wayPoints) {
		GameObject go = Make("WitchHunter", 0, z, 0.5f);
		go.tag = "Enemy";
		go.AddComponent<Animator>();
		WitchHunter witch = go.AddComponent<WitchHunter>();
		witch.wayPoints = wayPoints.Select(p => Make("WayPoint", p.x, p.z).transform).ToArray();
		return witch;
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, was {actual}");
	}

	[Fact]
	public void WitchHunterPatrolsFromTheNearestWayPointAndWraps() {
		WitchHunter witch = MakeWitchHunter(0, new Vector3(0, 0, -10), new Vector3(0, 0, 4), new Vector3(4, 0, 4));
		witch.patrolSpeed = 2;
		witch.rotationSpeed = 100;

		// The nearest way point is (0, 0, 4), 4 away against 10, and at 2 per second a 0.5 s frame
		// moves 1 unit.
		Engine.Frame(0.5f);
		Near(new Vector3(0, 0, 1), witch.transform.position);
		for (int i = 0; i < 7; i++) {
			Engine.Frame(0.5f);
		}
		Near(new Vector3(4, 0, 4), witch.transform.position);
		Engine.Frame(0.5f);
		// Past the last way point it wraps to the first, √212 ≈ 14.56 away, and is one unit closer
		// after the frame.
		Assert.Equal(Vector3.Distance(new Vector3(4, 0, 4), new Vector3(0, 0, -10)) - 1,
			Vector3.Distance(witch.transform.position, new Vector3(0, 0, -10)), 3);
	}

	[Fact]
	public void WitchHunterChasesAPlayerInSightAndCatchesIt() {
		Player player = MakePlayer();
		player.transform.position = new Vector3(6, 0, 1);
		WitchHunter witch = MakeWitchHunter(0, new Vector3(0, 0, -50));
		witch.sightRange = 10;
		witch.attackRange = 2;
		witch.chaseSpeed = 2;
		GameObject wall = Make("Wall", 0, 3, 1);

		Engine.Frame(0.5f);
		Engine.Frame(0.5f);
		player.transform.position = new Vector3(0, 0, 6);
		Engine.Frame(0.5f);
		// The player is straight ahead at 6, but the wall at (0, 0, 3) stands between, and the
		// witch is expected to stay put.
		Engine.Frame(0.5f);
		Near(Vector3.zero, witch.transform.position);

		wall.SetActive(false);
		Engine.Frame(0.5f);
		Engine.Frame(0.5f);
		Near(new Vector3(0, 0, 1), witch.transform.position);
		int frames = 0;
		// The && stops counting on the frame that loads a level, so frames holds only the frames
		// before it.
		while (!Engine.Frame(0.5f) && frames++ < 10) {
		}
		Assert.Equal(4, frames);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Engine.Objects);
	}

	[Fact]
	public void PosionDartKillsTheWitchHunterOnlyWhenADartIsHeld() {
		Player player = MakePlayer();
		PosionDartGun gun = player.gameObject.AddComponent<PosionDartGun>();
		gun.player = player;
		WitchHunter witch = MakeWitchHunter(10, new Vector3(0, 0, 10));
		Animator animator = witch.GetComponent<Animator>();

		Engine.Frame(0.1f, "Fire1");
		Assert.Null(animator.state);

		player.haveDart = true;
		Engine.Frame(0.1f, "Fire1");
		Assert.Equal("Dead", animator.state);
		Assert.False(player.haveDart);
		// Still present 1.1 s after the shot and gone 0.1 s later, which brackets the removal
		// delay.
		Engine.Frame(1.1f);
		Assert.Contains(witch.gameObject, Engine.Objects);
		Engine.Frame(0.1f);
		Assert.DoesNotContain(witch.gameObject, Engine.Objects);

		// With the witch gone, firing still spends the dart.
		player.haveDart = true;
		Engine.Frame(0.1f, "Fire1");
		Assert.False(player.haveDart);
	}

	[Fact]
	public void PlayerCraftsAKnifeOrADartInsideTheCraftingArea() {
		Player player = MakePlayer();
		GameObject knife = new GameObject("Knife");
		knife.SetActive(false);
		player.knife = knife;
		player.knifeSpawnPoint = Make("KnifeSpawnPoint", 0.5f, 1);
		player.knifeSpawnPoint.transform.parent = player.transform;
		player.craftable = true;

		Engine.Frame(0.1f);
		Assert.Contains("\"k\"", player.craftingNotifier.text);
		Assert.Contains("\"v\"", player.craftDart.text);

		Engine.Frame(0.1f, "k");
		GameObject made = Engine.Objects.Single(o => o.name == "Knife" && o.activeSelf);
		Assert.True(player.haveKnife);
		Assert.Same(player.knifeSpawnPoint.transform, made.transform.parent);
		Near(new Vector3(0.5f, 0, 1), made.transform.position);
		Near(new Vector3(0.11f, 1, 0.11f), made.transform.localScale);
		Engine.Frame(0.1f);
		Assert.Equal("", player.craftingNotifier.text + player.craftDart.text);

		player.haveKnife = false;
		Engine.Frame(0.1f, "v");
		Assert.True(player.haveDart);
		Assert.True(player.crossHair.enabled);

		player.haveDart = false;
		player.craftable = false;
		Engine.Frame(0.1f);
		Assert.Equal("", player.craftingNotifier.text + player.craftDart.text);
		Assert.False(player.crossHair.enabled);
	}

	[Fact]
	public void PlayerWithTheKnifeDestroysWhatItCollidesWith() {
		Player player = MakePlayer();
		GameObject first = Make("Rock", 0, 0.5f, 0.5f);
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		Assert.Contains(first, Engine.Objects);

		player.haveKnife = true;
		GameObject second = Make("Rock", 0.5f, 0, 0.5f);
		Engine.Frame(0.1f);
		Assert.DoesNotContain(second, Engine.Objects);
		// The first rock still touches the player yet survives, so only a new contact destroys
		// something.
		Assert.Contains(first, Engine.Objects);
	}

	[Fact]
	public void PlayerPicksUpFlowersIntoTheInventory() {
		Player player = MakePlayer();
		foreach (var (name, z) in new[] { ("First", 2f), ("Second", 4f) }) {
			Make(name, 0, z, 0.5f, true).AddComponent<Flower>().player = player;
		}

		// At the origin the player's 0.5 radius reaches no flower, since the nearest is 2 away.
		Engine.Frame(0.1f);
		player.transform.position = new Vector3(0, 0, 2);
		Engine.Frame(0.1f);
		Assert.Equal("First", player.inventoryLabel.text);
		player.transform.position = new Vector3(0, 0, 4);
		Engine.Frame(0.1f);
		// Names follow pickup order, joined by a comma and a space.
		Assert.Equal("First, Second", player.inventoryLabel.text);
		Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<Flower>() != null);
	}

	[Fact]
	public void CraftingAreaSetsCraftableWhileThePlayerIsInside() {
		Player player = MakePlayer();
		Make("CraftingArea", 10, 0, 2, true).AddComponent<CraftingArea>().player = player;

		Engine.Frame(0.1f);
		Assert.False(player.craftable);
		// The area reaches 2 from x = 10, so x = 9 is inside and the origin is not.
		player.transform.position = new Vector3(9, 0, 0);
		Engine.Frame(0.1f);
		Assert.True(player.craftable);
		player.transform.position = Vector3.zero;
		Engine.Frame(0.1f);
		Assert.False(player.craftable);
	}

	[Fact]
	public void KillBoxAndPlayAgainLoadLevels() {
		MakePlayer();
		Make("KillBox", 0, 0, 1, true).AddComponent<KillBox>();
		Assert.True(Engine.Frame(0.1f));
		Assert.Equal(2, Application.loadedLevel);

		// playAgain only asks for the load, which happens with the next frame.
		new GameObject("LevelManager").AddComponent<LevelManager>().playAgain();
		Assert.True(Engine.Frame(0.1f));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void WanderAIMovesOrTurns() {
		WanderAI animal = new GameObject("Animal").AddComponent<WanderAI>();
		animal.timeBetweenDecisions = 1;
		for (int i = 0; i < 200; i++) {
			Engine.Frame(0.5f);
		}
		Assert.True(animal.transform.position.z != 0 || animal.transform.rotation.y != 0);
	}

	[Fact]
	public void TimerTurnsTheHourglassAboutTheOrigin() {
		Timer timer = Make("Hourglass", 0, 1).AddComponent<Timer>();
		timer.speed = 90;
		Engine.Frame(1);
		// Going from (0, 0, 1) to (0, 1, 0) is 90 degrees about the x axis in 1 s, so speed is in
		// degrees per second.
		Near(Vector3.up, timer.transform.position);
	}

	[Fact]
	public void SpawnPickUpsPutsEachPickupOnceAtItsOwnSpawnLocation() {
		SpawnPickUps spawner = new GameObject("Spawner").AddComponent<SpawnPickUps>();
		spawner.pickUps = new[] { "A", "B", "C" }.Select(name => new GameObject(name)).ToArray();
		spawner.spawnLocations = Enumerable.Range(1, 4).Select(i => Make("Location", i, 0)).ToArray();
		foreach (GameObject pickUp in spawner.pickUps) {
			pickUp.SetActive(false);
		}

		Engine.Frame(0.1f);
		// activeSelf leaves out the inactive originals, and the one-letter names leave out the
		// spawner and the locations.
		GameObject[] copies = Engine.Objects.Where(o => o.activeSelf && o.name.Length == 1).ToArray();
		Assert.Equal(new[] { "A", "B", "C" }, copies.Select(o => o.name).OrderBy(n => n));
		Assert.Equal(3, copies.Select(o => o.transform.position.x).Distinct().Count());
		// There are three pickups and four locations, so each copy sits at a different x from 1 to
		// 4 and one location stays empty.
		Assert.All(copies, o => Assert.Contains(o.transform.position.x, new[] { 1f, 2, 3, 4 }));
	}

	[Fact]
	public void KillEnemySwapsTheWalkingModelForTheDeathModel() {
		EnemyDeath enemy = new GameObject("Enemy").AddComponent<EnemyDeath>();
		enemy.walking = new GameObject("Walking");
		enemy.death = new GameObject("Death");
		enemy.death.SetActive(false);
		enemy.KillEnemy();
		Assert.False(enemy.walking.activeSelf);
		Assert.True(enemy.death.activeSelf);
	}
}
