// The host's part: sets the level up as its scene would, then plays it a frame per typed line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Player player = null;
WitchHunter witch = null;
LevelManager levelManager = null;
GameObject animal = null, hourglass = null;
float time = 0;
SetUp();
// Each line is one command: "go x z" moves the player, "face x z" turns it toward a point, "wait
// s" runs s seconds, "playAgain" asks for a reload, and any other words count as keys pressed for
// one frame.
for (string line; (line = Console.ReadLine()) != null;) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	int frames = 1;
	string[] pressed = new string[0];
	if (w.Length == 3 && w[0] == "go") {
		player.transform.position = At(w[1], w[2]);
	} else if (w.Length == 3 && w[0] == "face") {
		player.transform.rotation = Quaternion.LookRotation(At(w[1], w[2]) - player.transform.position);
	} else if (w.Length == 2 && w[0] == "wait") {
		// Each frame is 0.1 s, so "wait 1.5" runs 15 frames and "wait 0" only prints the state.
		frames = (int) Math.Round(float.Parse(w[1]) * 10);
	} else if (line.Trim() == "playAgain") {
		levelManager.playAgain();
	} else {
		pressed = w;
	}
	for (int i = 0; i < frames; i++) {
		time += 0.1f;
		// A true result means a level was loaded and the scene emptied, so SetUp rebuilds it and
		// rebinds the fields the printout reads.
		if (Engine.Frame(0.1f, pressed)) {
			Console.WriteLine($"level {Application.loadedLevel} loaded");
			SetUp();
		}
	}
	// A dart kill removes the witch a moment later, so its object is checked for before it is
	// read.
	string hunter = Engine.Objects.Contains(witch.gameObject)
		? $"{witch.transform.position} {witch.GetComponent<Animator>().state ?? "-"}" : "gone";
	Console.WriteLine($"t={time:0.0} level={Application.loadedLevel} player={player.transform.position} "
		+ $"inventory=\"{player.inventoryLabel.text}\" knife=\"{player.craftingNotifier.text}\" dart=\"{player.craftDart.text}\" "
		+ $"crosshair={player.crossHair.enabled} witch={hunter} animal={animal.transform.position} hourglass={hourglass.transform.position}");
}

Vector3 At(string x, string z) => new Vector3(float.Parse(x), 0, float.Parse(z));

GameObject Body(string name, float x, float z, float radius = 0, bool trigger = true) {
	GameObject go = new GameObject(name);
	go.transform.position = new Vector3(x, 0, z);
	if (radius > 0) {
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
	}
	return go;
}

void SetUp() {
	GameObject p = Body("Player", 0, 0, 0.5f, false);
	p.tag = "Player";
	p.AddComponent<Rigidbody>();
	player = p.AddComponent<Player>();
	player.inventoryLabel = p.AddComponent<Text>();
	player.craftingNotifier = p.AddComponent<Text>();
	player.craftDart = p.AddComponent<Text>();
	player.crossHair = p.AddComponent<RawImage>();
	player.crossHair.enabled = false;
	player.knife = new GameObject("Knife");
	player.knife.SetActive(false);
	player.knifeSpawnPoint = Body("KnifeSpawnPoint", 0.3f, 0.5f);
	player.knifeSpawnPoint.transform.parent = p.transform;
	p.AddComponent<PosionDartGun>().player = player;

	Body("CraftingArea", -5, 0, 2).AddComponent<CraftingArea>().player = player;
	Body("KillBox", 0, -15, 2).AddComponent<KillBox>();
	SpawnPickUps spawner = new GameObject("SpawnPickUps").AddComponent<SpawnPickUps>();
	spawner.pickUps = new[] { "Rose", "Lily", "Poppy" }.Select(n => Body(n, 0, 0, 0.5f)).ToArray();
	foreach (GameObject flower in spawner.pickUps) {
		flower.AddComponent<Flower>().player = player;
		flower.SetActive(false);
	}
	spawner.spawnLocations = new[] { (0, 5), (5, 0), (-5, 5), (5, -5) }.Select(l => Body("SpawnLocation", l.Item1, l.Item2)).ToArray();

	GameObject h = Body("WitchHunter", 12, 8, 0.5f, false);
	h.tag = "Enemy";
	h.AddComponent<Animator>();
	witch = h.AddComponent<WitchHunter>();
	// The witch starts about 2.83 from (10, 10), its nearest way point, and about 14.4 from the
	// player at the origin, beyond its sight range of 8.
	witch.wayPoints = new[] { (10, 10), (20, 10), (20, 20), (10, 20) }.Select(l => Body("WayPoint", l.Item1, l.Item2).transform).ToArray();
	witch.patrolSpeed = 2;
	witch.chaseSpeed = 3;
	witch.rotationSpeed = 5;
	witch.sightRange = 8;
	witch.attackRange = 1.5f;

	animal = Body("Animal", -10, 10);
	animal.AddComponent<WanderAI>().timeBetweenDecisions = 2;
	hourglass = Body("Hourglass", 0, 2);
	hourglass.AddComponent<Timer>().speed = 30;
	levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
}
