using System.Runtime.InteropServices;
using UnityEngine;

public class SlotMysteryActivation : MonoBehaviour
{
	// Bypass for activation if not Android/iOS
    public bool  bCheckForActivation;
	
	[DllImport("PhantomActivation")]
	static extern int VerifyOwnership(string code, string title);
	
    // The game PIN -- required for activation
    public string iGamePin;
	

	private void Awake()
	{
		// Check for activation code first
		int iOwned = 1;
		
		if (bCheckForActivation)
		{
			iOwned = VerifyOwnership(iGamePin, "Slot Mystery");
		}
		
		// Only a return of exactly 1 counts as owned; any other value quits.
		if (iOwned == 1)
		{
			Application.LoadLevel("CashierScreen");

		}
		else
		{
			// Quit...
			Application.Quit();
		}
	}
	
	// Use this for initialization
	private void Start ()
	{
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		
	}
}
