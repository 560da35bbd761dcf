// Plays the example's scenes as a player would: through clicks on the drawn buttons, held input and frames.
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// The menu of a new run, from empty PlayerPrefs unless a test keeps them.
	public static void Menu(bool keepPrefs = false)
	{
		Engine.Reset();
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Step(2);
	}

	// The game scene, at a level with upgrade points spent in that order, as a saved run leaves them.
	public static void Game(int level = 0, params int[] spent)
	{
		Menu();
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("AttributePoints", 24 - spent.Length);
		for (int i = 0; i < spent.Length; i++)
		{
			PlayerPrefs.SetInt("PointsSpendOrder" + i, spent[i]);
			PlayerPrefs.SetInt("currentInvestmentDownLines" + spent[i] / 6, spent[i] % 6 + 1);
		}
		Click("Play");
	}

	// The click's frame, and the next one that draws what the click did.
	public static void Click(string text)
	{
		Drawn button = GUI.drawn.First(d => d.kind == "button" && d.text == text);
		Input.Click(new Vector2(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2));
		Engine.Step(2);
	}

	// Opens the upgrade grid, buys the first upgrade that is open to buy, and resumes.
	public static void BuyFirstUpgrade()
	{
		Click("Upgrades");
		Click(GUI.drawn.First(d => d.style == "UpgradeButton").text);
		Click("Resume");
	}

	public static bool Shows(string text) { return GUI.drawn.Any(d => d.text == text); }
	public static GameObject Player { get { return GameObject.Find("Player"); } }
	public static CharacterControls Ship { get { return Player.GetComponent<CharacterControls>(); } }
	public static GameGUI Gui { get { return Camera.main.GetComponent<GameGUI>(); } }
	public static Spawner Spawner { get { return Camera.main.GetComponent<Spawner>(); } }
	public static int Count(string tag) { return Engine.Objects.Count(o => o.tag == tag); }

	public static T Spawn<T>(GameObject prefab, float x, float y) where T : Component
	{
		return ((GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity)).GetComponent<T>();
	}

	// An enemy that has started (Start sets its health from the level) and is then shot down.
	public static void Kill()
	{
		EnemyHealth enemy = Spawn<EnemyHealth>(Spawner.NormalEnemies[0], 10, 0);
		Engine.Step();
		enemy.Health = 0;
		Engine.Step();
	}

	// A bullet of the normal enemy (kind 0) or of the homing one (kind 1).
	public static EnemyBullet EnemyBulletAt(float x, float y, int kind = 0)
	{
		return Spawn<EnemyBullet>(Spawner.NormalEnemies[kind].GetComponent<EnemyHealth>().EnemyBullet, x, y);
	}

	// Aims with the mouse at a point of the screen, in pixels from the bottom left, and holds Fire1.
	public static void FireAt(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetButton("Fire1", true);
	}
}
