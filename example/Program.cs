// The example host: does the Unity player's part. It lays out each scene's objects as the scene holds them,
// loads the scene named on the command line, and passes the player's commands in from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Scenes must be registered before Load, because the first frame looks the pending scene up by
	/// name and an unknown name throws; each line read afterwards runs as one command until
	/// standard input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		RegisterScenes();
		Engine.Load(args[0]);
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>
	/// Registering again replaces the builder for that name, so the tests can call this once per
	/// test.
	/// </summary>
	public static void RegisterScenes()
	{
		Engine.Register("GunSelection", GunSelectionScene);
		Engine.Register("GamePlay", GamePlayScene);
		Engine.Register("Store", StoreScene);
	}

	/// <summary>
	/// The private fields filled through Serialize must exist on GunSelection under exactly these
	/// names, or the call throws.
	/// </summary>
	static void GunSelectionScene()
	{
		new GameObject("AdManager").AddComponent<AdManager>();
		var screen = new GameObject("GunSelection");
		screen.AddComponent<ButtonCanvasEvents>();
		var selection = screen.AddComponent<GunSelection>();
		selection.content = new GameObject("Content");
		selection.totalMoneyTxt = Add<Text>("TotalMoney");
		selection.euipBtnAnimation = Inactive("EquipAnimation");
		selection.nextBtnAnimation = Inactive("NextAnimation");
		// Nine equip texts, Equip0 to Equip8, one for each entry of allCosts.
		selection.allEquipTexts = Enumerable.Range(0, 9).Select(i => Add<Text>("Equip" + i)).ToArray();
		// Slots 5..7 call Gun6Selection..Gun8Selection, so costs 6..8 are the prices that slots 5..7 show.
		selection.allCosts = new[] { 0, 5000, 25000, 50000, 100000, 150000, 150000, 250000, 300000 };
		foreach (var stat in new[] { "Power", "Damage", "Range", "Accuracy", "Magazine", "Mobility" })
			Serialize(selection, "_" + stat.ToLower(), Add<Image>(stat));
		Serialize(selection, "_guns", new GameObject("Guns").transform);
		var price = Add<Text>("Price");
		// The price text hangs under PricePanel, so code can reach the panel through the text's
		// transform.parent.
		price.transform.parent = new GameObject("PricePanel").transform;
		Serialize(selection, "_price", price);
	}

	static void GamePlayScene()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		var hud = new GameObject("HUD").AddComponent<HUD>();
		hud.healthBar = Add<Image>("HealthBar");
		hud.bloodSplatter = Add<Image>("BloodSplatter");
		new GameObject("WatchvideoPop").AddComponent<WatchvideoPop>().popup = Inactive("WatchVideoPopup");
		var camera = Add<Camera>("MainCamera").gameObject;
		camera.transform.position = new Vector3(0, 1.6f, 0);
		camera.AddComponent<CameraShakeNew>();
		var player = new GameObject("Player");
		player.AddComponent<RotationController>();
		// The aim area spans x 480 to 960 and y 0 to 540; a drag starts at its centre, (720, 270).
		player.AddComponent<InputControllerMobile>().touchAim = new TouchScreenVal { area = new Rect(480, 0, 480, 540), texture = new Texture2D() };
		new GameObject("tankShoot").AddComponent<AudioSource>();
		var helicopter = Point("Helicopter", 0, 20, 60).gameObject;
		var ai = helicopter.AddComponent<HelicopterAi>();
		ai.target = Point("Target", 0, 20, 30);
		ai.reachedTarget = Point("ReachedTarget", 0, 15, 25);
		ai.changeTarget = Point("ChangeTarget", 15, 15, 25);
		ai.player = player;
		ai.smoothPosition = 5;
		ai.smoothRotation = 2;
		ai.speed = 10;
		ai.guns = new[] { "GunLeft", "GunRight" }.Select(name =>
		{
			var gun = new GameObject(name);
			gun.AddComponent<EnemyShoot>().muzzleFlash = Inactive(name + "Flash");
			return gun;
		}).ToArray();
	}

	static void StoreScene()
	{
		new GameObject("StorePanel").AddComponent<StoreItemTweens>().storeItems = new[] { new GameObject("Item0"), new GameObject("Item1") };
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	/// <summary>
	/// Inactive objects get no Awake, Update or OnGUI calls from the frame loop and are skipped by
	/// GameObject.Find.
	/// </summary>
	static GameObject Inactive(string name)
	{
		var gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	static Transform Point(string name, float x, float y, float z)
	{
		var transform = new GameObject(name).transform;
		transform.position = new Vector3(x, y, z);
		transform.eulerAngles = new Vector3(0, 180, 0);
		return transform;
	}

	static void Serialize(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>
	/// Matches the class name exactly and takes the first such component in creation order,
	/// inactive objects included; no match throws.
	/// </summary>
	static Component Find(string type) => Engine.objects.SelectMany(o => o.components).First(c => c.GetType().Name == type);

	/// <summary>
	/// Invariant culture, so "0.5" parses the same whatever the locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Carries out one of the player's commands: press, drag, wait or show.</summary>
	public static void Command(string line)
	{
		// An empty line gives no first word and falls through to the usage text.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "press":
				// For "press HUD.HurtPlayer 50", names is HUD and HurtPlayer, and "50" is
				// converted to the method's parameter type; one frame then runs so Update sees the
				// result.
				var names = words[1].Split('.');
				var component = Find(names[0]);
				var method = component.GetType().GetMethod(names[1]);
				method.Invoke(component, method.GetParameters().Select((p, i) => Convert.ChangeType(words[2 + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
				Engine.Frame();
				break;
			case "drag":
				// For "drag 10 4" the finger starts at the aim area's centre (720, 270) and ends
				// at (730, 274), over three frames: Began, Moved with delta (10, 4), then Ended.
				var area = ((InputControllerMobile)Find("InputControllerMobile")).touchAim.area;
				var start = new Vector2(area.x + area.width / 2, area.y + area.height / 2);
				var delta = new Vector2(Number(words[1]), Number(words[2]));
				var end = new Vector2(start.x + delta.x, start.y + delta.y);
				Finger(TouchPhase.Began, start, Vector2.zero);
				Finger(TouchPhase.Moved, end, delta);
				Finger(TouchPhase.Ended, end, Vector2.zero);
				// Clearing the touches keeps the Ended touch from being seen again by later
				// frames.
				Input.touches = new Touch[0];
				break;
			case "wait":
				// Seconds become whole frames: wait 0.5 runs 30.
				Engine.Run(Number(words[1]));
				break;
			case "show":
				// Takes the first object with that exact name, inactive ones included; an unknown
				// name throws.
				Show(Engine.objects.First(o => o.name == words[1]));
				break;
			default:
				Console.WriteLine("commands: press Component.Method [ARGUMENT], drag DX DY, wait SECONDS, show NAME");
				break;
		}
	}

	/// <summary>One finger touches the screen in this phase for one frame.</summary>
	public static void Finger(TouchPhase phase, Vector2 position, Vector2 delta)
	{
		// Every touch made here has fingerId 0, so successive calls act as one finger.
		Input.touches = new[] { new Touch { phase = phase, position = position, deltaPosition = delta } };
		Engine.Frame();
	}

	static void Show(GameObject shown)
	{
		var transform = shown.transform;
		var line = $"{shown.name}: active {shown.activeSelf}, position {transform.position}, angles {transform.eulerAngles}, scale {transform.localScale}";
		var image = shown.GetComponent<Image>();
		if (image != null)
			line += string.Format(CultureInfo.InvariantCulture, ", fill {0:F2}, alpha {1:F2}", image.fillAmount, image.alpha);
		var text = shown.GetComponent<Text>();
		if (text != null)
			line += ", text " + text.text;
		Console.WriteLine(line);
	}
}
