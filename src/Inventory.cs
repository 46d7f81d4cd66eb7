/*
 * Keeps the current player's items as a static list backed by PlayerPrefs integers, one key per
 * player and item. Reads go through GetItem, which pulls a saved quantity into the list on first
 * lookup, or through loadFromDisk, which rebuilds the whole list; every change writes the new
 * total straight back. InventoryFactory turns an ItemID into an InventoryItem, loading the shared
 * atlas texture and font on first use and keeping them in static fields until Hide clears them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory
{
	private const float SCREEN_WIDTH = 1024f;
	private const float SCREEN_HEIGHT = 680f;
	/// <summary>
	/// Shared atlas loaded by the first InventoryFactory call; every item texture cuts its icon
	/// from it. Hide sets it back to null, so the next factory call loads it again.
	/// </summary>
	private static Texture2D inventoryItemAssetsTex2D = null;
	/// <summary>
	/// AddItem and GetItem both look for an existing entry before appending, so changes made
	/// through this class keep one entry per ItemID.
	/// </summary>
	public static List<InventoryItem> inventory = new List<InventoryItem>();
	/// <summary>
	/// Part of every storage key, so changing it selects a different saved inventory; it starts at
	/// 0.
	/// </summary>
	private static int playerId = 0;
	private static Texture2D arialTexture;
	/// <summary>
	/// Built once from the Arial texture and shared by the text sprites of every item made
	/// afterwards.
	/// </summary>
	private static PhantomFont font;

	public static void setCurrentPlayer(int pid){
		playerId = pid;
		// Must come after the assignment: loadFromDisk builds its keys from playerId, so the list
		// is replaced with the new player's saved items.
		loadFromDisk();
	}
	
	/// <summary>
	/// Drops the list and the cached textures and font; saved quantities stay in PlayerPrefs, and
	/// Show or any GetItem lookup reads them back.
	/// </summary>
	public static void Hide(){
		inventory.Clear();
		font = null;
		inventoryItemAssetsTex2D = null;
		arialTexture = null;
	}
	
	public static void Show(){
		loadFromDisk();
	}

	public static void AddItem(ItemID identifier){
		AddItem(identifier,1);
	}

	/// <summary>
	/// Adds to the existing entry, or creates one, then writes the new total. A negative qty is not
	/// checked and can leave an entry at zero or below. A saved quantity not in the list yet is
	/// loaded first, so it is added to rather than overwritten.
	/// </summary>
	public static void AddItem(ItemID identifier, int qty){
		// The return value is unused; with 2 saved and no entry in the list, this call appends one
		// with 2, the loop raises it to 3 and 3 is written back.
		GetItem(identifier);
		bool found = false;
		int newQty=0;
		for(int i=0; i<inventory.Count; i++){
			if(inventory[i].itemId == identifier){
				inventory[i].qty += qty;
				newQty = inventory[i].qty;
				// Refreshes the label; going from 1 to 2 makes the count appear, since a quantity
				// of 1 shows nothing.
				inventory[i].SetText();
				found = true;
			}
		}
		// Reached only when neither the list nor storage had a positive quantity;
		// AddItem(ItemID.key, 1) with nothing saved creates a key entry with 1 and stores 1.
		if(!found){
			inventory.Add(InventoryFactory(identifier,qty));
			newQty = qty;
		}
		// The key joins the player id and the item's numeric enum value, so player 2 and scissors
		// give "p2_inv_4".
		string key = "p" + playerId + "_inv_" + (int)identifier;
		PlayerPrefs.SetInt(key,newQty);
	}

	public static void RemoveItem(ItemID identifier){
		RemoveItem(identifier,1);
	}

	/// <summary>
	/// A saved quantity not in the list yet is loaded first, so it is taken from rather than saved
	/// as 0.
	/// </summary>
	public static void RemoveItem(ItemID identifier, int qty){
		GetItem(identifier);
		// Stays 0 when the item is neither listed nor saved, so 0 is written for it.
		int newQty=0;
		for(int i=0; i<inventory.Count; i++){
			if(inventory[i].itemId == identifier){
				inventory[i].qty -= qty;
				newQty = inventory[i].qty;
				inventory[i].SetText();
				// At 0 or below the entry is dropped and 0 stored in place of a negative total:
				// removing 3 from 2 removes the entry and saves 0. The break ends the loop right
				// after RemoveAt shifts the later entries down.
				if(inventory[i].qty <= 0){
					inventory.RemoveAt(i);
					newQty=0;
					break;
				}
			}
		}
		string key = "p" + playerId + "_inv_" + (int)identifier;
		PlayerPrefs.SetInt(key,newQty);
	}

	/// <summary>
	/// Looks in the list first; failing that, a saved quantity above 0 is appended as a new entry
	/// and returned, so a lookup can grow the list. Returns null when the item is not listed and
	/// its saved value is missing, 0 or negative.
	/// </summary>
	private static InventoryItem GetItem(ItemID identifier){
		for(int i=0; i<inventory.Count; i++){
			if(inventory[i].itemId == identifier){
				return inventory[i];
			}
		}
		string key = "p" + playerId + "_inv_" + (int)identifier;
		if(PlayerPrefs.HasKey(key)){
			int qty = PlayerPrefs.GetInt(key,0);
			if(qty > 0){
				inventory.Add( InventoryFactory(identifier,qty));
				return inventory[inventory.Count-1];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns 0 whenever GetItem finds nothing, which covers both a missing key and a saved value
	/// of 0 or below.
	/// </summary>
	public static int GetQuantity(ItemID identifier){
		InventoryItem item = GetItem(identifier);
		if(item == null){
			return 0;
		}
		return item.qty;
	}

	/// <summary>
	/// Sets an absolute quantity rather than adding to it; the label is refreshed and the value
	/// written to storage, where later loads read it.
	/// </summary>
	public static void SetQuantity(ItemID identifier, int qty){
		InventoryItem item = GetItem(identifier);
		if(item == null){
			item = InventoryFactory(identifier);
		}
		item.qty = qty;
		item.SetText();
		string key = "p" + playerId + "_inv_" + (int)identifier;
		// qty is stored as given, even 0 or negative; loadFromDisk and GetItem skip such values.
		PlayerPrefs.SetInt(key,qty);
	}

	public static void loadFromDisk(){
		// Cleared first so reloading for the same or another player never duplicates entries.
		inventory.Clear();
		// Counts the enum members, 20 here; the loop reads keys 0 to 19, which matches the items
		// only because ItemID values run from 0 without gaps.
		int itemCount = Enum.GetValues(typeof(Inventory.ItemID)).Length;
		for(int i=0; i<itemCount; i++){
			string key = "p" + playerId + "_inv_" + i;
			int qty = PlayerPrefs.GetInt(key,0);
			// Missing keys come back from GetInt as the default 0, so missing, zero and negative
			// quantities all stay out of the list.
			if(qty>0){
				inventory.Add(InventoryFactory((Inventory.ItemID) i, qty));
			}
		}
	}

	public static InventoryItem InventoryFactory(Inventory.ItemID identifier){
		return InventoryFactory(identifier,1);
	}
	
	/// <summary>
	/// Returns a new InventoryItem on every call and touches neither the list nor storage; callers
	/// decide whether to keep it. Cases differ only in their texts and in the atlas rectangle used
	/// for the icon.
	/// </summary>
	public static InventoryItem InventoryFactory(Inventory.ItemID identifier, int qty){
		// Both textures load before the font check, since the font is built from arialTexture;
		// each loads only while its field is null.
		if(inventoryItemAssetsTex2D == null){
			inventoryItemAssetsTex2D = Resources.Load("Textures/InventoryItemsAssets") as Texture2D;
		}
		if(arialTexture == null){
			arialTexture = Resources.Load("Textures/Arial") as Texture2D;
		}
		if(font == null){
			font = new PhantomFont(arialTexture,32,32,16,512f,512f);
			int[] charSpacing = {11,22,11,11,11,11,11,11,11,0,0,11,11,0,11,11,11,11,11,11,11,11,11,11,11,11,11,11,0,0,0,0,7,8,9,13,13,21,16,5,8,8,9,14,7,8,7,7,13,13,13,13,13,13,13,13,13,13,7,7,14,14,14,13,24,15,16,17,17,16,15,19,17,6,12,16,13,19,17,19,16,19,17,16,14,17,15,23,15,16,15,7,7,7,12,13,8,13,14,12,14,13,7,14,14,5,6,12,6,20,14,13,14,14,8,12,7,14,11,17,11,12,12,8,6,8,14,6,13,0,5,13,8,24,13,13,8,26,16,8,24,0,15,0,0,5,5,8,8,8,13,24,8,24,12,8,23,0,12,16,7,8,13,13,13,13,6,13,8,18,9,13,14,8,18,13,10,13,8,8,8,14,13,8,8,8,9,13,20,20,20,15,15,15,15,15,15,15,24,17,16,16,16,16,6,6,6,6,17,17,19,19,19,19,19,14,19,17,17,17,17,16,16,15,13,13,13,13,13,13,21,12,13,13,13,13,6,6,6,6,13,14,13,13,13,13,13,13,15,14,14,14,14,12,13,12};
			// Runs once per font instance, so every item made until Hide shares the same character
			// set.
			font.AddStandardAsciiCharacters(charSpacing,256);
		}
		string name = string.Empty;
		string description = string.Empty;
		switch (identifier) {
		case ItemID.key:
			name = "key";
			description = "This is a huge key! There must be a huge lock somewhere around that it unlocks!";
			// Declared inside the key case and reused by later cases, which C# allows because the
			// whole switch is one scope.
			String rejectionText = "The key doesn't go there. I promise. Just trust me on this one.";
			// Every item texture uses the same size arguments; only the first two PhantomRect
			// values, written as fractions of 1024, change from case to case.
			PhantomTexture keyTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(782f/1024f,264f/1024f,1f/8f,0.25f));
			PhantomSprite keyIcon = new PhantomSprite(keyTex);
			// Text and shadow sprites start empty with the shared font; the InventoryItem
			// constructor colours them and writes the quantity label.
			return new InventoryItem(identifier,name,description,rejectionText,keyIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.cat:
			name = "cat";
			description = "Cats were important in ancient Egypt, representing fertility and motherhood. This seems like a regular cat. Cute. Adorable. Fuzzy. Unfortunately, it's also grumpy about being in a slot machine for so long!";
			rejectionText = "Cats don't like that. You should probably stop before you wind up bleeding.";
			PhantomTexture catTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(652f/1024f,264f/1024f,1f/8f,0.25f));
			PhantomSprite catIcon = new PhantomSprite(catTex);
			return new InventoryItem(identifier,name,description,rejectionText,catIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.chinPiece:
				// The displayed name differs from the id; lookups and storage keys use only the
				// id.
				name = "false beard";
				description = "The chin decoration appears valuable, but is much too large to fit you.";
				rejectionText = "You could do that, sure. But don't you think the chin piece has another purpose?";
				PhantomTexture chinTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(522f/1024f,524f/1024f,1f/8f,0.25f));
				PhantomSprite chinIcon = new PhantomSprite(chinTex);
				return new InventoryItem(identifier,name,description,rejectionText,chinIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.dagger:
			name = "dagger";
			description = "Sharp, pointy, and stabby, everything a dagger should be.";
			rejectionText = "You probably shouldn't stab that.";
			PhantomTexture daggerTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(522f/1024f,264f/1024f,1f/8f,0.25f));
			PhantomSprite daggerIcon = new PhantomSprite(daggerTex);
			return new InventoryItem(identifier,name,description,rejectionText,daggerIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.scissors:
			name = "scissors";
			description = "This pair of scissors that you've assembled from a couple of daggers is really sharp! Don't cut yourself, you'd then have to use the scissors to cut your clothes into bandages.";
			rejectionText = "Why would you put the scissors there? That's ridiculous!";
			PhantomTexture scissorsTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(782f/1024f,4f/1024f,1f/8f,0.25f));
			PhantomSprite scissorsIcon = new PhantomSprite(scissorsTex);
			return new InventoryItem(identifier,name,description,rejectionText,scissorsIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.emerald:
			// The displayed name is turquoise, while storage keys still use the emerald value 5.
			name = "turquoise";
			description = "This turquoise is beautiful, and the cut is of a kind that you've never seen before. Is it just treasure? Turquoise represented joy and life to ancient Egyptians; surely it has an important purpose.";
			rejectionText = "As nice as that looks with the turquoise gemstone on it, it just doesn't quite seem correct.";
			PhantomTexture emeraldTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(652f/1024f,4f/1024f,1f/8f,0.25f));
			PhantomSprite emeraldIcon = new PhantomSprite(emeraldTex);
			return new InventoryItem(identifier,name,description,rejectionText,emeraldIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.firePot:
			name = "fire pot";
			description = "Ouch! Hot! No! Bad touch! Hot!";
			rejectionText = "If you put the pot there it will tip over and the fire will go out and you'll have to find a way to relight it. Better find the perfect place to put it.";
			PhantomTexture firePotTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(522f/1024f,4f/1024f,1f/8f,0.25f));
			PhantomSprite firePotIcon = new PhantomSprite(firePotTex);
			return new InventoryItem(identifier,name,description,rejectionText,firePotIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.coins:
			name = "coins";
			description = "A pack of metal coins";
			rejectionText = "You put your money there, but nothing happened... so you took it back.";
			PhantomTexture coinsTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(392f/1024f,524f/1024f,1f/8f,0.25f));
			PhantomSprite coinsIcon = new PhantomSprite(coinsTex);
			return new InventoryItem(identifier,name,description,rejectionText,coinsIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.headdress:
			name = "headdress";
			description = "You know the perfect person to wear this! They would be fabulous with it on!";
			rejectionText = "The headdress doesn't go there, and you should be embarrassed that you even considered that!";
			PhantomTexture headdressTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(392f/1024f,264f/1024f,1f/8f,0.25f));
			PhantomSprite headdressIcon = new PhantomSprite(headdressTex);
			return new InventoryItem(identifier,name,description,rejectionText,headdressIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.necklace:
			name = "necklace";
			description = "What a beautiful necklace! It looks more ceremonial than a normal necklace. It must have belonged to someone important, perhaps the wife of a pharaoh.";
			rejectionText = "While the necklace sure looks nice balanced all funky like that, you're pretty sure it doesn't belong there.";
			PhantomTexture necklaceTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(392f/1024f,4f/1024f,1f/8f,0.25f));
			PhantomSprite necklaceIcon = new PhantomSprite(necklaceTex);
			return new InventoryItem(identifier,name,description,rejectionText,necklaceIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.mask:
			name = "mask";
			description = "This mask appears to be ancient, and of Mayan make. You've read somewhere that the Mayans used masks like this in their funerary rites. It must have a purpose in this tomb, just like everything else.";
			rejectionText = "The mask definitely does not go there. It belongs somewhere, of that you're sure. But where?";
			PhantomTexture maskTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(262f/1024f,524f/1024f,1f/8f,0.25f));
			PhantomSprite maskIcon = new PhantomSprite(maskTex);
			return new InventoryItem(identifier,name,description,rejectionText,maskIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.paper:
			name = "papyrus";
			description = "Papyrus - it's basically a fancy piece of paper. You could write a note on it and slip it out, under the crack of the entrance. If you only had a pen.";
			rejectionText = "The papyrus doesn't go there. Nothing happened.";
			PhantomTexture paperTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(262f/1024f,264f/1024f,1f/8f,0.25f));
			PhantomSprite paperIcon = new PhantomSprite(paperTex);
			return new InventoryItem(identifier,name,description,rejectionText,paperIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.rock:
			name = "rock";
			description = "It's a rock. And it was just lying around in an ancient Egyptian tomb. Imagine that, a rock in a tomb.";
			rejectionText = "You're pretty sure the rock doesn't belong there. Maybe it's just a plain ol' rock after all?";
			PhantomTexture rockTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(262f/1024f,4f/1024f,1f/8f,0.25f));
			PhantomSprite rockIcon = new PhantomSprite(rockTex);
			return new InventoryItem(identifier,name,description,rejectionText,rockIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		// The four scroll pieces share name and texts but have separate ids, so each is counted
		// and saved apart, and only the atlas rectangle tells their icons apart.
		case ItemID.scroll1:
			name = "scroll piece";
			description = "This ancient carving is only a piece of a larger whole.  When it would all get put back together, you think it will look like a scroll.";
			rejectionText = "It's pretty clear that this piece of stone with the scroll carving doesn't belong here.";
			PhantomTexture scroll1Tex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(132f/1024f,524f/1024f,1f/8f,0.25f));
			PhantomSprite scroll1Icon = new PhantomSprite(scroll1Tex);
			return new InventoryItem(identifier,name,description,rejectionText,scroll1Icon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.scroll2:
			name = "scroll piece";
			description = "This ancient carving is only a piece of a larger whole.  When it would all get put back together, you think it will look like a scroll.";
			rejectionText = "It's pretty clear that this piece of stone with the scroll carving doesn't belong here.";
			PhantomTexture scroll2Tex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(132f/1024f,264f/1024f,1f/8f,0.25f));
			PhantomSprite scroll2Icon = new PhantomSprite(scroll2Tex);
			return new InventoryItem(identifier,name,description,rejectionText,scroll2Icon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.scroll3:
			name = "scroll piece";
			description = "This ancient carving is only a piece of a larger whole.  When it would all get put back together, you think it will look like a scroll.";
			rejectionText = "It's pretty clear that this piece of stone with the scroll carving doesn't belong here.";
			PhantomTexture scroll3Tex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(132f/1024f,4f/1024f,1f/8f,0.25f));
			PhantomSprite scroll3Icon = new PhantomSprite(scroll3Tex);
			return new InventoryItem(identifier,name,description,rejectionText,scroll3Icon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.scroll4:
			name = "scroll piece";
			description = "This ancient carving is only a piece of a larger whole.  When it would all get put back together, you think it will look like a scroll.";
			rejectionText = "It's pretty clear that this piece of stone with the scroll carving doesn't belong here.";
			PhantomTexture scroll4Tex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(2f/1024f,524f/1024f,1f/8f,0.25f));
			PhantomSprite scroll4Icon = new PhantomSprite(scroll4Tex);
			return new InventoryItem(identifier,name,description,rejectionText,scroll4Icon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.ankh:
			name = "ankh";
			description = "An oversized ankh trinket. This one is bright green and glowing. You've never seen one like that before.";
			rejectionText = "There are a lot of places where a big green Ankh doesn't look good and this is one of them.";
			PhantomTexture ankhTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(2f/1024f,264f/1024f,1f/8f,0.25f));
			PhantomSprite ankhIcon = new PhantomSprite(ankhTex);
			return new InventoryItem(identifier,name,description,rejectionText,ankhIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.whipAndStaff:
			name = "whip and staff";
			description = "This looks like the rod and scepter an Egyptian pharaoh would hold while in ceremonies. Seeing it tickles something in your memory.";
			rejectionText = "While the rod and scepter fit nicely in your hands, or any hands for that matter, you're sure that they don't belong there.";
			PhantomTexture ankhScepterTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(2f/1024f,4f/1024f,1f/8f,0.25f));
			PhantomSprite ankhScepterIcon = new PhantomSprite(ankhScepterTex);
			return new InventoryItem(identifier,name,description,rejectionText,ankhScepterIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		case ItemID.scarab:
			name = "scarab";
			description = "Scarabs represented Ra's heavenly journey across the sky each day. This particular scarab is made of gold and has rivets on its underside, does that mean it can be fitted into something?";
			rejectionText = "The scarab doesn't fit here. Better keep looking for something that fits these scarabs.";
			PhantomTexture scarabTex = new PhantomTexture(inventoryItemAssetsTex2D, 1f/8f, 0.1882353f, new PhantomRect(652f/1024f,524f/1024f,1f/8f,0.25f));
			PhantomSprite scarabIcon = new PhantomSprite(scarabTex);
			return new InventoryItem(identifier,name,description,rejectionText,scarabIcon,new PhantomSprite(string.Empty,font),new PhantomSprite(string.Empty,font),qty);
		// Reached only by a value cast from outside the enum, such as (ItemID)20, which throws
		// instead of returning null.
		default:
			throw new Exception("The item specified: " + identifier + " is not valid");
		}
	}
	
	/// <summary>
	/// The numeric values, key 0 through scarab 19, are part of the PlayerPrefs keys, so inserting
	/// or reordering members would make saved quantities load as different items; new members
	/// belong at the end.
	/// </summary>
	public enum ItemID {
		key,
		cat,
		chinPiece,
		dagger,
		scissors,
		emerald,
		firePot,
		coins,
		headdress,
		necklace,
		mask,
		paper,
		rock,
		scroll1,
		scroll2,
		scroll3,
		scroll4,
		ankh,
		whipAndStaff,
		scarab
	}
}
