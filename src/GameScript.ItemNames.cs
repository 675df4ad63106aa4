/*
 * Turns integer ids into display text: GetItemName and GetItemDesc map an item id to its name and
 * its description, and GetRaceName maps a race index to a race name. Each method is a single
 * switch over its argument. None of them reads or writes a field, so calls can happen in any order
 * and the same id always gives the same string. Item ids are grouped in blocks by tens and
 * hundreds, and the two item methods share those blocks, so an item that needs both a name and a
 * description needs a case in each. Unlisted item ids return an empty string, and unlisted race
 * ids return "???".
 */
using UnityEngine;

public partial class GameScript : MonoBehaviour {
	/// <summary>
	/// Looks up the name for an item id. Every case assigns a string literal, so the result is
	/// never null, and ids without a case fall to the default.
	/// </summary>
	private string GetItemName(int id)
	{
		string t = "";
			switch (id) {
			// Loot ids 1–6 are ores. GetItemDesc labels id n in this block as ORE at tier n, so 3
			// (Galacticite) is tier 3.
			case 1:
				t = "Planet Stone";
				break;
			case 2:
				t = "Orichalcum";
				break;
			case 3:
				t = "Galacticite";
				break;
			case 4:
				t = "Zephyr";
				break;
			case 5:
				t = "Flamethyst";
				break;
			case 6:
				t = "Existence Gem";
				break;
			// Plant loot runs from 11 to 16. GetItemDesc gives these tier id − 10, so 14 (Star
			// Fruit) is tier 4.
			case 11:
				t = "Tasty Herb";
				break;
			case 12:
				t = "Glowshroom";
				break;
			case 13:
				t = "Spicy Seed";
				break;
			case 14:
				t = "Star Fruit";
				break;
			case 15:
				t = "Aether Bulb";
				break;
			case 16:
				t = "Chaos Leaf";
				break;
			// Monster parts run from 21 to 26 with tier id − 20, so 24 (Beast Heart) is tier 4.
			case 21:
				t = "Creature Eyeball";
				break;
			case 22:
				t = "Monster Claw";
				break;
			case 23:
				t = "Chitin Fragment";
				break;
			case 24:
				t = "Beast Heart";
				break;
			case 25:
				t = "Shiny Scale";
				break;
			case 26:
				t = "Ectoplasm";
				break;
			// Bugs run from 31 to 36 with tier id − 30, so 36 (Plasma Moth) is tier 6.
			case 31:
				t = "Flutterfly";
				break;
			case 32:
				t = "Dung Beetle";
				break;
			case 33:
				t = "Ghast Bug";
				break;
			case 34:
				t = "Thunderworm";
				break;
			case 35:
				t = "Glowfly";
				break;
			case 36:
				t = "Plasma Moth";
				break;

			//Consumables
			case 50:
				// Consumables and currencies occupy 50–57. Their descriptions in GetItemDesc are
				// free text rather than a category and tier.
				t = "Glob of Aether";
				break;
			case 51:
				t = "World Fragment";
				break;
			case 52:
				t = "Credit";
				break;
			case 53:
				t = "Ashen Dust";
				break;
			case 54:
				t = "Mystery Gift";
				break;
			case 55:
				t = "Ion Ticket";
				break;
			case 56:
				t = "Lightsworn Crystal";
				break;
			case 57:
				t = "Scrap Metal";
				break;

			// Packs come in three strengths spaced five ids apart: Health Pack I, II and III are
			// 60, 65 and 70. GetItemDesc has them restore 2, 5 and 12 HP.
			case 60:
				t = "Health Pack I";
				break;
			case 61:
				t = "Mana Pack I";
				break;
			case 62:
				t = "Energy Pack I";
				break;
			case 63:
				t = "Droid Fuel";
				break;
			case 64:
				t = "Anti-Poison";
				break;
			case 65:
				t = "Health Pack II";
				break;
			case 66:
				t = "Mana Pack II";
				break;
			case 67:
				t = "Energy Pack II";
				break;
			case 68:
				t = "Anti-Frost";
				break;
			case 69:
				t = "Anti-Heat";
				break;
			case 70:
				t = "Health Pack III";
				break;
			case 71:
				t = "Mana Pack III";
				break;
			case 72:
				t = "Energy Pack III";
				break;
			case 73:
				t = "Elixir";
				break;
			case 74:
				t = "Demonbrew";
				break;
		// Ids 86–100 have explicit cases that return the same empty string as the default case. A
		// caller therefore cannot tell them apart from ids with no case at all.
		case 86:
			t = "";
			break;
		case 87:
			t = "";
			break;
		case 88:
			t = "";
			break;
		case 89:
			t = "";
			break;
		case 90:
			t = "";
			break;
		case 91:
			t = "";
			break;
		case 92:
			t = "";
			break;
		case 93:
			t = "";
			break;
		case 94:
			t = "";
			break;
		case 95:
			t = "";
			break;
		case 96:
			t = "";
			break;
		case 97:
			t = "";
			break;
		case 98:
			t = "";
			break;
		case 99:
			t = "";
			break;
		case 100:
			t = "";
			break;

		//Emblems
		case 101:
			// Each emblem id is its loot id plus 100. For example, 101 Planet Emblem pairs with 1
			// Planet Stone, and 105 Flame Emblem pairs with 5 Flamethyst.
			t = "Planet Emblem";
			break;
		case 102:
			t = "Orichalcum Emblem";
			break;
		case 103:
			t = "Galacticite Emblem";
			break;
		case 104:
			t = "Zephyr Emblem";
			break;
		case 105:
			t = "Flame Emblem";
			break;
		case 106:
			t = "Existence Emblem";
			break;

		// Plant emblems 111–116 follow the same +100 rule, so 113 Seed Emblem pairs with 13 Spicy
		// Seed.
		case 111:
			t = "Herb Emblem";
			break;
		case 112:
			t = "Shroom Emblem";
			break;
		case 113:
			t = "Seed Emblem";
			break;
		case 114:
			t = "Star Emblem";
			break;
		case 115:
			t = "Aether Emblem";
			break;
		case 116:
			t = "Chaos Emblem";
			break;

		// Monster-part emblems run from 121 to 126, so 122 Claw Emblem pairs with 22 Monster Claw.
		case 121:
			t = "Eyeball Emblem";
			break;
		case 122:
			t = "Claw Emblem";
			break;
		case 123:
			t = "Fragment Emblem";
			break;
		case 124:
			t = "Beast Emblem";
			break;
		case 125:
			t = "Shiny Emblem";
			break;
		case 126:
			t = "Ectoplasm Emblem";
			break;

		// Bug emblems run from 131 to 136, so 134 Thunderworm Emblem pairs with 34 Thunderworm.
		case 131:
			t = "Flutterfly Emblem";
			break;
		case 132:
			t = "Beetle Emblem";
			break;
		case 133:
			t = "Ghast Emblem";
			break;
		case 134:
			t = "Thunderworm Emblem";
			break;
		case 135:
			t = "Glowfly Emblem";
			break;
		case 136:
			t = "Plasma Emblem";
			break;

		//swords
		case 300:
			// Weapons and shields come in blocks of eight ids, each starting at a multiple of 50.
			// The blocks are 300–307 here, then 350, 400, 450, 500, 550 and 600.
			t = "Aetherblade";
			break;
		case 301:
			t = "Bolt Edge";
			break;
		case 302:
			t = "Colossus";
			break;
		case 303:
			t = "Doomguard";
			break;
		case 304:
			t = "Gadget Saber";
			break;
		case 305:
			t = "Ragnarok";
			break;
		case 306:
			t = "Helswath";
			break;
		case 307:
			t = "Magemasher";
			break;

		//Spears
		case 350:
			// Spears take 350–357, the second block of eight.
			t = "Aetherlance";
			break;
		case 351:
			t = "Runelance";
			break;
		case 352:
			t = "The Highwind";
			break;
		case 353:
			t = "Gallatria's Spire";
			break;
		case 354:
			t = "Abraxas";
			break;
		case 355:
			t = "Cain's Lance";
			break;
		case 356:
			t = "Dragon Tooth";
			break;
		case 357:
			t = "White Piercer";
			break;

		//Guns
		case 400:
			// Guns use two blocks, 400–407 and 450–457. GetItemDesc has no case for any weapon id,
			// so these items get an empty description.
			t = "Aethergun Mk.IV";
			break;
		case 401:
			t = "Arcfire";
			break;
		case 402:
			t = "Frost";
			break;
		case 403:
			t = "Vengeance";
			break;
		case 404:
			t = "Judgement";
			break;
		case 405:
			t = "Golden Eye";
			break;
		case 406:
			t = "Thrasher";
			break;
		case 407:
			t = "Athena XVI";
			break;

		// The 450 block continues the guns under the same header.
		case 450:
			t = "Aethercannon";
			break;
		case 451:
			t = "Typhoon IX";
			break;
		case 452:
			t = "Auto Rifle";
			break;
		case 453:
			t = "Viking XXVII";
			break;
		case 454:
			t = "Bazooka";
			break;
		case 455:
			t = "The Wyvern";
			break;
		case 456:
			t = "Aqualung";
			break;
		case 457:
			t = "Heat Cannon";
			break;

		//Bows
		case 500:
			t = "Mage Gauntlet";
			break;
		case 501:
			t = "Soul Reaver";
			break;
		case 502:
			t = "Flame Lash";
			break;
		case 503:
			t = "Wolt's Thunder";
			break;
		case 504:
			t = "Gaia's Gale";
			break;
		case 505:
			t = "Decimator";
			break;
		case 506:
			t = "Dargon Idol";
			break;
		case 507:
			t = "Red Lightning";
			break;

		//Staves
		case 550:
			// Staves at 550–557 are the last weapon block before shields.
			t = "Aetherstaff"; 
			break;
		case 551:
			t = "Pyroclasm"; 
			break;
		case 552:
			t = "Astra"; 
			break;
		case 553:
			t = "Thornwall"; 
			break;
		case 554:
			t = "Seraphim"; 
			break;
		case 555:
			t = "Nirvana"; 
			break;
		case 556:
			t = "Conjurer's Staff";
			break;
		case 557:
			t = "Wraithslayer";
			break;

		//Shields
		case 600:
			// Shields at 600–607 keep the eight-entry block size used by the weapons.
			t = "Aethershield";
			break;
		case 601:
			t = "Cadet Buckler";
			break;
		case 602:
			t = "Aegis";
			break;
		case 603:
			t = "Force Guard";
			break;
		case 604:
			t = "Gallatria Sigil";
			break;
		case 605:
			t = "Bolt Shield";
			break;
		case 606:
			t = "Inferno Shield";
			break;
		case 607:
			t = "Crest of Deephaven";
			break;

		//Helms
		case 700:
			// Helms start at 700 and armor at 800, and matching sets sit at the same offset: 704
			// Titan Helm pairs with 804 Titan Armor.
			t = "Recruit Helm";
			break;
		case 701:
			t = "Dunerider Helm";
			break;
		case 702:
			t = "Nautilus Helm";
			break;
		case 703:
			t = "Vorpal Helm";
			break;
		case 704:
			t = "Titan Helm";
			break;
		case 705:
			t = "Isaac Helm";
			break;
		case 706:
			t = "Ultrom Helm";
			break;
		case 707:
			t = "Brute Helm";
			break;
		case 708:
			t = "Yoshimitsu Helm";
			break;
		case 709:
			t = "Ghost Helm";
			break;
		case 710:
			t = "Vigilante Helm";
			break;
		case 711:
			t = "Wraith Helm";
			break;
		case 712:
			// The 4th Age helm has three variants, 712–714, marked [S], [R] and [M]. Armor has
			// only 812 for this set, so helms 713 and 714 have no armor at the same offset.
			t = "4th Age Helm [S]";
			break;
		case 713:
			t = "4th Age Helm [R]";
			break;
		case 714:
			t = "4th Age Helm [M]";
			break;
		
		//Armor
		case 800:
			t = "Recruit Armor";
			break;
		case 801:
			t = "Dunerider Armor";
			break;
		case 802:
			t = "Nautilus Armor";
			break;
		case 803:
			t = "Vorpal Armor";
			break;
		case 804:
			t = "Titan Armor";
			break;
		case 805:
			t = "Isaac Armor";
			break;
		case 806:
			t = "Ultrom Armor";
			break;
		case 807:
			t = "Brute Armor";
			break;
		case 808:
			t = "Yoshimitsu Armor";
			break;
		case 809:
			t = "Ghost Armor";
			break;
		case 810:
			t = "Vigilante Armor";
			break;
		case 811:
			t = "Wraith Armor";
			break;
		case 812:
			t = "4th Age Armor";
			break;

		//Trinkets
		case 900:
			// Trinkets run from 900 to 910, eleven entries in all.
			t = "Ruby Ring";
			break;
		case 901:
			t = "Power Patch";
			break;
		case 902:
			t = "Basilisk Feather";
			break;
		case 903:
			t = "TECWatch";
			break;
		case 904:
			t = "Blue Ring";
			break;
		case 905:
			t = "Purple Ring";
			break;
		case 906:
			t = "Utility Belt";
			break;
		case 907:
			t = "Aura Gadget";
			break;
		case 908:
			t = "Life Bead";
			break;
		case 909:
			t = "Necklace";
			break;
		case 910:
			t = "Star Gauge";
			break;

		//Droids
		case 1000:
			// Droids occupy 1000–1005.
			t = "RCK 22";
			break;
		case 1001:
			t = "FLWR 08";
			break;
		case 1002:
			t = "BAT 17";
			break;
		case 1003:
			t = "OBSIDIAN 64";
			break;
		case 1004:
			t = "HELPR 55";
			break;
		case 1005:
			t = "GUARDIAN 07";
			break;
		//Terrain
		case 2000:
			// Terrain ids are sub-grouped by hundreds. The 2000s are material blocks and the 2100s
			// are functional blocks, followed by 2200 (wall), 2300 (platform) and the 2400s
			// (engine and lights).
			t = "Scrap Metal Block";
			break;
		case 2001:
			t = "Glass Block";
			break;
		case 2002:
			t = "Firesteel Block";
			break;
		case 2100:
			t = "Storage Block";
			break;
		case 2101:
			t = "Forge Block";
			break;
		case 2102:
			t = "Emblem Block";
			break;
		case 2103:
			t = "Combat Block";
			break;
		case 2104:
			t = "Alchemy Block";
			break;
		case 2105:
			t = "Computer Block";
			break;
		case 2106:
			t = "Portal Block";
			break;
		case 2107:
			t = "Ship Droid Block";
			break;
		case 2108:
			t = "Door Block";
			break;
		case 2200:
			t = "Scrap Metal Wall";
			break;
		case 2300:
			t = "Scrap Metal Platform";
			break;
		case 2400:
			t = "Engine Block";
			break;
		case 2401:
			t = "Blue Light";
			break;
		case 2402:
			t = "Red Light";
			break;
		// Any other id returns an empty string. This includes negatives and gaps such as 7–10 or
		// 37–49.
		default:
			t = "";
			break;
		}
		return t;
	}
	/// <summary>
	/// Returns a description for an item id, with \n marking line breaks. Unmatched ids return an
	/// empty string, and that includes every weapon, shield, helm, armor, trinket, droid and
	/// terrain id.
	/// </summary>
	private string GetItemDesc(int id)
	{
		string t = "";
		switch (id) {
		// Id 0 has its own case but returns the same empty text as the default.
		case 0:
			t = "";
			break;
		case 1:
			// Loot descriptions have two lines, a category and then a tier. For ores the tier
			// equals the id, so 2 gives "LOOT - ORE" followed by "TIER: 2".
			t = "LOOT - ORE\nTIER: 1";
			break;
		case 2:
			t = "LOOT - ORE\nTIER: 2";
			break;
		case 3:
			t = "LOOT - ORE\nTIER: 3";
			break;
		case 4:
			t = "LOOT - ORE\nTIER: 4";
			break;
		case 5:
			t = "LOOT - ORE\nTIER: 5";
			break;
		case 6:
			t = "LOOT - ORE\nTIER: 6";
			break;
		// Ids 7–10 have ore descriptions up to tier 10 but no case in GetItemName, so their name
		// comes back empty. The same holds for 17–20, 27–30, 37–40 and the emblem ids 107–110,
		// 117–120, 127–130 and 137–140.
		case 7:
			t = "LOOT - ORE\nTIER: 7";
			break;
		case 8:
			t = "LOOT - ORE\nTIER: 8";
			break;
		case 9:
			t = "LOOT - ORE\nTIER: 9";
			break;
		case 10:
			t = "LOOT - ORE\nTIER: 10";
			break;

		// Plant descriptions cover 11–20 with tier id − 10.
		case 11:
			t = "LOOT - PLANT\nTIER: 1";
			break;
		case 12:
			t = "LOOT - PLANT\nTIER: 2";
			break;
		case 13:
			t = "LOOT - PLANT\nTIER: 3";
			break;
		case 14:
			t = "LOOT - PLANT\nTIER: 4";
			break;
		case 15:
			t = "LOOT - PLANT\nTIER: 5";
			break;
		case 16:
			t = "LOOT - PLANT\nTIER: 6";
			break;
		case 17:
			t = "LOOT - PLANT\nTIER: 7";
			break;
		case 18:
			t = "LOOT - PLANT\nTIER: 8";
			break;
		case 19:
			t = "LOOT - PLANT\nTIER: 9";
			break;
		case 20:
			t = "LOOT - PLANT\nTIER: 10";
			break;

		// Monster-part descriptions cover 21–30 with tier id − 20.
		case 21:
			t = "LOOT - MONSTER PART\nTIER: 1";
			break;
		case 22:
			t = "LOOT - MONSTER PART\nTIER: 2";
			break;
		case 23:
			t = "LOOT - MONSTER PART\nTIER: 3";
			break;
		case 24:
			t = "LOOT - MONSTER PART\nTIER: 4";
			break;
		case 25:
			t = "LOOT - MONSTER PART\nTIER: 5";
			break;
		case 26:
			t = "LOOT - MONSTER PART\nTIER: 6";
			break;
		case 27:
			t = "LOOT - MONSTER PART\nTIER: 7";
			break;
		case 28:
			t = "LOOT - MONSTER PART\nTIER: 8";
			break;
		case 29:
			t = "LOOT - MONSTER PART\nTIER: 9";
			break;
		case 30:
			t = "LOOT - MONSTER PART\nTIER: 10";
			break;

		// Bug descriptions cover 31–40 with tier id − 30.
		case 31:
			t = "LOOT - BUG\nTIER: 1";
			break;
		case 32:
			t = "LOOT - BUG\nTIER: 2";
			break;
		case 33:
			t = "LOOT - BUG\nTIER: 3";
			break;
		case 34:
			t = "LOOT - BUG\nTIER: 4";
			break;
		case 35:
			t = "LOOT - BUG\nTIER: 5";
			break;
		case 36:
			t = "LOOT - BUG\nTIER: 6";
			break;
		case 37:
			t = "LOOT - BUG\nTIER: 7";
			break;
		case 38:
			t = "LOOT - BUG\nTIER: 8";
			break;
		case 39:
			t = "LOOT - BUG\nTIER: 9";
			break;
		case 40:
			t = "LOOT - BUG\nTIER: 10";
			break;

		// Consumables 50–57 get free-text descriptions rather than a category line and a tier
		// line.
		case 50:
			t = "Consume to gain a\nrandom amount of\nEXP.";
			break;
		case 51:
			t = "A unique form of\ncurrency.";
			break;
		case 52:
			t = "The Galaxy's primary\nform of currency.";
			break;
		case 53:
			t = "Alchemy gone wrong.\nPerhaps it has a use.";
			break;
		case 54:
			t = "Open to get a random\ngift!";
			break;
		case 55:
			t = "Grants access to\nMech City.";
			break;
		case 56:
			t = "Use to sacrifice\nyourself & unlock a\npowerful being.";
			break;
		case 57:
			t = "Pieces of scrap.\nUsed to build things.";
			break;

		// Restore amounts grow with pack strength. HP is 2/5/12 at ids 60/65/70, Mana is 5/10/30
		// at 61/66/71, and Stamina is 2/5/12 at 62/67/72.
		case 60:
			t = "Restores 2 HP.";
			break;
		case 61:
			t = "Restores 5 Mana.";
			break;
		case 62:
			t = "Restores 2 Stamina.";
			break;
		case 63:
			t = "Restores Droid Fuel.";
			break;
		case 64:
			t = "Cures Poison";
			break;
		case 65:
			t = "Restores 5 HP.";
			break;
		case 66:
			t = "Restores 10 Mana.";
			break;
		case 67:
			t = "Restores 5 Stamina.";
			break;
		case 68:
			t = "Reduces Frost.";
			break;
		case 69:
			t = "Reduces Heat.";
			break;
		case 70:
			t = "Restores 12 Health.";
			break;
		case 71:
			t = "Restores 30 Mana.";
			break;
		case 72:
			t = "Restores 12 Stamina.";
			break;
		case 73:
			t = "Restores 10 Health,\nMana, and Stamina.";
			break;
		case 74:
			t = "Grants access to\nthe Demon Planet.";
			break;

		// All emblem descriptions share one text and differ only in the tier line. Within a block
		// the tier is the last digit, with 0 read as 10, so 101 is tier 1 and 110 is tier 10.
		case 101:
			t = "Tier 1.\nA shiny Token. Used\nto forge items.";
			break;
		case 102:
			t = "Tier 2.\nA shiny Token. Used\nto forge items.";
			break;
		case 103:
			t = "Tier 3.\nA shiny Token. Used\nto forge items.";
			break;
		case 104:
			t = "Tier 4.\nA shiny Token. Used\nto forge items.";
			break;
		case 105:
			t = "Tier 5.\nA shiny Token. Used\nto forge items.";
			break;
		case 106:
			t = "Tier 6.\nA shiny Token. Used\nto forge items.";
			break;
		case 107:
			t = "Tier 7.\nA shiny Token. Used\nto forge items.";
			break;
		case 108:
			t = "Tier 8.\nA shiny Token. Used\nto forge items.";
			break;
		case 109:
			t = "Tier 9.\nA shiny Token. Used\nto forge items.";
			break;
		case 110:
			t = "Tier 10.\nA shiny Token. Used\nto forge items.";
			break;

		// The 111–120 block repeats the same ten texts, as do 121–130 and 131–140. The tier
		// therefore depends only on (id − 101) mod 10 + 1: 115 gives 14 mod 10 + 1 = 5.
		case 111:
			t = "Tier 1.\nA shiny Token. Used\nto forge items.";
			break;
		case 112:
			t = "Tier 2.\nA shiny Token. Used\nto forge items.";
			break;
		case 113:
			t = "Tier 3.\nA shiny Token. Used\nto forge items.";
			break;
		case 114:
			t = "Tier 4.\nA shiny Token. Used\nto forge items.";
			break;
		case 115:
			t = "Tier 5.\nA shiny Token. Used\nto forge items.";
			break;
		case 116:
			t = "Tier 6.\nA shiny Token. Used\nto forge items.";
			break;
		case 117:
			t = "Tier 7.\nA shiny Token. Used\nto forge items.";
			break;
		case 118:
			t = "Tier 8.\nA shiny Token. Used\nto forge items.";
			break;
		case 119:
			t = "Tier 9.\nA shiny Token. Used\nto forge items.";
			break;
		case 120:
			t = "Tier 10.\nA shiny Token. Used\nto forge items.";
			break;

		case 121:
			t = "Tier 1.\nA shiny Token. Used\nto forge items.";
			break;
		case 122:
			t = "Tier 2.\nA shiny Token. Used\nto forge items.";
			break;
		case 123:
			t = "Tier 3.\nA shiny Token. Used\nto forge items.";
			break;
		case 124:
			t = "Tier 4.\nA shiny Token. Used\nto forge items.";
			break;
		case 125:
			t = "Tier 5.\nA shiny Token. Used\nto forge items.";
			break;
		case 126:
			t = "Tier 6.\nA shiny Token. Used\nto forge items.";
			break;
		case 127:
			t = "Tier 7.\nA shiny Token. Used\nto forge items.";
			break;
		case 128:
			t = "Tier 8.\nA shiny Token. Used\nto forge items.";
			break;
		case 129:
			t = "Tier 9.\nA shiny Token. Used\nto forge items.";
			break;
		case 130:
			t = "Tier 10.\nA shiny Token. Used\nto forge items.";
			break;

		case 131:
			t = "Tier 1.\nA shiny Token. Used\nto forge items.";
			break;
		case 132:
			t = "Tier 2.\nA shiny Token. Used\nto forge items.";
			break;
		case 133:
			t = "Tier 3.\nA shiny Token. Used\nto forge items.";
			break;
		case 134:
			t = "Tier 4.\nA shiny Token. Used\nto forge items.";
			break;
		case 135:
			t = "Tier 5.\nA shiny Token. Used\nto forge items.";
			break;
		case 136:
			t = "Tier 6.\nA shiny Token. Used\nto forge items.";
			break;
		case 137:
			t = "Tier 7.\nA shiny Token. Used\nto forge items.";
			break;
		case 138:
			t = "Tier 8.\nA shiny Token. Used\nto forge items.";
			break;
		case 139:
			t = "Tier 9.\nA shiny Token. Used\nto forge items.";
			break;
		case 140:
			t = "Tier 10.\nA shiny Token. Used\nto forge items.";
			break;


		// Every other id gets an empty string, including all equipment ids.
		default:
			t = "";
			break;
		}
		return t;
	}
	/// <summary>
	/// Maps a race index to a name: 0–11 are named, and 12–48 have cases that return an empty
	/// string. Any other value, negatives included, returns "???", so out-of-range input reads
	/// differently from the unnamed slots.
	/// </summary>
	private string GetRaceName(int a)
	{
		string raceName = "";

		switch (a) {
		case 0:
			raceName = "Wanderer";
			break;
		case 1:
			raceName = "Royalite";
			break;
		case 2:
			raceName = "Centurion";
			break;
		case 3:
			raceName = "Illuminate";
			break;
		case 4:
			raceName = "Shlaami";
			break;
		case 5:
			raceName = "Fishfolk";
			break;
		case 6:
			raceName = "Gekko";
			break;
		case 7:
			raceName = "Nomad";
			break;
		case 8:
			raceName = "Deathrazor";
			break;
		case 9:
			raceName = "Hiveling";
			break;
		case 10:
			raceName = "Ancient";
			break;
		case 11:
			raceName = "Lightsworn";
			break;
		case 12:
			raceName = "";
			break;
		case 13:
			raceName = "";
			break;
		case 14:
			raceName = "";
			break;
		case 15:
			raceName = "";
			break;
		case 16:
			raceName = "";
			break;
		case 17:
			raceName = "";
			break;
		case 18:
			raceName = "";
			break;
		case 19:
			raceName = "";
			break;
		case 20:
			raceName = "";
			break;
		case 21:
			raceName = "";
			break;
		case 22:
			raceName = "";
			break;
		case 23:
			raceName = "";
			break;
		case 24:
			raceName = "";
			break;
		case 25:
			raceName = "";
			break;
		case 26:
			raceName = "";
			break;
		case 27:
			raceName = "";
			break;
		case 28:
			raceName = "";
			break;
		case 29:
			raceName = "";
			break;
		case 30:
			raceName = "";
			break;
		case 31:
			raceName = "";
			break;
		case 32:
			raceName = "";
			break;
		case 33:
			raceName = "";
			break;
		case 34:
			raceName = "";
			break;
		case 35:
			raceName = "";
			break;
		case 36:
			raceName = "";
			break;
		case 37:
			raceName = "";
			break;
		case 38:
			raceName = "";
			break;
		case 39:
			raceName = "";
			break;
		case 40:
			raceName = "";
			break;
		case 41:
			raceName = "";
			break;
		case 42:
			raceName = "";
			break;
		case 43:
			raceName = "";
			break;
		case 44:
			raceName = "";
			break;
		case 45:
			raceName = "";
			break;
		case 46:
			raceName = "";
			break;
		case 47:
			raceName = "";
			break;
		case 48:
			raceName = "";
			break;
		// This is the only branch that returns "???" rather than a name or an empty string.
		default:
			raceName = "???";
			break;
		}	

		return raceName;
	}
}
