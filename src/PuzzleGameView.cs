/*
 * Base view for a PuzzleSlotGame whose hooks default to doing nothing, except handleInput, which
 * turns a left-button release into a tap in 0 to 1 screen coordinates for handleTap.
 */
using UnityEngine;

public class PuzzleGameView {
	protected PuzzleSlotGame mainGame;
	
	public PuzzleGameView(PuzzleSlotGame psg) {
		mainGame = psg;
	}
	
	// Default views don't do anything
	public virtual void loadResources() {}
	public virtual void releaseResources() {}
	
	public virtual void Update() {}
    public virtual void Draw() {}
	
	
	public virtual void onItemDragDropped(InventoryItem item, float x, float y) {}
	
	public virtual bool handleInput() {
		if (Input.GetMouseButtonUp(0))
		{
			// Y is flipped so that 0 is the top: a release at y=680 on a 680-pixel-high screen
			// gives 1 − 1 = 0.
			float x = Input.mousePosition.x/Screen.width; 
			float y = 1.0f-(Input.mousePosition.y/Screen.height);
			Debug.Log("click at " +x + ", " + y);
			return handleTap(x, y);
		}
		
		return false;
	}
    
    public virtual bool handleTap(float x, float y)
    {
        return false;
    }
	
	public virtual bool StartDrag(float x, float y)
	{
		return false;
	}
	
	public virtual void EndDrag(float x, float y)
	{
	}
	
    /* to be override */
    public virtual bool ShowMapTab()
    {
        return true;
    }
	
}
