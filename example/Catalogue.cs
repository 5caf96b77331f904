// The catalogue's prefabs, registered under the Resources paths the game loads them from (art left blank).
using UnityEngine;

public static partial class Scenes
{
	// The skills the shop sells and the round applies (P9): PuzzleUpgradeSystem reads "Skill_<name>" and sends the level
	// to the receiver's method.
	public static readonly string[] SkillNames = { "LiftSlowdown", "RollingPinTime", "ScoreMultiplier", "BonusRoundMultiplier", "Hold", "NextBread" };
	static readonly string[] SkillMethods = { "UpgradeLiftSlowdown", "UpgradeRollingPinTime", "UpgradeScoreMultiplier", "UpgradeBonusRoundMultiplier", "Upgrade", "UpgradeNextBread" };
	static PlayerUpgrade[] Skills;

	static void RegisterCatalogue()
	{
		// Registers eight buns, indices 0 to 7; every bread set's bunsID has to use indices in
		// this range.
		for (int i = 0; i < 8; i++)
		{
			// Each prefab lambda gets its own copy of the index. A C# for loop shares one variable
			// across its iterations, so without this copy every bun would read the final value, 8.
			int index = i;
			Host.RegisterResource("Breads/bun " + index, Host.Prefab(() =>
			{
				Bread bread = new GameObject("bun " + index).AddComponent<Bread>();
				bread.index = index;
				bread.itemname = "Bun " + index;
				// Buns 0 to 6 start bought and bun 7 does not, so the Sweet set below is the only
				// set that includes an unbought bun.
				bread.isBought = index < 7;
				return bread.gameObject;
			}));
		}
		// Both sets have exactly six buns, which matches the six slots the bun builder creates.
		RegisterBreadSet(0, "Classic", 0, new[] { 0, 1, 2, 3, 4, 5 });
		RegisterBreadSet(1, "Sweet", 1000, new[] { 2, 3, 4, 5, 6, 7 });
		for (int i = 0; i < 2; i++)
		{
			int index = i;
			Host.RegisterResource("Characters/Avatar " + index, Host.Prefab(() =>
			{
				Avatar avatar = new GameObject("Avatar " + index).AddComponent<Avatar>();
				avatar.index = index;
				avatar.itemname = "Baker " + index;
				avatar.price = 2000;
				avatar.banter = new[] { "Fresh out of the oven!", "You knead to try harder." };
				string art = "Characters/Avatar " + index;
				avatar.image = Art(art);
				avatar.frameIdle = Art(art + " Idle");
				avatar.frameThrow = Art(art + " Throw");
				avatar.frameHappy = Art(art + " Happy");
				avatar.framePocket = Art(art + " Pocket");
				avatar.frameLosing = Art(art + " Losing");
				avatar.frameYes = Art(art + " Yes");
				avatar.frameSad = Art(art + " Sad");
				return avatar.gameObject;
			}));
			Host.RegisterResource("Customers/Customer " + index, Host.Prefab(() =>
			{
				Trophy customer = new GameObject("Customer " + index).AddComponent<Trophy>();
				customer.index = index;
				customer.defaultCustomerName = "Customer " + index;
				customer.isUnlocked = index == 0;
				customer.image = Art("Customers/Customer " + index + " Image");
				return customer.gameObject;
			}));
		}
		// This fills Skills, which Upgrades and RoundUpgrades read later. Array.ConvertAll throws
		// on a null array, so this method must run before either of them.
		Skills = new PlayerUpgrade[SkillNames.Length];
		for (int i = 0; i < SkillNames.Length; i++)
		{
			// Chooses how many levels each skill has. LiftSlowdown (index 0) gets three levels,
			// NextBread (the last) gets two, and every other skill gets five.
			int[] prices = i == 0 ? new[] { 500, 1100, 1800 } : i == SkillNames.Length - 1 ? new[] { 3000, 6000 } : new[] { 2500, 4000, 6000, 8500, 11000 };
			GameObject skill = Upgrade(SkillNames[i], prices);
			Skills[i] = skill.GetComponent<PlayerUpgrade>();
			// The lookup works by position, so SkillMethods must stay the same length and order as
			// SkillNames. For example, "Hold" pairs with "Upgrade".
			Skills[i].method = SkillMethods[i];
			Host.RegisterResource("Upgrades/" + SkillNames[i], skill);
		}
		// Energy, Skip and Revive are registered with one price each. They are left out of Skills,
		// so no PuzzleUpgradeSystem lists them.
		Host.RegisterResource("Upgrades/Misc/Energy", Upgrade("Energy", new[] { 300 }));
		Host.RegisterResource("Upgrades/Misc/Skip", Upgrade("Skip", new[] { 1500 }));
		Host.RegisterResource("Upgrades/Misc/Revive", Upgrade("Revive", new[] { 500 }));
	}

	static void RegisterBreadSet(int index, string name, int price, int[] buns)
	{
		Host.RegisterResource("BreadSets/Set " + index, Host.Prefab(() =>
		{
			BreadSet set = new GameObject("Set " + index).AddComponent<BreadSet>();
			set.index = index;
			set.setName = name;
			set.price = price;
			set.bunsID = buns;
			return set.gameObject;
		}));
	}

	/// <summary>
	/// The name is used for both the GameObject and displayName. Because a component's name is its
	/// GameObject's name, the skill lists later match entries by these strings.
	/// </summary>
	static GameObject Upgrade(string name, int[] prices)
	{
		return Host.Prefab(() =>
		{
			PlayerUpgrade upgrade = new GameObject(name).AddComponent<PlayerUpgrade>();
			upgrade.displayName = name;
			upgrade.prices = prices;
			// Creates one upgrade entry per price, so the level count is prices.Length. For
			// LiftSlowdown that gives three entries.
			upgrade.upgrade = new string[prices.Length];
			return upgrade.gameObject;
		});
	}

	// The skill list, as the scenes' PuzzleUpgradeSystem holds it (the round's sets each skill's receiver).
	static PuzzleUpgradeSystem Upgrades(GameObject parent)
	{
		PuzzleUpgradeSystem upgrades = Child(parent, "Upgrades").AddComponent<PuzzleUpgradeSystem>();
		// Builds one entry per skill, in SkillNames order and named after it.
		upgrades.upgrades = System.Array.ConvertAll(Skills, skill => new Upgrade { name = skill.name, playerUpgrade = skill });
		return upgrades;
	}
}
