// The two scenes that the engine would load, built from the game's own scripts, with the values
// that the inspector would hold set once here.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// Scene 0 is the menu and scene 1 the game, as MenuGUI and GameGUI load them.
	public static void Register()
	{
		// A scene's index is its position in the order of registration: Menu is 0 and Game is 1.
		Engine.AddScene("Menu", BuildMenu);
		Engine.AddScene("Game", BuildGame);
	}

	// Each row's upgrade a point, with what the third and the sixth point of the row add.
	static readonly string[][] Rows =
	{
		new[] { "Combo +0.1 s, +50 points", "time slows with the combo", "slow motion after a kill" },
		new[] { "Magazine +2, damage +5", "explosive bullets", "bigger explosions" },
		new[] { "Health +10, speed +2", "armour: 10% less damage", "heal 1 a kill" },
		new[] { "Reload -0.1 s, fire rate -0.02 s", "two bullets a shot", "three bullets a shot" },
	};
	/// <summary>
	/// Gives 24 strings, six for each row in row order. Index 8 is row 1 with point 3: "Magazine
	/// +2, damage +5, explosive bullets (3/6)".
	/// </summary>
	static readonly string[] UpgradeDescriptions = Rows.SelectMany(row => Enumerable.Range(1, 6).Select(point =>
		row[0] + (point == 3 ? ", " + row[1] : point == 6 ? ", " + row[2] : "") + " (" + point + "/6)")).ToArray();

	/// <summary>
	/// There are three background colours and three star colours, and the camera script receives
	/// both arrays.
	/// </summary>
	static readonly Color[] BackgroundColors = { new Color(0.05f, 0.05f, 0.2f), new Color(0.25f, 0.05f, 0.2f), new Color(0.05f, 0.2f, 0.2f) };
	static readonly Color[] StarColors = { new Color(1, 1, 0.6f), new Color(0.6f, 1, 1), new Color(1, 0.6f, 1) };

	static GUISkin Skin()
	{
		// The styles carry only names. FindStyle returns null for any name that is not listed
		// here, and GUI records the style's name in each draw.
		string[] styles = { "Header", "MenuButton", "HUDText", "HUDTextSmall", "ReloadButton", "CenteredLabel", "UpgradeButton", "UpgradeButtonUnlocked", "UpgradeButtonLocked", "BottomRight" };
		return new GUISkin { name = "Skin", customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
	}

	/// <summary>
	/// The name is all the texture carries, and it is what a drawn texture shows as its text.
	/// </summary>
	static Texture2D Texture(string name) { return new Texture2D(1, 1) { name = name }; }

	static GameObject Child(string name, GameObject parent)
	{
		var child = new GameObject(name);
		// Parenting makes Engine.Prefab's recursion over children take the child out of play along
		// with its parent.
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Adds the collider before T, so it exists by the time T is added. Triggers are used for
	/// bullets, explosions and sight, and solid circles for ships and meteors. T is returned so its
	/// fields can be set.
	/// </summary>
	static T Circle<T>(GameObject o, float radius, bool trigger) where T : Component, new()
	{
		var collider = o.AddComponent<CircleCollider2D>();
		collider.radius = radius;
		collider.isTrigger = trigger;
		return o.AddComponent<T>();
	}

	// The main camera at z = -10, looking along z at the plane of play.
	static GameObject MainCamera(Color flash)
	{
		// The MainCamera tag is what Camera.main searches for.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		// Half the view height is 20 world units. At 1920x1080 the half width is 20 * 1920 / 1080,
		// about 35.56.
		camera.AddComponent<Camera>().orthographicSize = 20;
		// The stars are a separate root object, not a child of the camera.
		var stars = new GameObject("BGStars");
		stars.AddComponent<ParticleSystem>();
		var colours = camera.AddComponent<cameraBGColorLerp>();
		colours.colors = BackgroundColors;
		colours.Starcolors = StarColors;
		colours.flashColor = flash;
		colours.BGStars = stars;
		return camera;
	}

	static void BuildMenu()
	{
		GameObject camera = MainCamera(new Color(1, 1, 1));
		camera.AddComponent<MenuGUI>().GUIskin = Skin();
		for (int i = 0; i < 4; i++)
		{
			var ship = new GameObject("ScreenSaverEnemy");
			// The four ships sit at (-12, -3), (-4, 3), (4, -3) and (12, 3).
			ship.transform.position = new Vector3(i * 8 - 12, i % 2 * 6 - 3, 0);
			ship.AddComponent<ScreenSaverEnemy>();
		}
	}

	static void BuildGame()
	{
		GUISkin skin = Skin();
		GameObject camera = MainCamera(new Color(0.8f, 0.1f, 0.1f));

		// Prefabs
		// Tagged as the player's bullet that it comes from, so that other bullets pass through it.
		var explosion = new GameObject("Explosion") { tag = "PlayerBullet" };
		// The explosion is built before the bullet because the bullet's Explosion field refers to
		// it. The corpse and the texts come before the enemies for the same reason.
		Circle<Explosion>(explosion, 0.1f, true);
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<DestroyAfterTime>().LifeTime = 1;
		// Once taken out of play, the template neither updates nor draws, and only its copies act.
		Engine.Prefab(explosion);

		var bullet = new GameObject("PlayerBullet") { tag = "PlayerBullet" };
		Circle<BulletBehavioud>(bullet, 0.3f, true).Explosion = explosion;
		bullet.AddComponent<TrailRenderer>();
		Engine.Prefab(bullet);

		var corpse = new GameObject("Corpse");
		corpse.AddComponent<DestroyAfterTime>().LifeTime = 2;
		Engine.Prefab(corpse);

		var pointsText = new GameObject("PointsText");
		pointsText.AddComponent<GUIText>().fontSize = 60;
		pointsText.AddComponent<PointsTextBehaviour>();
		Engine.Prefab(pointsText);

		var inGameText = new GameObject("InGameText");
		inGameText.AddComponent<GUIText>().fontSize = 100;
		inGameText.AddComponent<PointsTextBehaviour>();
		Engine.Prefab(inGameText);

		// The result holds the normal enemy first, then the homing one, and each has its own
		// bullet prefab.
		GameObject[] enemies = new[] { ProjectileType.normal, ProjectileType.homing }.Select(type =>
		{
			var enemyBullet = new GameObject("EnemyBullet " + type) { tag = "EnemyBullet" };
			Circle<EnemyBullet>(enemyBullet, 0.3f, true).theType = type;
			enemyBullet.AddComponent<TrailRenderer>();
			Engine.Prefab(enemyBullet);

			var enemy = new GameObject("Enemy " + type) { tag = "Enemy" };
			enemy.AddComponent<Rigidbody2D>();
			EnemyHealth health = Circle<EnemyHealth>(enemy, 1, false);
			// Normal enemies get strength 6 and homing ones 3.
			health.EnemyStrength = type == ProjectileType.normal ? 6 : 3;
			health.Corpse = corpse;
			health.pointsText = pointsText;
			health.pointsValue = 100;
			health.EnemyBullet = enemyBullet;
			// The sight is a child trigger of radius 6, so it is taken out of play along with the
			// enemy prefab.
			Circle<enemySight>(Child("EnemySight", enemy), 6, true).tag = "EnemySight";
			// Engine.Prefab returns the template it is given, so the Select collects the enemy
			// prefabs.
			return Engine.Prefab(enemy);
		}).ToArray();

		var meteor = new GameObject("Meteor") { tag = "Meteor" };
		meteor.AddComponent<Rigidbody2D>();
		Circle<MeteorDestroyer>(meteor, 0.5f, false);
		Engine.Prefab(meteor);

		// The player, its gun turned so that the gun's forward is the ship's right, and the touch sticks
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<LineRenderer>();
		CharacterControls controls = Circle<CharacterControls>(player, 0.8f, false);
		GameObject gun = Child("Gun", player);
		// A 90 degree turn about y takes forward (0, 0, 1) to (1, 0, 0), the ship's right.
		gun.transform.localRotation = Quaternion.AngleAxis(90, Vector3.up);
		WeaponFire weapon = gun.AddComponent<WeaponFire>();
		weapon.Bullet = bullet;
		weapon.magSize = 10;
		weapon.bulletRange = 3;
		var sticks = new GameObject("Joysticks");
		// The sticks object stays in play, so its four children can be found by name below.
		foreach (string name in new[] { "LeftBase", "LeftJoystick", "RightBase", "RightJoystick" })
		{
			GUITexture texture = Child(name, sticks).AddComponent<GUITexture>();
			// Each texture is 160x160 pixels at the bottom left. GUI flips y, so at 1080 high it
			// is recorded with its top at 920.
			texture.pixelInset = new Rect(0, 0, 160, 160);
		}
		controls.GUIskin = skin;
		// Find runs after the loop above has made these children, so the order matters.
		controls.leftJoystick = GameObject.Find("LeftJoystick").AddComponent<DynamicJoystick>();
		controls.rightJoystick = GameObject.Find("RightJoystick").AddComponent<DynamicJoystick>();
		controls.JoysticksGO = sticks;
		controls.Gun = gun;
		controls.HealthBG = Texture("HealthBG");
		controls.HealthBarFull = Texture("HealthBarFull");
		controls.ammoBar = Texture("ammoBar");
		controls.AimColor = new Color(0, 1, 0, 0.8f);
		controls.EndAimColor = new Color(0, 1, 0, 0);
		controls.ReloadingAimColor = new Color(1, 0, 0, 0.8f);
		controls.ReloadingEndAimColor = new Color(1, 0, 0, 0);

		GameGUI gui = camera.AddComponent<GameGUI>();
		gui.GUIskin = skin;
		gui.Tick = Texture("Tick");
		gui.UpgradeDescriptions = UpgradeDescriptions;
		gui.InGameText = inGameText;
		gui.ExpBarBG = Texture("ExpBarBG");
		gui.ExpBar = Texture("ExpBar");
		Spawner spawner = camera.AddComponent<Spawner>();
		spawner.NormalEnemies = enemies;
		spawner.Meteors = new[] { meteor };
		// The array is empty rather than null, so there are no pickups to spawn.
		spawner.Pickups = new GameObject[0];
		// The camera follows the live player object, not a prefab.
		camera.AddComponent<CameraControls>().Player = player;
		camera.AddComponent<Vignetting>();
	}
}
