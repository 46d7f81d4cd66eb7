/// <summary>
/// Holds one item's data and two text sprites, a white label and a black shadow, that show its
/// quantity; the constructor colours both and fills them through SetText, and Inventory calls
/// SetText again whenever it changes qty.
/// </summary>
public class InventoryItem
{
	public Inventory.ItemID itemId;
	public string name;
	public string description;
	public string rejectionText;
	public PhantomSprite icon;
	public PhantomSprite text;
	public PhantomSprite textShadow;
	public int qty;

	public InventoryItem (Inventory.ItemID itemId, string name, string description, string rejectionText, PhantomSprite icon, PhantomSprite text, PhantomSprite textShadow, int qty)
	{
		this.itemId	= itemId;
		this.name	= name;
		this.description = description;
		this.rejectionText = rejectionText;
		this.icon	= icon;
		this.text	= text;
		this.text.SetTextColor(new PhantomColor(1f,1f,1f,1f));
		this.textShadow	= textShadow;
		this.textShadow.SetTextColor(new PhantomColor(0f,0f,0f,1f));
		this.qty	= qty;
		SetText();
	}

	public void SetText(){
		// Both sprites get the same label: 1 or less shows nothing, 2 to 9999 the plain number,
		// 12345 shows "12K" and 2500000 shows "2M".
		if(qty > 999999){
			text.SetText( (qty / 1000000).ToString() + "M");
		}else if(qty > 9999){
			text.SetText( (qty / 1000).ToString() + "K");
		}else if(qty > 1){
			text.SetText(qty.ToString());
		}else{
			text.SetText(string.Empty);
		}

		if(qty > 999999){
			textShadow.SetText( (qty / 1000000).ToString() + "M");
		}else if(qty > 9999){
			textShadow.SetText((qty / 1000).ToString() + "K");
		}else if(qty > 1){
			textShadow.SetText(qty.ToString());
		}else{
			textShadow.SetText(string.Empty);
		}

		text.Update();
		textShadow.Update();
	}
}
