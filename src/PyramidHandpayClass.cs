/*
 * Shows a pop-up over the slot machine's reel plate that announces a coin win, plays an award
 * sound and closes on a click. Init loads the textures, builds the glyph table for the font, sizes
 * the background and places two text lines, all from the reel plate measurements for the slot
 * type; it ends hidden. Show turns on two flags, sets the amount and plays the sound. Draw and
 * HandleInput do nothing unless the flags are on, and HandleInput's click calls Hide to turn them
 * off. Init must run before Show, because the text, font and sound objects exist only after it.
 */
using System;
using System.Runtime.InteropServices;

public class PyramidHandpayClass
{
	/// <summary>
	/// Raw textures loaded in Init; the Phantom wrappers below are built from them and drawn, these
	/// are not drawn directly.
	/// </summary>
	protected UnityEngine.Texture2D HandPayTexture;
	protected UnityEngine.Texture2D arial_bold_12_yellowTexture;
	protected UnityEngine.Texture2D sparkleTexture2D;

    /// <summary>
    /// Background panel, sized once in Init to the reel plate width and drawn centred on the reel
    /// plate in Draw.
    /// </summary>
    protected PhantomTexture backgroundPhantomTexture;
    protected PhantomTexture sparklePhantomTexture;

	/// <summary>
	/// One font serves both the heading and the amount text, so any glyph either string needs must
	/// be added to it in Init.
	/// </summary>
	protected PhantomFont amountFont;
	protected PhantomText amountText;
	protected PhantomText headingText;

    /// <summary>
    /// Kept so that Draw can look up the same reel plate centre that Init used to lay out the
    /// texts.
    /// </summary>
    protected SlotTypes m_eSlotType;
 
	/// <summary>
	/// Two separate flags: Draw checks only m_bVisible, while HandleInput needs both to be true
	/// before it takes the click.
	/// </summary>
	protected Boolean m_bActive;
	protected Boolean m_bVisible;

	/// <summary>
	/// Created and loaded in Init, played on each Show call.
	/// </summary>
	protected PhantomSample awardSound;

	/// <summary>
	/// Builds nothing; every object the pop-up draws or plays is created in Init.
	/// </summary>
	public PyramidHandpayClass()
	{
	}
	//----------------------------------------------------------------------------
	public void Init(SlotTypes m_eSlotType)
	{
		// The casts assume these resource paths exist and hold Texture2D assets; the results go
		// straight into the Phantom wrappers below.
		HandPayTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("MenuAssets/HandPayPop");
		arial_bold_12_yellowTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("MenuAssets/arial-bold-12-yellowNew");

        // The parameter hides the field with the same name, so this.m_eSlotType stores it; later
        // uses of m_eSlotType inside Init read the parameter, which has the same value.
        this.m_eSlotType = m_eSlotType;

        float fReelPlateDrawWidth = SlotUtilityFunctions.GetReelPlateDrawWidth(m_eSlotType);
        // Height is width times 1.25; for a draw width of 1024 this gives 1280, and every vertical
        // measurement below scales from it.
        float fReelPlateDrawHeight = fReelPlateDrawWidth * 1280.0f / 1024.0f;

        // Width equals the reel plate width; height is 296/720 of the plate height, so for a 1280
        // plate the panel is about 526.2 tall.
        backgroundPhantomTexture = new PhantomTexture(HandPayTexture, fReelPlateDrawWidth, fReelPlateDrawHeight * 296.0f / 720.0f);

		amountFont = new PhantomFont( arial_bold_12_yellowTexture, 1024, 64 );

		// Each entry links a character to a rectangle in the font texture; the y values are 0.0 or
		// 0.5 with height 0.5, so the glyphs lie in two rows. The amount text uses the digits, the
		// space and the letters of "Coins", and the heading uses "Congratulations!", so those
		// entries must stay if the table is edited.
		amountFont.AddCharacter(' ', new PhantomRect( 0.9707031f, 0.5f, 0.0126953125f, 0.5f ));
		amountFont.AddCharacter('!', new PhantomRect( 0.0107421875f, 0.0f, 0.01171875f, 0.5f ) );
		amountFont.AddCharacter('"', new PhantomRect( 0.024414062f, 0.0f, 0.017578125f, 0.5f ) );
		amountFont.AddCharacter('#', new PhantomRect( 0.043945312f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('$', new PhantomRect( 0.06738281f, 0.0f, 0.021484375f, 0.5f ) );
		amountFont.AddCharacter('%', new PhantomRect( 0.09082031f, 0.0f, 0.028320312f, 0.5f ) );
		amountFont.AddCharacter('&', new PhantomRect( 0.12207031f, 0.0f, 0.025390625f, 0.5f ) );
		amountFont.AddCharacter('(', new PhantomRect( 0.15039062f, 0.0f, 0.013671875f, 0.5f ) );
		amountFont.AddCharacter(')', new PhantomRect( 0.16699219f, 0.0f, 0.013671875f, 0.5f ) );
		amountFont.AddCharacter('*', new PhantomRect( 0.18457031f, 0.0f, 0.015625f, 0.5f ) );
		amountFont.AddCharacter('+', new PhantomRect( 0.20410156f, 0.0f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter(',', new PhantomRect( 0.2265625f, 0.0f, 0.01171875f, 0.5f ) );
		amountFont.AddCharacter('-', new PhantomRect( 0.24121094f, 0.0f, 0.013671875f, 0.5f ) );
		amountFont.AddCharacter('.', new PhantomRect( 0.25683594f, 0.0f, 0.01171875f, 0.5f ) );
		amountFont.AddCharacter('/', new PhantomRect( 0.2705078f, 0.0f, 0.0126953125f, 0.5f ) );
		amountFont.AddCharacter('0', new PhantomRect( 0.28515625f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('1', new PhantomRect( 0.30664062f, 0.0f, 0.016601562f, 0.5f ) );
		amountFont.AddCharacter('2', new PhantomRect( 0.32421875f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('3', new PhantomRect( 0.34570312f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('4', new PhantomRect( 0.3671875f, 0.0f, 0.021484375f, 0.5f ) );
		amountFont.AddCharacter('5', new PhantomRect( 0.38964844f, 0.0f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('6', new PhantomRect( 0.41015625f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('7', new PhantomRect( 0.43164062f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('8', new PhantomRect( 0.45214844f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('9', new PhantomRect( 0.4736328f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter(':', new PhantomRect( 0.4951172f, 0.0f, 0.01171875f, 0.5f ) );
		amountFont.AddCharacter(';', new PhantomRect( 0.50878906f, 0.0f, 0.0107421875f, 0.5f ) );
		amountFont.AddCharacter('<', new PhantomRect( 0.5214844f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('=', new PhantomRect( 0.54296875f, 0.0f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('>', new PhantomRect( 0.56347656f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('?', new PhantomRect( 0.5839844f, 0.0f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('@', new PhantomRect( 0.6044922f, 0.0f, 0.024414062f, 0.5f ) );
		amountFont.AddCharacter('A', new PhantomRect( 0.62890625f, 0.0f, 0.025390625f, 0.5f ) );
		amountFont.AddCharacter('B', new PhantomRect( 0.65527344f, 0.0f, 0.021484375f, 0.5f ) );
		amountFont.AddCharacter('C', new PhantomRect( 0.6777344f, 0.0f, 0.0234375f, 0.5f ) );
		amountFont.AddCharacter('D', new PhantomRect( 0.70214844f, 0.0f, 0.021484375f, 0.5f ) );
		amountFont.AddCharacter('E', new PhantomRect( 0.72558594f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('F', new PhantomRect( 0.7480469f, 0.0f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('G', new PhantomRect( 0.7685547f, 0.0f, 0.0234375f, 0.5f ) );
		amountFont.AddCharacter('H', new PhantomRect( 0.79296875f, 0.0f, 0.022460938f, 0.5f ) );
		amountFont.AddCharacter('I', new PhantomRect( 0.8173828f, 0.0f, 0.0107421875f, 0.5f ) );
		amountFont.AddCharacter('J', new PhantomRect( 0.82910156f, 0.0f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('K', new PhantomRect( 0.85058594f, 0.0f, 0.0234375f, 0.5f ) );
		amountFont.AddCharacter('L', new PhantomRect( 0.87597656f, 0.0f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('M', new PhantomRect( 0.89746094f, 0.0f, 0.025390625f, 0.5f ) );
		amountFont.AddCharacter('N', new PhantomRect( 0.9238281f, 0.0f, 0.0234375f, 0.5f ) );
		amountFont.AddCharacter('O', new PhantomRect( 0.9482422f, 0.0f, 0.0234375f, 0.5f ) );
		amountFont.AddCharacter('P', new PhantomRect( 0.9736328f, 0.0f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('Q', new PhantomRect( 0.0009765625f, 0.5f, 0.024414062f, 0.5f ) );
		amountFont.AddCharacter('R', new PhantomRect( 0.026367188f, 0.5f, 0.022460938f, 0.5f ) );
		amountFont.AddCharacter('S', new PhantomRect( 0.049804688f, 0.5f, 0.022460938f, 0.5f ) );
		amountFont.AddCharacter('T', new PhantomRect( 0.07324219f, 0.5f, 0.022460938f, 0.5f ) );
		amountFont.AddCharacter('U', new PhantomRect( 0.09765625f, 0.5f, 0.0234375f, 0.5f ) );
		amountFont.AddCharacter('V', new PhantomRect( 0.12207031f, 0.5f, 0.025390625f, 0.5f ) );
		amountFont.AddCharacter('W', new PhantomRect( 0.1484375f, 0.5f, 0.030273438f, 0.5f ) );
		amountFont.AddCharacter('X', new PhantomRect( 0.1796875f, 0.5f, 0.024414062f, 0.5f ) );
		amountFont.AddCharacter('Y', new PhantomRect( 0.20507812f, 0.5f, 0.0234375f, 0.5f ) );
		amountFont.AddCharacter('Z', new PhantomRect( 0.22851562f, 0.5f, 0.022460938f, 0.5f ) );
		amountFont.AddCharacter('[', new PhantomRect( 0.25195312f, 0.5f, 0.0146484375f, 0.5f ) );
		amountFont.AddCharacter('/', new PhantomRect( 0.26757812f, 0.5f, 0.0126953125f, 0.5f ) );
		amountFont.AddCharacter(']', new PhantomRect( 0.28125f, 0.5f, 0.0146484375f, 0.5f ) );
		amountFont.AddCharacter('^', new PhantomRect( 0.296875f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('_', new PhantomRect( 0.3173828f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('\\', new PhantomRect( 0.33691406f, 0.5f, 0.0126953125f, 0.5f ) );
		amountFont.AddCharacter('a', new PhantomRect( 0.35058594f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('b', new PhantomRect( 0.37109375f, 0.5f, 0.018554688f, 0.5f ) );
		amountFont.AddCharacter('c', new PhantomRect( 0.38964844f, 0.5f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('d', new PhantomRect( 0.4111328f, 0.5f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('e', new PhantomRect( 0.4326172f, 0.5f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('f', new PhantomRect( 0.45410156f, 0.5f, 0.015625f, 0.5f ) );
		amountFont.AddCharacter('g', new PhantomRect( 0.47070312f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('h', new PhantomRect( 0.49121094f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('i', new PhantomRect( 0.51171875f, 0.5f, 0.0107421875f, 0.5f ) );
		amountFont.AddCharacter('j', new PhantomRect( 0.5234375f, 0.5f, 0.0146484375f, 0.5f ) );
		amountFont.AddCharacter('k', new PhantomRect( 0.5390625f, 0.5f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('l', new PhantomRect( 0.5605469f, 0.5f, 0.01171875f, 0.5f ) );
		amountFont.AddCharacter('m', new PhantomRect( 0.5732422f, 0.5f, 0.02734375f, 0.5f ) );
		amountFont.AddCharacter('n', new PhantomRect( 0.6015625f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('o', new PhantomRect( 0.6220703f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('p', new PhantomRect( 0.6425781f, 0.5f, 0.018554688f, 0.5f ) );
		amountFont.AddCharacter('q', new PhantomRect( 0.6621094f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('r', new PhantomRect( 0.68359375f, 0.5f, 0.0146484375f, 0.5f ) );
		amountFont.AddCharacter('s', new PhantomRect( 0.69921875f, 0.5f, 0.018554688f, 0.5f ) );
		amountFont.AddCharacter('t', new PhantomRect( 0.71875f, 0.5f, 0.0146484375f, 0.5f ) );
		amountFont.AddCharacter('u', new PhantomRect( 0.734375f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('v', new PhantomRect( 0.75488281f, 0.5f, 0.01953125f, 0.5f ) );
		amountFont.AddCharacter('w', new PhantomRect( 0.77539062f, 0.5f, 0.02734375f, 0.5f ) );
		amountFont.AddCharacter('x', new PhantomRect( 0.80371094f, 0.5f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('y', new PhantomRect( 0.8251953f, 0.5f, 0.020507812f, 0.5f ) );
		amountFont.AddCharacter('z', new PhantomRect( 0.8466797f, 0.5f, 0.018554688f, 0.5f ) );
		amountFont.AddCharacter('{', new PhantomRect( 0.8671875f, 0.5f, 0.015625f, 0.5f ) );
		amountFont.AddCharacter('|', new PhantomRect( 0.8857422f, 0.5f, 0.0087890625f, 0.5f ) );
		amountFont.AddCharacter('}', new PhantomRect( 0.89746094f, 0.5f, 0.015625f, 0.5f ) );
		amountFont.AddCharacter('~', new PhantomRect( 0.91503906f, 0.5f, 0.020507812f, 0.5f ) );

		// Heading text...
		headingText = new PhantomText( amountFont );
		// Set once here and never changed; only the amount text changes, in Show.
		headingText.SetText("Congratulations!");
		headingText.SetCenterAligned();
		headingText.SetMiddleAligned();
        PhantomPoint ppHeaderTextPos = SlotUtilityFunctions.GetReelPlateMidCoord(m_eSlotType);
        // Moves the heading down from the reel plate centre by 56.5/720 of the plate height, which
        // is about 100.4 for a plate 1280 tall.
        ppHeaderTextPos.y += fReelPlateDrawHeight * 56.5f / 720.0f;
		headingText.SetAnchorPosition(ppHeaderTextPos);

		// Amount text...
		amountText = new PhantomText( amountFont );
		amountText.SetCenterAligned();
		amountText.SetMiddleAligned();
		// Asks again for the centre instead of adding to the heading position, so the amount
		// offset is measured from the plate centre. At 91.5/720 of 1280 that is about 162.7, which
		// puts it below the heading.
		ppHeaderTextPos = SlotUtilityFunctions.GetReelPlateMidCoord(m_eSlotType);
        ppHeaderTextPos.y += fReelPlateDrawHeight * 91.5f / 720.0f;
		amountText.SetAnchorPosition(ppHeaderTextPos);

		// The sound loads once here, not on every Show.
		awardSound = new PhantomSample(true);
		awardSound.LoadSound("Sounds/CASHOUT_LOGO");

		// Leaves both flags false, so nothing draws and no input is taken until Show.
		Hide();
	}		
	//----------------------------------------------------------------------------
	public Boolean GetActive()
	{
		return m_bActive;
	}
	//----------------------------------------------------------------------------
	public Boolean GetVisible()
	{
		return m_bVisible;
	}
	//----------------------------------------------------------------------------
	public void SetActive(Boolean state)
	{
		// Changes only the flag; nothing is redrawn or played, and Show and Hide set both flags
		// together.
		m_bActive = state;
	}
	//----------------------------------------------------------------------------
	public void SetVisible(Boolean state)
	{
		m_bVisible = state;
	}
	//----------------------------------------------------------------------------
	public void Draw()
	{
		if(GetVisible())
		{
            // Drawn first so that both text lines appear on top of the panel; its position is
            // recomputed from the slot type every frame.
            backgroundPhantomTexture.DrawMid(SlotUtilityFunctions.GetReelPlateMidCoord(m_eSlotType), null);

			// A new default transform is made each frame and shared by both texts; their placement
			// comes from the anchor points set in Init.
			RenderTransform transform = new RenderTransform();

			headingText.Draw( transform );
			amountText.Draw( transform );
		}
	}
	//----------------------------------------------------------------------------
	public void Show( long pennies)
	{
		// Both flags go on here, so the pop-up draws and HandleInput starts taking clicks.
		SetActive(true);
		SetVisible(true);
		
		// The raw value is printed with no formatting or scaling: a value of 2500 is shown as
		// "2500 Coins".
		amountText.SetText( pennies.ToString() + " Coins" );
		
		// Plays on every Show call, even if the pop-up was already showing.
		awardSound.Play();
		
	}
	//----------------------------------------------------------------------------
	public void Hide()
	{
		// The only place that clears the flags, apart from calling the setters directly; a click
		// in HandleInput ends up here.
		SetActive(false);
		SetVisible(false);
	}	
	//----------------------------------------------------------------------------
	public Boolean HandleInput()
	{

		// Returns true for every frame that the pop-up is showing and active, so the caller can
		// treat the input as taken. It returns false once hidden.
		if (GetVisible() && GetActive())
		{
			// Only a left-button press on this frame closes it; other buttons and held buttons are
			// ignored.
			if (UnityEngine.Input.GetMouseButtonDown(0))
			{
				Hide();
			}
			// Still returns true on the frame of the closing click, so that click is not also
			// passed on to whatever lies beneath.
			return true;
		}
		return false;
	}
	//----------------------------------------------------------------------------
};	
