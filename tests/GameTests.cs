/*
 * Runs each game behaviour through the example host's scenes and checks what the named objects,
 * their Image and Text components, PlayerPrefs and the printed lines end up holding. PlayerPrefs,
 * the billing answer, the touches and the console are static and shared, so the constructor resets
 * them for every test and parallel runs are turned off. Scene loads and frames advance through
 * Engine, whose frame counter alone sets Time.time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the example host's own scene and acts as the player does, through the host's commands.</summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Program.RegisterScenes();
		// PlayerPrefs.txt is read only once per process, so clearing here also drops whatever the
		// file held, and every test starts as a first visit.
		PlayerPrefs.DeleteAll();
		Billing.paid = false;
		Input.touches = new Touch[0];
		// Debug.Log and AudioSource.Play print to the console, so ad, billing, log and sound lines
		// all land in this test's own writer.
		Console.SetOut(output);
	}

	static void Do(params string[] commands) => Array.ForEach(commands, Program.Command);

	static GameObject Object(string name) => Engine.objects.First(o => o.name == name);

	static T Get<T>(string name) => Object(name).GetComponent<T>();

	static float Health => GameManager._instance.playerHealth;

	[Fact]
	public void AFirstVisitShowsTheCoinsTheTutorialTheAdAndTheFirstGun()
	{
		PlayerPrefs.SetInt("totalMoney", 1234);
		Engine.Load("GunSelection");
		Assert.Equal("1234", Get<Text>("TotalMoney").text);
		Assert.True(Object("EquipAnimation").activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("currentGunSelected"));
		Assert.Contains("interstitial shown on the Upgrade page, level 0", output.ToString());
		Assert.Equal(0.2f, Get<Image>("Power").fillAmount);
		Assert.False(Object("PricePanel").activeSelf);
	}

	[Fact]
	public void ALaterVisitSkipsTheTutorialAndRestoresTheSavedScrollPosition()
	{
		PlayerPrefs.SetInt("showTutorial", 1);
		PlayerPrefs.SetInt("currentGunSelected", 3);
		Engine.Load("GunSelection");
		Assert.False(Object("EquipAnimation").activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("currentGunSelected"));
		// One frame runs before the reload so the scene's scripts see the moved Content; the
		// reload builds a fresh Content at zero, so -300 can only come from saved state.
		Object("Content").transform.position = new Vector3(-300, 0, 0);
		Engine.Frame();
		Engine.Load("GunSelection");
		Assert.Equal(-300, Object("Content").transform.position.x);
	}

	[Fact]
	public void BrowsingClampsAtBothEndsFillsTheSlotAndHidesThePriceOfAnOwnedGun()
	{
		Engine.Load("GunSelection");
		// PrevGun at the first slot is expected to stay there, logging index 0; NextGun then moves
		// to slot 1, priced allCosts[1] = 5000.
		Do("press GunSelection.PrevGun", "press GunSelection.NextGun");
		Assert.Contains("Prev gunIndex 0", output.ToString());
		Assert.True(Object("PricePanel").activeSelf);
		Assert.Equal("5000", Get<Text>("Price").text);
		PlayerPrefs.SetString("gunUnlocked1", "unlocked");
		Engine.Frame();
		Assert.False(Object("PricePanel").activeSelf);
		// From slot 1, eight presses would pass the last slot, 8, so NextGun is expected to stop
		// there at allCosts[8] = 300000; the wait lets Guns settle.
		for (int i = 0; i < 8; i++)
			Do("press GunSelection.NextGun");
		Do("wait 1");
		Assert.Equal("300000", Get<Text>("Price").text);
		Assert.Equal(0.75f, Get<Image>("Mobility").fillAmount);
		Assert.Equal(-1050, Object("Guns").transform.position.x, 2);
	}

	[Fact]
	public void BuyingAGunChargesThePriceItsSlotShowsAndStartsTheGame()
	{
		// Five presses reach slot 5, priced 150000 and saved as gunUnlocked6; 150001 − 150000
		// leaves exactly 1 coin.
		PlayerPrefs.SetInt("totalMoney", 150001);
		Engine.Load("GunSelection");
		for (int i = 0; i < 5; i++)
			Do("press GunSelection.NextGun");
		// Fetched before the purchase, because the press's frame loads GamePlay, which clears the
		// objects and makes Equip6 unfindable afterwards.
		var equipText = Get<Text>("Equip6");
		Assert.Equal("150000", Get<Text>("Price").text);
		Do("press GunSelection.SelectThisGun");
		Assert.Equal("unlocked", PlayerPrefs.GetString("gunUnlocked6"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal("Equiped", equipText.text);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void AnOwnedGunIsEquippedWithNoCharge()
	{
		PlayerPrefs.SetInt("totalMoney", 100000);
		PlayerPrefs.SetString("gunUnlocked2", "unlocked");
		Engine.Load("GunSelection");
		Do("press GunSelection.NextGun", "press GunSelection.NextGun", "press GunSelection.SelectThisGun");
		Assert.Equal(100000, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentGunSelected"));
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedGunTheCoinsDoNotCoverGoesToTheStoreWhichUnlocksEveryGunOnlyWhenPaid()
	{
		PlayerPrefs.SetInt("totalMoney", 100);
		Engine.Load("GunSelection");
		// Slot 1 costs 5000, which 100 coins don't cover, so the store is asked instead; Billing
		// answers unpaid until paid is set.
		Do("press GunSelection.NextGun", "press GunSelection.SelectThisGun");
		Assert.Contains("store item 1 requested, answered unpaid", output.ToString());
		Assert.Equal("", PlayerPrefs.GetString("gunUnlocked1"));
		Assert.Equal(100, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal("GunSelection", Application.loadedLevelName);
		Billing.paid = true;
		Do("press GunSelection.SelectThisGun");
		Assert.All(Enumerable.Range(1, 8), i => Assert.Equal("unlocked", PlayerPrefs.GetString("gunUnlocked" + i)));
		Assert.Equal(100, PlayerPrefs.GetInt("totalMoney"));
	}

	[Fact]
	public void TheFreeFirstGunEndsTheTutorialAndStartsTheGame()
	{
		Engine.Load("GunSelection");
		var equipAnimation = Object("EquipAnimation");
		var nextAnimation = Object("NextAnimation");
		Do("press GunSelection.SelectThisGun");
		Assert.Equal(1, PlayerPrefs.GetInt("showTutorial"));
		Assert.False(equipAnimation.activeSelf);
		Assert.True(nextAnimation.activeSelf);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void LoadGameLoadsTheGamePlayScene()
	{
		Engine.Load("GunSelection");
		Do("press ButtonCanvasEvents.LoadGame");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// Health comes from the new scene's GameManager, whose Awake ran during the load frame.
		Assert.Equal(100, Health);
	}

	[Fact]
	public void HurtingThePlayerLowersTheBarAndFlashesTheSplatterByBandUntilThePopupAtZero()
	{
		Engine.Load("GamePlay");
		var splatter = Get<Image>("BloodSplatter");
		Assert.Equal(0, splatter.alpha);
		// Health falls 100, 50, 20, 0 over the three hits; 50 of 100 gives the bar's 0.5 fill.
		Do("press HUD.HurtPlayer 50");
		Assert.Equal(0.5f, Get<Image>("HealthBar").fillAmount);
		Assert.Equal(0.1f, splatter.alpha);
		Do("wait 0.5");
		Assert.Equal(0, splatter.alpha);
		Do("press HUD.HurtPlayer 30");
		Assert.Equal(0.3f, splatter.alpha);
		Assert.False(Object("WatchVideoPopup").activeSelf);
		Do("press HUD.HurtPlayer 20");
		Assert.Equal(0.5f, splatter.alpha);
		Assert.True(Object("WatchVideoPopup").activeSelf);
	}

	[Fact]
	public void RefillingRestoresFullHealth()
	{
		Engine.Load("GamePlay");
		Do("press HUD.HurtPlayer 40", "press HUD.RefillHealth");
		Assert.Equal(100, Health);
		Assert.Equal(1, Get<Image>("HealthBar").fillAmount);
	}

	[Fact]
	public void TheHelicopterFliesInFiresVolleysOfThreeShotsAndMovesBetweenItsPoints()
	{
		Engine.Load("GamePlay");
		var camera = Object("MainCamera").transform;
		var rest = camera.position;
		// Counting the load's own frame, the checks fall at frames 223, 259, 361 and 721, about
		// 3.72, 4.32, 6.02 and 12.02 s of Time.time.
		Do("wait 3.7");
		Assert.True(Object("GunLeftFlash").activeSelf);
		Assert.Contains("tankShoot sound plays", output.ToString());
		Do("wait 0.6");
		Assert.NotEqual(rest, camera.position);
		Assert.Equal(96, Health);
		Assert.False(Object("GunLeftFlash").activeSelf);
		Do("wait 1.7");
		Assert.Equal(88, Health);
		Assert.Equal(rest, camera.position);
		Assert.True(Vector3.Distance(Object("Helicopter").transform.position, Object("ReachedTarget").transform.position) < 0.5f);
		Do("wait 6");
		Assert.Equal(76, Health);
		Assert.True(Vector3.Distance(Object("Helicopter").transform.position, Object("ChangeTarget").transform.position) < 0.5f);
	}

	[Fact]
	public void NoSoundPlaysWhenSoundIsOff()
	{
		PlayerPrefs.SetInt("soundKey", 1);
		Engine.Load("GamePlay");
		Do("wait 6");
		Assert.Equal(88, Health);
		Assert.DoesNotContain("sound plays", output.ToString());
	}

	[Fact]
	public void AnInactiveHelicopterFiresNoVolley()
	{
		Engine.Load("GamePlay");
		Get<HelicopterAi>("Helicopter").isActive = false;
		Do("wait 10");
		Assert.Equal(100, Health);
	}

	[Fact]
	public void DraggingInTheAimAreaTurnsTheView()
	{
		Engine.Load("GamePlay");
		// The expected 0.5 yaw and -0.2 pitch are the drag (10, 4) scaled by a twentieth, with the
		// vertical part negated.
		Do("drag 10 4");
		var angles = Object("Player").transform.eulerAngles;
		Assert.Equal(-0.2f, angles.x, 4);
		Assert.Equal(0.5f, angles.y, 4);
	}

	[Fact]
	public void OnlyAFingerThatBeganInTheAimAreaTurnsTheViewAndItIsFollowedOutOfIt()
	{
		Engine.Load("GamePlay");
		var player = Object("Player").transform;
		// The first finger begins at x 100, left of the aim area's x 480, so its move is ignored;
		// the second begins at 600, inside, and its move out to 100 still turns the view.
		foreach (var (phase, x) in new[] { (TouchPhase.Began, 100f), (TouchPhase.Moved, 600f) })
			Program.Finger(phase, new Vector2(x, 100), new Vector2(10, 0));
		Assert.Equal(0, player.eulerAngles.y);
		foreach (var (phase, x) in new[] { (TouchPhase.Began, 600f), (TouchPhase.Moved, 100f) })
			Program.Finger(phase, new Vector2(x, 100), new Vector2(10, 0));
		Assert.Equal(0.5f, player.eulerAngles.y, 4);
	}

	[Fact]
	public void StoreItemsResetOnEnableAndOnePulsesAfterASecond()
	{
		Engine.Load("Store");
		var items = new[] { Object("Item0").transform, Object("Item1").transform };
		Do("wait 1.5");
		Assert.Single(items, item => Math.Abs(item.localScale.x - 1.2f) < 0.001f);
		Assert.Single(items, item => item.localScale.x == 1);
		Do("wait 0.5");
		Assert.All(items, item => Assert.Equal(1, item.localScale.x, 3));
		Do("wait 0.5");
		Assert.Single(items, item => Math.Abs(item.localScale.x - 1.2f) < 0.001f);
		// Switching the panel off and on calls OnEnable again on its awoken scripts, and one frame
		// later both items are expected at exactly scale one.
		Object("StorePanel").SetActive(false);
		Object("StorePanel").SetActive(true);
		Engine.Frame();
		Assert.All(items, item => Assert.Equal(Vector3.one, item.localScale));
	}
}
