/*
 * Handles the crafting-recipe menus, quick-crafting, inventory currency counts and payments,
 * planet teleporting, a random boss-spawn counter, closing all menus and the sound setting.
 * RecipeUp and RecipeDown move curRecipePage within the page range for the current craftType, and
 * RefreshRecipe redraws the page title, unlock count, page material and lock overlays from that
 * page. GetRecipeItem turns a page and slot into an item. QuickCraft finds three material ids for
 * a result id, takes one of each from the inventory or craft grid, and puts the result into
 * holdingItem. The inventory, craft, holdingItem, craftType and curRecipePage fields are shared by
 * these methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameScript : MonoBehaviour
{

/// <summary>
/// Runs only while quickCrafting is unset; the flag is set during lookup and consumption and
/// cleared before the single yield. For craftType 1, q picks the material set: below 4 takes the
/// lower ids, so id 60 with q 2 needs 11, 21 and 31, and with q 5 needs 12, 22 and 32. Ids 64, 69
/// and 74 always take the higher set.
/// </summary>
IEnumerator QuickCraft(int id, int q)
{
print("quickcrating");
if (!quickCrafting)
{
print("quickcraftin id: " + id + "  q:" + q);
quickCrafting = true;
int[] m = new int[3];
int[] slot = new int[3];
bool success = true;
// Each group of six result ids shares one set of three material ids. For example, id 450 needs
// 101, 111 and 121, and id 801 needs 101, 111 and 131. An id not listed leaves m as zeros.
if (craftType == 0)
{
if (id == 300 || id == 350 || id == 400 || id == 450 || id == 500 || id == 550)
{
m[0] = 101;
m[1] = 111;
m[2] = 121;
}
else
{
if (id == 600 || id == 700 || id == 701 || id == 800 || id == 801 || id == 1000)
{
m[0] = 101;
m[1] = 111;
m[2] = 131;
}
else
{
if (id == 301 || id == 351 || id == 401 || id == 451 || id == 501 || id == 551)
{
m[0] = 101;
m[1] = 131;
m[2] = 121;
}
else
{
if (id == 601 || id == 702 || id == 703 || id == 802 || id == 803 || id == 1001)
{
m[0] = 131;
m[1] = 111;
m[2] = 121;
}
else
{
if (id == 302 || id == 352 || id == 402 || id == 452 || id == 502 || id == 552)
{
m[0] = 102;
m[1] = 112;
m[2] = 122;
}
else
{
if (id == 602 || id == 704 || id == 705 || id == 804 || id == 805 || id == 1002)
{
m[0] = 102;
m[1] = 112;
m[2] = 132;
}
else
{
if (id == 303 || id == 353 || id == 403 || id == 453 || id == 503 || id == 553)
{
m[0] = 102;
m[1] = 132;
m[2] = 122;
}
else
{
if (id == 603 || id == 706 || id == 707 || id == 806 || id == 807 || id == 1003)
{
m[0] = 132;
m[1] = 112;
m[2] = 122;
}
else
{
if (id == 304 || id == 354 || id == 404 || id == 454 || id == 504 || id == 554)
{
m[0] = 103;
m[1] = 113;
m[2] = 123;
}
else
{
if (id == 604 || id == 708 || id == 709 || id == 808 || id == 809 || id == 1004)
{
m[0] = 103;
m[1] = 113;
m[2] = 133;
}
else
{
if (id == 305 || id == 355 || id == 405 || id == 455 || id == 505 || id == 555)
{
m[0] = 103;
m[1] = 133;
m[2] = 123;
}
else
{
if (id == 605 || id == 710 || id == 711 || id == 810 || id == 811 || id == 1005)
{
m[0] = 133;
m[1] = 113;
m[2] = 123;
}
}
}
}
}
}
}
}
}
}
}
}
}
else
{
if (craftType == 1)
{
if (id == 60)
{
if (q < 4)
{
m[0] = 11;
m[1] = 21;
m[2] = 31;
}
else
{
m[0] = 12;
m[1] = 22;
m[2] = 32;
}
}
else
{
if (id == 61)
{
if (q < 4)
{
m[0] = 11;
m[1] = 21;
m[2] = 31;
}
else
{
m[0] = 12;
m[1] = 22;
m[2] = 32;
}
}
else
{
if (id == 62)
{
if (q < 4)
{
m[0] = 11;
m[1] = 21;
m[2] = 31;
}
else
{
m[0] = 12;
m[1] = 22;
m[2] = 32;
}
}
else
{
if (id == 63)
{
if (q < 4)
{
m[0] = 11;
m[1] = 21;
m[2] = 31;
}
else
{
m[0] = 12;
m[1] = 22;
m[2] = 32;
}
}
else
{
if (id == 64)
{
m[0] = 12;
m[1] = 22;
m[2] = 32;
}
else
{
if (id == 65)
{
if (q < 4)
{
m[0] = 13;
m[1] = 23;
m[2] = 33;
}
else
{
m[0] = 14;
m[1] = 24;
m[2] = 34;
}
}
else
{
if (id == 66)
{
if (q < 4)
{
m[0] = 13;
m[1] = 23;
m[2] = 33;
}
else
{
m[0] = 14;
m[1] = 24;
m[2] = 34;
}
}
else
{
if (id == 67)
{
if (q < 4)
{
m[0] = 13;
m[1] = 23;
m[2] = 33;
}
else
{
m[0] = 14;
m[1] = 24;
m[2] = 34;
}
}
else
{
if (id == 68)
{
if (q < 4)
{
m[0] = 13;
m[1] = 23;
m[2] = 33;
}
else
{
m[0] = 14;
m[1] = 24;
m[2] = 34;
}
}
else
{
if (id == 69)
{
m[0] = 14;
m[1] = 24;
m[2] = 34;
}
else
{
if (id == 70)
{
if (q < 4)
{
m[0] = 15;
m[1] = 25;
m[2] = 35;
}
else
{
m[0] = 16;
m[1] = 26;
m[2] = 36;
}
}
else
{
if (id == 71)
{
if (q < 4)
{
m[0] = 15;
m[1] = 25;
m[2] = 35;
}
else
{
m[0] = 16;
m[1] = 26;
m[2] = 36;
}
}
else
{
if (id == 72)
{
if (q < 4)
{
m[0] = 15;
m[1] = 25;
m[2] = 35;
}
else
{
m[0] = 16;
m[1] = 26;
m[2] = 36;
}
}
else
{
if (id == 73)
{
if (q < 4)
{
m[0] = 15;
m[1] = 25;
m[2] = 35;
}
else
{
m[0] = 16;
m[1] = 26;
m[2] = 36;
}
}
else
{
if (id == 74)
{
m[0] = 16;
m[1] = 26;
m[2] = 36;
}
}
}
}
}
}
}
}
}
}
}
}
}
}
}
}
}
// Each material is looked for in the inventory first, then in the craft grid. Craft-grid hits are
// stored plus 1000 so one array can record both sources. The first missing material ends the loop
// with success false, before anything is consumed.
int i = 0;
while (i < 3)
{
int d = ItemExistsSlot(m[i]);
int g = ItemExistsCraft(m[i]);
if (d != -1 || g != -1)
{
if (d != -1)
{
slot[i] = d;
}
else
{
if (g != -1)
{
slot[i] = g + 1000;
}
else
{
print("something is wrong.   d:" + d + "  g:" + g);
}
}
}
else
{
success = false;
break;
}
i++;
}
if (success)
{
print("quickcraft success!!");
Instantiate(Resources.Load("clickBurst"), new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), Quaternion.identity);
GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/create"), Menuu.soundLevel / 10f);
print("Succes. slot[0]:" + slot[0] + "  slot[1]:" + slot[1] + " slot[2]:" + slot[2]);
i = 0;
while (i < 3)
{
// A value of 1000 or more came from the craft grid, so the offset is removed to get the real craft
// index.
if (slot[i] >= 1000)
{
slot[i] -= 1000;
craft[slot[i]].q--;
RefreshSlotCraft(slot[i]);
}
else
{
inventory[slot[i]].q--;
RefreshSlot(slot[i]);
}
i++;
}
// A q of 0 is raised to 1, so the crafted item always has a quantity of at least one.
if (q == 0)
{
q = 1;
}
// An id of 0 means the hand is empty. The new item gets a random tier and three random values,
// each from 0 to 4, because the integer Range excludes its upper bound. If the same id is already
// held, the stack grows only for ids below 300 or from 2000 up, and it is capped at 9999.
if (holdingItem.id == 0)
{
holdingItem = new Item(id, q, 0, GetRandomTier(), 0, new int[] {UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(0, 5)});
}
else
{
if (holdingItem.id == id)
{
if (holdingItem.id < 300 || holdingItem.id >= 2000)
{
holdingItem.q += q;
if (holdingItem.q > 9999)
{
holdingItem.q = 9999;
}
}
}
}
RefreshHoldingSlot();
}
else
{
print("quickcraft fail");
Error(6);
}
quickCrafting = false;
}
yield return null;
}

/// <summary>
/// Pages 0–5 step by 50 from 300, then pages 6–9 map to 600, 700, 800 and 1000. Any other page
/// returns 0.
/// </summary>
int GetBaseRecipe()
{
int a = 0;
switch (curRecipePage)
{
case 0:
a = 300;
break;
case 1:
a = 350;
break;
case 2:
a = 400;
break;
case 3:
a = 450;
break;
case 4:
a = 500;
break;
case 5:
a = 550;
break;
case 6:
a = 600;
break;
case 7:
a = 700;
break;
case 8:
a = 800;
break;
case 9:
a = 1000;
break;
}
return a;
}

Item GetRecipeItem(int p, int n)
{
Item tmpItem = EmptyItem();
if (craftType == 0)
{
// The result id is the page base plus the slot, so page 3, slot 2 gives 452.
tmpItem.id = n + GetBaseRecipe();
tmpItem.q = 1;
}
else
{
// Page 0 and every other page use separate tables. The q ranges 0–3 and 4–7 match the q<4 split
// that QuickCraft uses to choose materials. A slot not listed returns the empty item.
if (craftType == 1)
{
if (p == 0)
{
switch (n)
{
case 0:
tmpItem.id = 60;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 1:
tmpItem.id = 60;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 2:
tmpItem.id = 65;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 3:
tmpItem.id = 65;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 4:
tmpItem.id = 70;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 5:
tmpItem.id = 70;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 6:
tmpItem.id = 61;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 7:
tmpItem.id = 61;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 8:
tmpItem.id = 66;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 9:
tmpItem.id = 66;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 10:
tmpItem.id = 71;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 11:
tmpItem.id = 71;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
}
}
else
{
switch (n)
{
case 0:
tmpItem.id = 62;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 1:
tmpItem.id = 62;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 2:
tmpItem.id = 67;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 3:
tmpItem.id = 67;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 4:
tmpItem.id = 72;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 5:
tmpItem.id = 72;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
case 6:
tmpItem.id = 63;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 7:
tmpItem.id = 64;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 8:
tmpItem.id = 68;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 9:
tmpItem.id = 69;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 10:
tmpItem.id = 73;
tmpItem.q = UnityEngine.Random.Range(0, 4);
break;
case 11:
tmpItem.id = 74;
tmpItem.q = UnityEngine.Random.Range(4, 8);
break;
}
}
}
}
return tmpItem;
}

void HoverRecipeSelect(int id)
{
}

/// <summary>
/// The page wraps around: craftType 0 has pages 0–9 and craftType 1 has pages 0–1.
/// </summary>
void RecipeUp()
{
curRecipePage++;
if (craftType == 0)
{
if (curRecipePage > 9)
{
curRecipePage = 0;
}
}
else
{
if (craftType == 1 && curRecipePage > 1)
{
curRecipePage = 0;
}
}
RefreshRecipe();
}

/// <summary>
/// Wraps the other way, to the last page of the current craftType.
/// </summary>
void RecipeDown()
{
curRecipePage--;
if (craftType == 0)
{
if (curRecipePage < 0)
{
curRecipePage = 9;
}
}
else
{
if (craftType == 1 && curRecipePage < 0)
{
curRecipePage = 1;
}
}
RefreshRecipe();
}

/// <summary>
/// Counts the nonzero unlock entries among the 12 slots of page a.
/// </summary>
int GetRecipesUnlocked0(int a)
{
int b = 0;
int count = 0;
for (b = 0; b < 12; b++)
{
if (recipeUnlocked0[a,b] != 0)
{
count++;
}
}
return count;
}

int GetRecipesUnlocked1(int a)
{
int b = 0;
int count = 0;
for (b = 0; b < 12; b++)
{
if (recipeUnlocked1[a,b] != 0)
{
count++;
}
}
return count;
}

/// <summary>
/// The index-0 labels are filled and animated, then copied into the index-1 labels. The material
/// path combines page and type, so page 3 of craftType 0 loads "mat/r3t0".
/// </summary>
void RefreshRecipe()
{
if (craftType == 0)
{
txtRecipeName[0].text = string.Empty + GetRecipeName0(curRecipePage);
txtRecipeUnlocked[0].text = GetRecipesUnlocked0(curRecipePage) + "/12";
}
else
{
if (craftType == 1)
{
txtRecipeName[0].text = string.Empty + GetRecipeName1(curRecipePage);
txtRecipeUnlocked[0].text = GetRecipesUnlocked1(curRecipePage) + "/12";
}
}
txtRecipeUnlocked[0].gameObject.GetComponent<Animation>().Play();
txtRecipeName[0].gameObject.GetComponent<Animation>().Play();
txtRecipeName[1].text = txtRecipeName[0].text;
txtRecipeUnlocked[1].text = txtRecipeUnlocked[0].text;
menuRecipe.GetComponent<Renderer>().material = (Material)Resources.Load("mat/r" + curRecipePage + "t" + craftType);
RefreshRecipeUnlock();
}

void RefreshRecipeUnlock()
{
int r;
for (r = 0; r < 12; r++)
{
if (craftType == 0)
{
// A slot's lock overlay is shown while its unlock entry is 0.
recipeLock[r].SetActive(recipeUnlocked0[curRecipePage, r] == 0);
}
else
{
if (craftType == 1)
{
recipeLock[r].SetActive(recipeUnlocked1[curRecipePage, r] == 0);
}
}
}
}

string GetRecipeName1(int a)
{
string baseString = string.Empty;
switch (a)
{
case 0:
baseString = "Health & Mana Recipes";
break;
case 1:
baseString = "Stamina & Misc. Recipes";
break;
case 2:
baseString = "Stamina Recipes";
break;
case 3:
baseString = "Misc Recipes";
break;
}
return baseString;
}

string GetRecipeName0(int a)
{
string baseString = string.Empty;
switch (a)
{
case 0:
baseString = "Sword Recipes";
break;
case 1:
baseString = "Lance Recipes";
break;
case 2:
baseString = "Gun Recipes";
break;
case 3:
baseString = "Cannon Recipes";
break;
case 4:
baseString = "Gauntlet Recipes";
break;
case 5:
baseString = "Staff Recipes";
break;
case 6:
baseString = "Shield Recipes";
break;
case 7:
baseString = "Helm Recipes";
break;
case 8:
baseString = "Armor Recipes";
break;
case 9:
baseString = "Droid Recipes";
break;
}
return baseString;
}

/// <summary>
/// Acts only when no teleport is pending and the selected planet differs from the current one. A
/// server calls ChangePortal directly, while a client sends it to the server by RPC. A portalUses
/// value of -1 is never decremented. Other values are decremented and saved to PlayerPrefs under
/// "portalUses" plus the planet index.
/// </summary>
void PlanetTele()
{
if (!planetTeleing && curPlanetTrue != curPlanet)
{
planetTeleing = true;
if (Network.isServer)
{
ChangePortal(curPlanet);
if (portalUses[curPlanet] != -1)
{
portalUses[curPlanet] -= 1;
PlayerPrefs.SetInt("portalUses" + curPlanet, portalUses[curPlanet]);
}
Planets();
}
else
{
GetComponent<NetworkView>().RPC("ChangePortal", RPCMode.Server, curPlanet);
if (portalUses[curPlanet] != -1)
{
portalUses[curPlanet] -= 1;
PlayerPrefs.SetInt("portalUses" + curPlanet, portalUses[curPlanet]);
}
Planets();
}
StartCoroutine(PlanetTel());
curPlanetTrue = curPlanet;
}
}

/// <summary>
/// Clears planetTeleing after 0.5 seconds, which blocks repeat teleports during that time.
/// </summary>
IEnumerator PlanetTel()
{
yield return new WaitForSeconds(0.5f);
planetTeleing = false;
}

/// <summary>
/// Adds the quantities of every id-52 stack across the 42 inventory slots. GetFragments and
/// GetScraps do the same for ids 51 and 57.
/// </summary>
public int GetCredits()
{
int i;
int credits = 0;
for (i = 0; i < 42; i++)
{
if (inventory[i].id == 52)
{
credits += inventory[i].q;
}
}
print("You have " + credits + " CREDITS in your inventory=========");
return credits;
}

public int GetFragments()
{
int i;
int fragments = 0;
for (i = 0; i < 42; i++)
{
if (inventory[i].id == 51)
{
fragments += inventory[i].q;
}
}
print("You have " + fragments + " FRAGMENTS in your inventory=========");
return fragments;
}

public int GetScraps()
{
int i;
int scraps = 0;
for (i = 0; i < 42; i++)
{
if (inventory[i].id == 57)
{
scraps += inventory[i].q;
}
}
return scraps;
}

/// <summary>
/// Walks the slots in order. Each stack smaller than the remaining cost is emptied and subtracted
/// from it. The stack that covers the rest is emptied on an exact match, or else reduced, and the
/// walk stops. Example: a cost of 150 against stacks of 100 and 80 empties the first and leaves 30
/// in the second. If the total held is below the cost, every stack is emptied. RemoveScraps and
/// RemoveCredits follow the same steps for ids 57 and 52.
/// </summary>
public void RemoveFragments(int c)
{
int i;
int cost = c;
for (i = 0; i < 42; i++)
{
if (inventory[i].id == 51)
{
if (cost - inventory[i].q > 0)
{
cost -= inventory[i].q;
inventory[i] = EmptyItem();
RefreshSlot(i);
}
else
{
if (cost - inventory[i].q == 0)
{
inventory[i] = EmptyItem();
RefreshSlot(i);
break;
}
else
{
inventory[i].q -= cost;
RefreshSlot(i);
break;
}
}
}
}
}

public void RemoveScraps(int c)
{
int i;
int cost = c;
for (i = 0; i < 42; i++)
{
if (inventory[i].id == 57)
{
if (cost - inventory[i].q > 0)
{
cost -= inventory[i].q;
inventory[i] = EmptyItem();
RefreshSlot(i);
}
else
{
if (cost - inventory[i].q == 0)
{
inventory[i] = EmptyItem();
RefreshSlot(i);
break;
}
else
{
inventory[i].q -= cost;
RefreshSlot(i);
break;
}
}
}
}
}

public void RemoveCredits(int c)
{
int i;
int cost = c;
for (i = 0; i < 42; i++)
{
if (inventory[i].id == 52)
{
if (cost - inventory[i].q > 0)
{
cost -= inventory[i].q;
inventory[i] = EmptyItem();
RefreshSlot(i);
}
else
{
if (cost - inventory[i].q == 0)
{
inventory[i] = EmptyItem();
RefreshSlot(i);
break;
}
else
{
inventory[i].q -= cost;
RefreshSlot(i);
break;
}
}
}
}
}

/// <summary>
/// Only the server rolls. Range(0,7) gives 0–6, so the counter rises on about one call in seven. At
/// 1 and 2 it broadcasts stage text, and at 3 it announces the boss and spawns it 75 units above
/// the player. Resetting to -500 means 503 more hits are needed before another spawn.
/// </summary>
void Hivemind()
{
if (Network.isServer)
{
int a = UnityEngine.Random.Range(0, 7);
print("a is " + a);
if (a == 0)
{
hivemindCounter++;
if (hivemindCounter >= 3)
{
GetComponent<NetworkView>().RPC("BOSS", RPCMode.All, 1);
Network.Instantiate(Resources.Load("e/hivemind"), new Vector3(MenuScript.player.transform.position.x, MenuScript.player.transform.position.y + 75, 0), Quaternion.identity, 0);
hivemindCounter = -500;
}
else
{
if (hivemindCounter >= 2)
{
GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 2);
}
else
{
if (hivemindCounter >= 1)
{
GetComponent<NetworkView>().RPC("EPICTEXT", RPCMode.All, 1);
}
}
}
}
}
}

/// <summary>
/// Called on all peers; a is the counter stage passed by Hivemind.
/// </summary>
[RPC]
void EPICTEXT(int a)
{
StartCoroutine(EnterTalking2());
Talk(99, a, 0);
}

/// <summary>
/// Resets curRecipePage to 0, so the recipe menu reopens on its first page. Any held item and the
/// items in the craft grid are dropped.
/// </summary>
void CloseAllMenus()
{
if (buildMode)
{
ExitBuildMode();
}
inventoryOpen = false;
menuPlanets.SetActive(false);
menuCombat.SetActive(false);
skillBar.SetActive(false);
GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/invClose"), Menuu.soundLevel / 10f);
inventoryMain.SetActive(false);
menuStorage.SetActive(false);
menuEmblemForge.SetActive(false);
menuGather.SetActive(false);
hoverItem.SetActive(false);
menuCraft.SetActive(false);
menuRecipe.SetActive(false);
emblemAgain = false;
curRecipePage = 0;
if (emblemForging)
{
EmblemForging();
}
if (holdingItem.id != 0)
{
DropItem();
}
DropCraftItems();
crafting = false;
canCraft = false;
if (talking)
{
StartCoroutine(ExitTalking());
}
}

/// <summary>
/// An a of 0 lowers the sound level and any other value raises it, wrapping within 0–10. The level
/// is divided by 10 wherever it is used as a PlayOneShot volume. Both music and sound levels are
/// saved before the volume update.
/// </summary>
void ChangeSound(int a)
{
if (a == 0)
{
if (Menuu.soundLevel > 0)
{
Menuu.soundLevel--;
}
else
{
Menuu.soundLevel = 10;
}
}
else
{
if (Menuu.soundLevel < 10)
{
Menuu.soundLevel++;
}
else
{
Menuu.soundLevel = 0;
}
}
PlayerPrefs.SetInt("musicLevel", (int)Menuu.musicLevel);
PlayerPrefs.SetInt("soundLevel", (int)Menuu.soundLevel);
loopBox.SendMessage("UpdateVolume");
RefreshAudio();
}

/// <summary>
/// Each value is written to the index-0 label, then mirrored to the index-1 label.
/// </summary>
void RefreshAudio()
{
txtMusic[0].text = string.Empty + Menuu.musicLevel;
txtMusic[1].text = txtMusic[0].text;
txtSound[0].text = string.Empty + Menuu.soundLevel;
txtSound[1].text = txtSound[0].text;
}

}
