/*
 * A static, queue-driven popup manager plus a slide-out inventory panel for a 1024×680 screen
 * layout, drawn with the Phantom sprite, text and particle helpers. Callers enqueue popups with
 * the showPopup or showArrow methods. Update runs a four-state machine that shows the head of the
 * queue once its delay has passed, waits for input, then waits for sprite actions to finish.
 * HandleInput dismisses the head on a tap and drives the inventory gestures. Draw updates and
 * renders every sprite each frame and also steps the inventory scroll. Init must run before any of
 * these, because they use the sprites it creates without null checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupText
{
	private static PhantomSample buttonPressSound;
	private static PhantomSample aquireItemSound;
	/// <summary>
	/// Particle burst that can be shown behind a normal popup; CreatePopupParticleSystem builds it
	/// in Init, and popupParticleSprite wraps it for drawing.
	/// </summary>
	private static PhantomParticleSystem popupParticleSystem;
	private static PhantomSprite popupParticleSprite;
	private static PhantomSample popupParticleSound;

    const int SCREEN_WIDTH = 1024;
    const int SCREEN_HEIGHT = 680;

	private const float ARROW_POP_SIZE = 0.32f; 

	private static Texture2D popupTexture = null;
	private static Texture2D arrowLeftDownPopTex2D = null;
	private static Texture2D arrowRightMidPopTex2D = null;
	private static Texture2D arialTexture = null;
	private static Texture2D GoldFontFullTexture2D = null;

	private static PhantomTexture pItemAwardedPop_Texture = null;
	private static PhantomTexture pStandardInfoPop_Texture = null;
	private static PhantomTexture pCloseButton_Texture = null;
	private static PhantomTexture pNextButton_Texture = null;
	private static PhantomTexture pCloseButtonMO_Texture = null;
	private static PhantomTexture pNextButtonMO_Texture = null;
	private static PhantomTexture pDarken_Texture = null;
	private static PhantomTexture arrowLeftDownPopTexture = null;
	private static PhantomTexture arrowLeftMidPopTexture = null;
	private static PhantomTexture arrowRightMidPopTexture = null;

	private static PhantomSprite pCloseButton_Sprite = null;
	private static PhantomSprite pNextButton_Sprite = null;
	private static PhantomSprite pCloseButtonMO_Sprite = null;
	private static PhantomSprite pNextButtonMO_Sprite = null;
	private static PhantomSprite pItemAwardedPop_Sprite = null;
	private static PhantomSprite pStandardInfoPop_Sprite = null;
	private static PhantomSprite iconSprite = null;
	private static PhantomSprite arrowLeftDownPopSprite = null;
	private static PhantomSprite arrowLeftMidPopSprite = null;
	private static PhantomSprite arrowRightMidPopSprite = null;

	private static PhantomSprite arrowPopSprite = null; // NOTE: This is just so there is no need for an extra case statement for the mid/downs
	private static PhantomWordWrapText textSprite = null;
	private static PhantomWordWrapText headingTextSprite = null;
	private static PhantomSprite darkenSprite = null;

	private static PhantomFont font = null;
	private static PhantomFont goldFont = null;
	
	
	/// <summary>
	/// Pending and current popups in order. The popup on screen stays at index 0 until HandleInput
	/// removes it, so Count == 1 while showing means it is the last one.
	/// </summary>
	private static List<PopupInfo> popupQueue = new List<PopupInfo>();

    /// <summary>
    /// Builds the burst from two emitters. Each CreateEmitter call appends one, and every setting
    /// after it is written to the last element (Size() - 1), so each block must stay right after
    /// its own CreateEmitter call. Both emitters start with bEmitterActive false;
    /// QueuePopupParticle starts them through the wrapping sprite.
    /// </summary>
    static PhantomParticleSystem CreatePopupParticleSystem()
    {
        PhantomParticleSystem retVal = new PhantomParticleSystem();

        // First emitter: small sparkles from a circular area at the screen centre, with a lifetime
        // range of 250 to 500, a scale that shrinks from 1 to 0.5 and no fade.
        retVal.CreateEmitter();
        retVal.emitters[retVal.emitters.Size() - 1].particleMaterial = (Material)Resources.Load("MenuAssets/WhiteTwinkleGlowMaterial");
        retVal.emitters[retVal.emitters.Size() - 1].versionNumber = 2;
        retVal.emitters[retVal.emitters.Size() - 1].emitterName = "SelectionTwinkles";
        retVal.emitters[retVal.emitters.Size() - 1].particleWidthPixels = 64.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].particleHeightPixels = 64.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterStartTime = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterStartTimeOffset = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emissionDuration = 500.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emissionRate = 2.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterLocation = new PhantomPoint(0, 0);
        retVal.emitters[retVal.emitters.Size() - 1].emitterLocation.x = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterLocation.y = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].bEmitterActive = false;
        retVal.emitters[retVal.emitters.Size() - 1].emitterQuota = 200.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].lastEmissionTime = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterType = 1;
        retVal.emitters[retVal.emitters.Size() - 1].emitterCircleRadius = 0.100000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterRectWidth = 0.115000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterRectHeight = 0.050000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterResolutionWidth = 1024.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterResolutionHeight = 768.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterTolerance = 2.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bAdditive = true;
        retVal.emitters[retVal.emitters.Size() - 1].bReverse = false;
        retVal.emitters[retVal.emitters.Size() - 1].particleLifetimeMin = 250.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].particleLifetimeMax = 500.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xVelMin = 3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xVelMax = -3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xAccelMin = 3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xAccelMax = -3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yVelMin = 3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yVelMax = -3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yAccelMin = 3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yAccelMax = -3.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startScaleMin = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startScaleMax = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].endScaleMin = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].endScaleMax = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].startRotationMin = -90.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startRotationMax = 90.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].rotateRateMin = 60.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].rotateRateMax = 120.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bMatchRotationToDirection = false;
        retVal.emitters[retVal.emitters.Size() - 1].startFadeMin = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startFadeMax = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].endFadeMin = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].endFadeMax = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startColorMin = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].startColorMax = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].endColorMin = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].endColorMax = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].bAllParticlesUseSameColor = false;
        retVal.emitters[retVal.emitters.Size() - 1].bWavy = false;
        retVal.emitters[retVal.emitters.Size() - 1].amplitude = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].period = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bUseAngleSpread = true;
        retVal.emitters[retVal.emitters.Size() - 1].bOutwardEmitting = true;
        retVal.emitters[retVal.emitters.Size() - 1].velMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].velMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].angleDegrees = 350.599091f;
        retVal.emitters[retVal.emitters.Size() - 1].spreadDegrees = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].localAccelMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].localAccelMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterRotateRate = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bUseGravity = false;
        retVal.emitters[retVal.emitters.Size() - 1].bBlackHole = false;
        retVal.emitters[retVal.emitters.Size() - 1].bRelativeGravity = false;
        retVal.emitters[retVal.emitters.Size() - 1].gravityXPos = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityYPos = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityRadius = 0.050000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityStrength = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityPower = 0.100000f;
        retVal.emitters[retVal.emitters.Size() - 1].bUsesTilemap = false;
        retVal.emitters[retVal.emitters.Size() - 1].tilemapFrameSize = new PhantomRect(0.000000f, 0.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].bUseClipRect = false;

        // Second emitter: particles spread over a full 360 degrees that grow from 0.3–0.5 to scale
        // 10 while fading from up to 1 down to 0, each with a lifetime of 2000.
        retVal.CreateEmitter();
        retVal.emitters[retVal.emitters.Size() - 1].particleMaterial = (Material)Resources.Load("MenuAssets/HyroBlastMaterial");
        retVal.emitters[retVal.emitters.Size() - 1].versionNumber = 2;
        retVal.emitters[retVal.emitters.Size() - 1].emitterName = "Unnamed Emitter";
        retVal.emitters[retVal.emitters.Size() - 1].particleWidthPixels = 64.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].particleHeightPixels = 64.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterStartTime = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterStartTimeOffset = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emissionDuration = 500.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emissionRate = 10.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterLocation = new PhantomPoint(0, 0);
        retVal.emitters[retVal.emitters.Size() - 1].emitterLocation.x = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterLocation.y = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].bEmitterActive = false;
        retVal.emitters[retVal.emitters.Size() - 1].emitterQuota = 200.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].lastEmissionTime = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterType = 0;
        retVal.emitters[retVal.emitters.Size() - 1].emitterCircleRadius = 0.100000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterRectWidth = 0.125000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterRectHeight = 0.166700f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterResolutionWidth = 1024.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterResolutionHeight = 768.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterTolerance = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bAdditive = true;
        retVal.emitters[retVal.emitters.Size() - 1].bReverse = false;
        retVal.emitters[retVal.emitters.Size() - 1].particleLifetimeMin = 2000.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].particleLifetimeMax = 2000.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xVelMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xVelMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xAccelMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].xAccelMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yVelMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yVelMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yAccelMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].yAccelMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startScaleMin = 0.300000f;
        retVal.emitters[retVal.emitters.Size() - 1].startScaleMax = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].endScaleMin = 10.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].endScaleMax = 10.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startRotationMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startRotationMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].rotateRateMin = -150.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].rotateRateMax = 150.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bMatchRotationToDirection = false;
        retVal.emitters[retVal.emitters.Size() - 1].startFadeMin = 0.250000f;
        retVal.emitters[retVal.emitters.Size() - 1].startFadeMax = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].endFadeMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].endFadeMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].startColorMin = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].startColorMax = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].endColorMin = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].endColorMax = new PhantomColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].bAllParticlesUseSameColor = false;
        retVal.emitters[retVal.emitters.Size() - 1].bWavy = false;
        retVal.emitters[retVal.emitters.Size() - 1].amplitude = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].period = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bUseAngleSpread = true;
        retVal.emitters[retVal.emitters.Size() - 1].bOutwardEmitting = false;
        retVal.emitters[retVal.emitters.Size() - 1].velMin = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].velMax = 1.250000f;
        retVal.emitters[retVal.emitters.Size() - 1].angleDegrees = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].spreadDegrees = 360.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].localAccelMin = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].localAccelMax = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].emitterRotateRate = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].bUseGravity = false;
        retVal.emitters[retVal.emitters.Size() - 1].bBlackHole = false;
        retVal.emitters[retVal.emitters.Size() - 1].bRelativeGravity = false;
        retVal.emitters[retVal.emitters.Size() - 1].gravityXPos = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityYPos = 0.500000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityRadius = 0.050000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityStrength = 1.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].gravityPower = 0.100000f;
        // The tilemap is 8 frames on a single line, so each frame is 1/8 = 0.125 of the texture
        // width, which matches the 0.125 width of tilemapFrameSize. bTileMapRandomFrame gives each
        // particle one of those frames at random.
        retVal.emitters[retVal.emitters.Size() - 1].bUsesTilemap = true;
        retVal.emitters[retVal.emitters.Size() - 1].tileMapUpdateInterval = 10000000.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].tilemapFrameCount = 8;
        retVal.emitters[retVal.emitters.Size() - 1].tilemapFramesPerLine = 8;
        retVal.emitters[retVal.emitters.Size() - 1].tilemapLines = 1;
        retVal.emitters[retVal.emitters.Size() - 1].tileMapBorderX = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].tileMapBorderY = 0.000000f;
        retVal.emitters[retVal.emitters.Size() - 1].tilemapFrameSize = new PhantomRect(0.000000f, 0.000000f, 0.125000f, 1.000000f);
        retVal.emitters[retVal.emitters.Size() - 1].bTileMapRandomFrame = true;
        retVal.emitters[retVal.emitters.Size() - 1].bUseClipRect = false;

        return retVal;
    }

    /// <summary>
    /// Queues the particle animation and its sound at the same start time. Nothing happens before
    /// Init has made the sprite. The sound is skipped if it was never created.
    /// </summary>
    static void QueuePopupParticle(float startTime)
    {
        if (popupParticleSprite != null) {
            popupParticleSprite.QueueStartAnimation(startTime);
			if (popupParticleSound != null)
				popupParticleSprite.QueuePlaySound(startTime, popupParticleSound);
        }
    }
	
	/// <summary>
	/// Hit area shared by the Close and Next buttons, which are placed at the same centre. Its size
	/// is 0.15429688×1024 = 158 by 0.060294118×680 = 41 pixels.
	/// </summary>
	static PhantomRect closeButtonRect = PhantomUtil.CreateRectFromCenterCoord(0.500f, 0.63308823f, 0.15429688f, 0.060294118f);
	/// <summary>
	/// Popup state machine: WaitingForPopup, then PopupAppearing, then WaitingForInput, then
	/// PopupDisappearing, and back to WaitingForPopup. Update advances it, except the step out of
	/// WaitingForInput, which HandleInput makes.
	/// </summary>
	static State state = State.WaitingForPopup;
	/// <summary>
	/// Only stops a new popup from starting, and stops HandleInput claiming input for queued
	/// popups. A popup already on screen carries on.
	/// </summary>
	static bool allowPopup = true;
	
	/// <summary>
	/// True in every state except WaitingForPopup, so it stays true while a dismissed popup is
	/// still disappearing.
	/// </summary>
	public static bool isShowing()
	{
		return (state != State.WaitingForPopup);
	}
	
	public static bool HasPopup()
	{
		return (popupQueue.Count > 0);
	}
	
	/// <summary>
	/// All showPopup overloads only append to the queue. The delay is measured from the moment of
	/// the call, because PopupInfo stamps the time in its constructor. playAwardSound matters only
	/// when an icon is given.
	/// </summary>
	public static void showPopup(string text, PhantomSprite icon, bool playAwardSound)
	{
		popupQueue.Add(new PopupInfo(text, icon, playAwardSound));
	}
	
	public static void showPopup(string text)
	{
		popupQueue.Add(new PopupInfo(text));
	}

    public static void showPopup(string text, bool doParticles)
    {
        popupQueue.Add(new PopupInfo(text, doParticles));
    }

    public static void showPopup(string text, PhantomSprite icon, float delay, bool playAwardSound)
	{
		popupQueue.Add(new PopupInfo(text, icon, delay, playAwardSound));
	}
	
	public static void showPopup(string text, float delay)
	{
		popupQueue.Add(new PopupInfo(text, delay));
	}

    public static void showPopup(string text, float delay, bool doParticles)
    {
        popupQueue.Add(new PopupInfo(text, delay, doParticles));
    }

    /// <summary>
    /// The heading overloads pass the body text first and the heading second to PopupInfo, the
    /// reverse of their own parameter order.
    /// </summary>
    public static void showPopup(string heading, string text, PhantomSprite icon, bool playAwardSound)
	{
		popupQueue.Add(new PopupInfo(text, heading, icon, playAwardSound));
	}
	
	public static void showPopup(string heading, string text)
	{
		popupQueue.Add(new PopupInfo(text, heading));
	}

    public static void showPopup(string heading, string text, bool doParticles)
    {
        popupQueue.Add(new PopupInfo(text, heading, doParticles));
    }

    public static void showPopup(string heading, string text, PhantomSprite icon, float delay, bool playAwardSound)
	{
		popupQueue.Add(new PopupInfo(text, heading, icon, delay, playAwardSound));
	}
	
	public static void showPopup(string heading, string text, float delay)
	{
		popupQueue.Add(new PopupInfo(text, heading, delay));
	}

    public static void showPopup(string heading, string text, float delay, bool doParticles)
    {
        popupQueue.Add(new PopupInfo(text, heading, delay, doParticles));
    }

    /// <summary>
    /// Arrow popups place a small text box centred at (midX, midY) in screen fractions, with no
    /// buttons or darkening. Any mouse release dismisses them.
    /// </summary>
    public static void showArrowRightPopup(string text, float delay, float midX, float midY)
    {
        popupQueue.Add(new PopupInfo(text, delay, PopupInfo.PopupType.arrowRight, new Vector2(midX, midY)));
    }


    public static void showArrowLeftDownPopup(string text, float delay, float midX, float midY)
    {
        popupQueue.Add(new PopupInfo(text, delay, PopupInfo.PopupType.arrowLeftDown, new Vector2(midX, midY)));
    }

    public static void showArrowLeftMidPopup(string text, float delay, float midX, float midY)
    {
        popupQueue.Add(new PopupInfo(text, delay, PopupInfo.PopupType.arrowLeftMid, new Vector2(midX, midY)));
    }
	
	/// <summary>
	/// True only when every non-null popup sprite and inventory sprite has no pending queued
	/// actions. The darken, button-hover and particle sprites are not checked. Because the
	/// inventory sprites are included, a popup transition also waits for an inventory slide in
	/// progress.
	/// </summary>
	protected static bool IsFinishedMoving()
    {
	    if (pItemAwardedPop_Sprite != null && !pItemAwardedPop_Sprite.ActionsComplete())
            return false;
	    if (pStandardInfoPop_Sprite != null && !pStandardInfoPop_Sprite.ActionsComplete())
            return false;
	    if (pCloseButton_Sprite != null && !pCloseButton_Sprite.ActionsComplete())
            return false;
	    if (iconSprite != null && !iconSprite.ActionsComplete())
            return false;
	    if (textSprite != null && !textSprite.ActionsComplete())
            return false;
	    if (headingTextSprite != null && !headingTextSprite.ActionsComplete())
            return false;
		
	    if (arrowLeftDownPopSprite != null && !arrowLeftDownPopSprite.ActionsComplete())
            return false;
		
	    if (arrowLeftMidPopSprite != null && !arrowLeftMidPopSprite.ActionsComplete())
            return false;
		
	    if (arrowRightMidPopSprite != null && !arrowRightMidPopSprite.ActionsComplete())
            return false;
		
	    if (inventoryBgSprite != null && !inventoryBgSprite.ActionsComplete())
            return false;
	    if (invUpArrowSprite != null && !invUpArrowSprite.ActionsComplete())
            return false;
	    if (invDownArrowSprite != null && !invDownArrowSprite.ActionsComplete())
            return false;
	    if (invUpArrowMOSprite != null && !invUpArrowMOSprite.ActionsComplete())
            return false;
	    if (invDownArrowMOSprite != null && !invDownArrowMOSprite.ActionsComplete())
            return false;
		
	    return true;
	}
	
	/// <summary>
	/// Resets the inventory and scroll state, then creates each asset only if its field is still
	/// null. Calling it again keeps existing objects and only re-hides them. Inventory.loadFromDisk
	/// runs on every call.
	/// </summary>
	public static void Init()
	{
		inventoryState = InventoryState.notVisible;
		inventoryOffset = 0;
		inventorySlideOffset = 0;
		inventoryEnabled = false;
		scrollMode = ScrollMode.none;
		scrollT = 0;
		dragScrolling = false;
		dragStarted = false;
		
		// Resources.Load paths are relative to a Resources folder. A missing asset leaves the
		// field null, and the PhantomTexture wrappers below are then built from that null.
		if(popupTexture == null)
			popupTexture = (Texture2D)Resources.Load("Textures/StandardPops");
			
		if(arrowLeftDownPopTex2D == null)
			arrowLeftDownPopTex2D = (Texture2D)Resources.Load("Textures/ArrowLeftDownPop");

		if(arrowRightMidPopTex2D == null)
			arrowRightMidPopTex2D = (Texture2D)Resources.Load("Textures/ArrowRightMidPop");

		if(arialTexture == null)
			arialTexture = (Texture2D)Resources.Load("Textures/Arial");

		if(GoldFontFullTexture2D == null)
			GoldFontFullTexture2D = (Texture2D)Resources.Load("Textures/Klaven39");

		if (arrowLeftDownPopTexture == null) {
			arrowLeftDownPopTexture = new PhantomTexture(arrowLeftDownPopTex2D);
		}

		if (arrowRightMidPopTexture == null) {
			arrowRightMidPopTexture = new PhantomTexture(arrowRightMidPopTex2D);
		}
		
		// The popup panels are regions of the StandardPops atlas. The item panel's size fractions
		// come to 0.578125×1024 = 592 and 0.6117647×680 = 416 pixels; the standard panel is the
		// same width but 0.40294117×680 = 274 pixels tall.
		if(pItemAwardedPop_Texture == null)
		{
			pItemAwardedPop_Texture = new PhantomTexture(popupTexture,
				0.578125f, 0.6117647f,
				new PhantomRect(
					0.001953125f, 0.001953125f,
					0.578125f,
					0.40625f)
			);
		}
		
		if(pStandardInfoPop_Texture == null)
		{
			pStandardInfoPop_Texture = new PhantomTexture(popupTexture,
				0.578125f, 0.40294117f,
				new PhantomRect(
					0.001953125f, 0.41015625f,
					0.578125f,
					0.26757812f)
			);
		}
		
		// The normal and hover (MO) variants of Close and Next share one size, so swapping which
		// sprite is visible changes the look without moving the button.
		if(pCloseButton_Texture == null)
		{
			pCloseButton_Texture = new PhantomTexture(popupTexture,
				0.1484375f, 0.066176474f,
				new PhantomRect(
					0.7324219f, 0.047851562f,
					0.1484375f,
					0.043945312f)
			);
		}
		
		if(pNextButton_Texture == null)
		{
			pNextButton_Texture = new PhantomTexture(popupTexture,
				0.1484375f, 0.066176474f,
				new PhantomRect(
					0.7324219f, 0.001953125f,
					0.1484375f,
					0.043945312f)
			);
		}
		
		if(pCloseButtonMO_Texture == null)
		{
			pCloseButtonMO_Texture = new PhantomTexture(popupTexture,
				0.1484375f, 0.066176474f,
				new PhantomRect(
					0.58203125f, 0.047851562f,
					0.1484375f,
					0.043945312f)
			);
		}
		
		if(pNextButtonMO_Texture == null)
		{
			pNextButtonMO_Texture = new PhantomTexture(popupTexture,
				0.1484375f, 0.066176474f,
				new PhantomRect(
					0.58203125f, 0.001953125f,
					0.1484375f,
					0.043945312f)
			);
		}
		
		if(pCloseButton_Sprite == null)
			pCloseButton_Sprite = new PhantomSprite(pCloseButton_Texture);
			
		if(pNextButton_Sprite == null)
			pNextButton_Sprite = new PhantomSprite(pNextButton_Texture);
		
		if(pCloseButtonMO_Sprite == null)
			pCloseButtonMO_Sprite = new PhantomSprite(pCloseButtonMO_Texture);
			
		if(pNextButtonMO_Sprite == null)
			pNextButtonMO_Sprite = new PhantomSprite(pNextButtonMO_Texture);
		
		if(pItemAwardedPop_Sprite == null)
			pItemAwardedPop_Sprite = new PhantomSprite(pItemAwardedPop_Texture);
		
		if(pStandardInfoPop_Sprite == null)
			pStandardInfoPop_Sprite = new PhantomSprite(pStandardInfoPop_Texture);

		if(arrowLeftDownPopSprite == null) {
			arrowLeftDownPopSprite = new PhantomSprite(arrowLeftDownPopTexture);
			arrowLeftDownPopSprite.SetScale(ARROW_POP_SIZE);
		}

		// There is no separate left-mid texture: the left-mid arrow reuses the right-mid texture,
		// flipped horizontally.
		if(arrowLeftMidPopSprite == null) {
			arrowLeftMidPopSprite = new PhantomSprite(arrowRightMidPopTexture);
			arrowLeftMidPopSprite.SetScale(ARROW_POP_SIZE);
			arrowLeftMidPopSprite.SetHorizontalFlip(true);
		}

		if(arrowRightMidPopSprite == null) {
			arrowRightMidPopSprite = new PhantomSprite(arrowRightMidPopTexture);
			arrowRightMidPopSprite.SetScale(ARROW_POP_SIZE);
		}
		
		// Screen-sized dimmer made from a small region of the atlas. Update sets it to half fade
		// and shows it behind normal popups.
		if(pDarken_Texture == null)
		{
			pDarken_Texture = new PhantomTexture(popupTexture,
				1.0f, 1.0f,
				new PhantomRect(
					0.7529297f, 0.09667969f,
					0.015625f,
					0.015625f)
			);
		}
		
		if(darkenSprite == null)
			darkenSprite = new PhantomSprite(pDarken_Texture);
		
		// Body text font. The width table holds one entry per character code and is registered for
		// 256 characters.
		if(font == null)
		{
			font = new PhantomFont(arialTexture,
				32, 32,
				16,
				512, 512);
			int[] letterWidths = {
				11,22,11,11,11,11,11,11,11,0,0,11,11,0,11,11,11,11,11,11,11,11,11,11,11,11,11,11,0,0,0,0,7,8,9,13,13,21,16,5,8,8,9,14,7,8,7,7,13,13,13,13,13,13,13,13,13,13,7,7,14,14,14,13,24,15,16,17,17,16,15,19,17,6,12,16,13,19,17,19,16,19,17,16,14,17,15,23,15,16,15,7,7,7,12,13,8,13,14,12,14,13,7,14,14,5,6,12,6,20,14,13,14,14,8,12,7,14,11,17,11,12,12,8,6,8,14,6,13,0,5,13,8,24,13,13,8,26,16,8,24,0,15,0,0,5,5,8,8,8,13,24,8,24,12,8,23,0,12,16,7,8,13,13,13,13,6,13,8,18,9,13,14,8,18,13,10,13,8,8,8,14,13,8,8,8,9,13,20,20,20,15,15,15,15,15,15,15,24,17,16,16,16,16,6,6,6,6,17,17,19,19,19,19,19,14,19,17,17,17,17,16,16,15,13,13,13,13,13,13,21,12,13,13,13,13,6,6,6,6,13,14,13,13,13,13,13,13,15,14,14,14,14,12,13,12
			};

			font.AddStandardAsciiCharacters(letterWidths, 256);
		}
		
		if(goldFont == null)
		{
			goldFont = new PhantomFont(GoldFontFullTexture2D,
				64, 64,
				16,
				1024, 1024);
			int[] letterWidths = {
				28,56,28,28,28,28,28,28,28,200,0,28,28,0,28,28,28,28,28,28,28,28,28,28,28,28,28,28,0,0,0,0,15,17,22,31,28,49,37,12,18,18,21,32,16,19,16,31,31,30,31,30,31,29,30,31,30,30,16,17,32,32,32,27,56,38,35,31,37,29,25,38,37,17,21,35,27,44,41,43,31,43,34,28,28,36,32,48,32,32,30,14,17,14,27,22,15,32,34,28,34,30,18,31,32,16,16,31,16,45,32,33,34,34,21,25,18,32,27,39,29,26,26,19,14,19,27,16,31,0,16,23,28,45,31,31,22,55,28,16,55,0,30,0,0,16,16,28,28,18,30,33,20,38,25,16,51,0,26,32,26,17,28,37,31,36,14,33,22,41,23,28,32,18,41,18,22,32,18,18,14,31,32,16,11,18,23,28,46,46,46,27,38,38,38,38,38,38,54,31,29,29,29,29,17,17,17,17,37,41,43,43,43,43,43,0,43,36,36,36,36,32,37,36,32,32,32,32,32,32,47,28,30,30,30,30,16,16,16,16,30,32,33,33,33,33,33,32,33,32,32,32,32,26,31,26
			};
			
			goldFont.AddStandardAsciiCharacters(letterWidths, 256);
		}

		// Body text box centred just below the screen middle. The arrow branches in Update replace
		// this rect, and the normal branch sets it back each time.
		if(textSprite == null)
		{
			textSprite = new PhantomWordWrapText(font, 
				PhantomUtil.CreateRectFromCenterCoord(0.5f, 0.48382354f, 0.48828125f, 0.44117647f)
				);
			textSprite.SetTextOrientation(PhantomText.PHANTOM_TEXT_ALIGN_CENTER | PhantomText.PHANTOM_TEXT_ALIGN_MIDDLE);
			textSprite.SetColor(new PhantomColor(1.0f, 1.0f, 1.0f, 1.0f));
		}
		
		if(headingTextSprite == null)
		{
			headingTextSprite = new PhantomWordWrapText(goldFont, 
				PhantomUtil.CreateRectFromCenterCoord(0.5f, 0.48382354f, 0.48828125f, 0.44117647f)
				);
			headingTextSprite.SetTextOrientation(PhantomText.PHANTOM_TEXT_ALIGN_CENTER | PhantomText.PHANTOM_TEXT_ALIGN_MIDDLE);
			headingTextSprite.SetColor(new PhantomColor(1.0f, 1.0f, 1.0f, 1.0f));
			// Heading text uses the gold font drawn at three quarters scale in a box of the same
			// size as the body text.
			headingTextSprite.SetScale(0.75f);
		}
		
		if(buttonPressSound == null)
		{
			buttonPressSound = new PhantomSample(true);
			buttonPressSound.LoadSound("Sounds/ButtonPress");
		}
		
		if(aquireItemSound == null)
		{
			aquireItemSound = new PhantomSample(true);
			aquireItemSound.LoadSound("Sounds/AcquireItem");
		}

        if (popupParticleSystem == null)
        {
            popupParticleSystem = CreatePopupParticleSystem();
        }

        // The sprite is only built when the system exists and is pinned at the screen centre,
        // matching the emitters' 0.5, 0.5 location.
        if (popupParticleSprite == null && popupParticleSystem != null)
        {
            popupParticleSprite = new PhantomSprite(popupParticleSystem);
            popupParticleSprite.SetMidPosition(0.5f, 0.5f);
        }

		if (popupParticleSound == null)
		{
			popupParticleSound = new PhantomSample(true);
			popupParticleSound.LoadSound("Sounds/UnlockSlotMachine");
		}
				
		Inventory.loadFromDisk();
							
		if(inventoryAssetsTex2D == null)
			inventoryAssetsTex2D = (Texture2D)Resources.Load("Textures/InventoryMenuAssets");
			
		if(inventoryBgSprite == null)
		{
			// The inventory panel starts at x = 0.9596094, so with a width of 0.15234375 only
			// about 1 - 0.9596 = 0.04 of the screen width (around 41 pixels) shows. That strip
			// matches the x ≥ 0.96 pull-out zone in HandleInput.
			inventoryBgSprite = new PhantomSprite(new PhantomTexture(
				inventoryAssetsTex2D,
				0.15234375f, 1,
				new PhantomRect(
					0.0078125f, 0.001953125f,
					0.609375f,
					0.6640625f)
				));
			
			inventoryBgSprite.SetPosition(0.9596094f, 0f);
		}
		
		if(invUpArrowSprite == null)
		{
			invUpArrowSprite = new PhantomSprite(new PhantomTexture(
				inventoryAssetsTex2D,
				0.15234375f, 0.12f,
				new PhantomRect(
					0.0078125f, 0.001953125f,
					0.609375f,
					0.0796875f)
				));
			
			invUpArrowSprite.SetPosition(0.9596094f, 0f);
		}
		
		if(invDownArrowSprite == null)
		{
			invDownArrowSprite = new PhantomSprite(new PhantomTexture(
				inventoryAssetsTex2D,
				0.15234375f, 0.12f,
				new PhantomRect(
					0.0078125f, 0.58632815f,
					0.609375f,
					0.0796875f)
				));

            // The down arrow sits at y = 0.88, just above the 0.12-tall bottom band, mirroring the
            // up arrow at the top.
            invDownArrowSprite.SetPosition(0.9596094f, 0.88f);
		}
		
		if(invUpArrowMOSprite == null)
		{
			invUpArrowMOSprite = new PhantomSprite(new PhantomTexture(
				inventoryAssetsTex2D,
				0.12011719f, 0.120588236f,
				new PhantomRect(
					0.0078125f, 0.66796875f,
					0.48046875f,
					0.080078125f)
				));

            invUpArrowMOSprite.SetPosition(0.98890626f, 0.0058823529411764705f);
		}
		
		if(invDownArrowMOSprite == null)
		{
			invDownArrowMOSprite = new PhantomSprite(new PhantomTexture(
				inventoryAssetsTex2D,
				0.12011719f, 0.120588236f,
				new PhantomRect(
					0.0078125f, 0.75f,
					0.48046875f,
					0.080078125f)
				));

            invDownArrowMOSprite.SetPosition(0.98890626f, 0.8785294117647059f);
		}
		
		// Small tab graphic shown at the screen edge while the panel is hidden. UpdateInventory
		// turns it on only in the notVisible state.
		if(inventoryTabOverlaySprite == null)
		{
			inventoryTabOverlaySprite = new PhantomSprite(new PhantomTexture(
				inventoryAssetsTex2D,
				0.017578125f, 0.13529412f,
				new PhantomRect(
					0.92578125f, 0.001953125f,
					0.0703125f,
					0.08984375f)
				));

            inventoryTabOverlaySprite.SetPosition(0.97558594f, 0.44558823f);
		}
		
		// Everything starts hidden. iconSprite may still hold a caller's sprite from an earlier
		// popup.
		pCloseButton_Sprite.SetVisible(false);
		pNextButton_Sprite.SetVisible(false);
		pCloseButtonMO_Sprite.SetVisible(false);
		pNextButtonMO_Sprite.SetVisible(false);
		pItemAwardedPop_Sprite.SetVisible(false);
		pStandardInfoPop_Sprite.SetVisible(false);
		
		arrowLeftDownPopSprite.SetVisible(false);
		arrowLeftMidPopSprite.SetVisible(false);
		arrowRightMidPopSprite.SetVisible(false);

		darkenSprite.SetVisible(false);
		inventoryTabOverlaySprite.SetVisible(false);
		
		if (iconSprite != null)
			iconSprite.SetVisible(false);
	}
	
	/// <summary>
	/// Drops the references so the assets can be collected. The gold font and its texture, the
	/// hover textures, the inventory sprites, iconSprite and arrowPopSprite keep their values, so a
	/// later Init reuses them.
	/// </summary>
	public static void Deinit()
	{
		popupTexture = null;
		arrowLeftDownPopTex2D = null;
		arrowRightMidPopTex2D = null;
		arialTexture = null;
		pItemAwardedPop_Texture = null;
		pStandardInfoPop_Texture = null;
		pCloseButton_Texture = null;
		pNextButton_Texture = null;
		pCloseButton_Sprite = null;
		pNextButton_Sprite = null;
		pCloseButtonMO_Sprite = null;
		pNextButtonMO_Sprite = null;
		pItemAwardedPop_Sprite = null;
		pStandardInfoPop_Sprite = null;
		arrowLeftDownPopSprite = null;
		arrowLeftMidPopSprite = null;
		arrowRightMidPopSprite = null;
		pDarken_Texture = null;
		darkenSprite = null;
		font = null;
		textSprite = null;
		headingTextSprite = null;
		buttonPressSound = null;
		aquireItemSound = null;
        popupParticleSystem = null;
        popupParticleSprite = null;
	    popupParticleSound = null;
	}
	
	/// <summary>
	/// Advances the popup state machine once per call. It reads popupQueue[0] only when the queue
	/// is non-empty or the state implies a popup is showing.
	/// </summary>
	public static void Update()
	{
		switch(state)
		{
		case State.WaitingForPopup:
			// The delay counts from when the popup was queued, not from when the previous one
			// closed. A popup queued with delay 500 behind one that stays open for 3000 ms appears
			// as soon as the state returns to WaitingForPopup.
			if(allowPopup && HasPopup()
					&& PhantomUtil.PhantomGetTimeMS() - popupQueue[0].timeStamp >= popupQueue[0].delay)
			{
				float queueStartPhase2Time = 0; // The delay on queueing all of the sprites in the second phase

				// Arrow popups shrink the body text box to 0.22 by ARROW_POP_SIZE around the
				// requested centre. The chosen arrow is stored in arrowPopSprite so HandleInput
				// and Draw can use it without checking which kind it was.
				if (popupQueue[0].popupType == PopupInfo.PopupType.arrowLeftDown)
                {
					textSprite.SetMidPosition(popupQueue[0].midPosition.x, popupQueue[0].midPosition.y);
					textSprite.setRect(PhantomUtil.CreateRectFromCenterCoord(popupQueue[0].midPosition.x, popupQueue[0].midPosition.y, 0.22f , ARROW_POP_SIZE ));
					textSprite.SetText(popupQueue[0].text);
					textSprite.SetColor(new PhantomColor(1.0f, 1.0f, 1.0f, 1.0f));
					textSprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
					textSprite.Update();
			
					arrowPopSprite = arrowLeftDownPopSprite;
					// The left-pointing graphics sit 0.035 to the left of the text centre, and the
					// right-pointing one 0.035 to the right.
					arrowLeftDownPopSprite.SetMidPosition(popupQueue[0].midPosition.x - 0.035f, popupQueue[0].midPosition.y);
					arrowLeftDownPopSprite.SetVisible(true);
				}
				else if (popupQueue[0].popupType == PopupInfo.PopupType.arrowLeftMid)
                {
					textSprite.SetMidPosition(popupQueue[0].midPosition.x, popupQueue[0].midPosition.y);
					textSprite.setRect(PhantomUtil.CreateRectFromCenterCoord(popupQueue[0].midPosition.x, popupQueue[0].midPosition.y, 0.22f , ARROW_POP_SIZE ));
					textSprite.SetText(popupQueue[0].text);
					textSprite.SetColor(new PhantomColor(1.0f, 1.0f, 1.0f, 1.0f));
					textSprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
					textSprite.Update();

					arrowPopSprite = arrowLeftMidPopSprite;
					arrowLeftMidPopSprite.SetMidPosition(popupQueue[0].midPosition.x - 0.035f, popupQueue[0].midPosition.y);
					arrowLeftMidPopSprite.SetVisible(true);
				}
				else if (popupQueue[0].popupType == PopupInfo.PopupType.arrowRight)
                {
					textSprite.SetMidPosition(popupQueue[0].midPosition.x, popupQueue[0].midPosition.y);
					textSprite.setRect(PhantomUtil.CreateRectFromCenterCoord(popupQueue[0].midPosition.x, popupQueue[0].midPosition.y, 0.22f , ARROW_POP_SIZE ));
					textSprite.SetText(popupQueue[0].text);
					textSprite.SetColor(new PhantomColor(1.0f, 1.0f, 1.0f, 1.0f));
					textSprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
					textSprite.Update();
			
					arrowPopSprite = arrowRightMidPopSprite;
					arrowRightMidPopSprite.SetMidPosition(popupQueue[0].midPosition.x + 0.035f, popupQueue[0].midPosition.y);
					arrowRightMidPopSprite.SetVisible(true);
				}

				else if (popupQueue[0].popupType == PopupInfo.PopupType.normal)
				{
					// Particle popups start the burst, then hide every popup sprite at once. The
					// steps below queue them visible again, so pieces left on screen by the
					// previous popup are reset rather than carried over.
					if (popupQueue [0].showParticles) {
                        QueuePopupParticle(0f);
                        queueStartPhase2Time = 0;
						pCloseButton_Sprite.SetVisible(false);
						pNextButton_Sprite.SetVisible(false);
						pCloseButtonMO_Sprite.SetVisible(false);
						pNextButtonMO_Sprite.SetVisible(false);
						textSprite.SetVisible(false);
						headingTextSprite.SetVisible(false);
						if (iconSprite != null)
							iconSprite.SetVisible(false);
						pItemAwardedPop_Sprite.SetVisible(false);
						pStandardInfoPop_Sprite.SetVisible(false);
					}

					darkenSprite.SetMidPosition(0.5f, 0.5f);
					darkenSprite.SetFadeLevel(0.5f);

					pItemAwardedPop_Sprite.SetMidPosition(0.5f, 0.4f);
					pStandardInfoPop_Sprite.SetMidPosition(0.5f, 0.50441176f);

					// The button is Close when this is the only queued popup and Next when more
					// follow. Both sit at the centre of closeButtonRect, so one hit test serves
					// either.
					if(popupQueue.Count == 1)
					{
						pCloseButton_Sprite.SetMidPosition(0.5f, 0.63308823f);
						pCloseButton_Sprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
						pCloseButtonMO_Sprite.SetMidPosition(0.5f, 0.63308823f);
					}
					else
					{
						pNextButton_Sprite.SetMidPosition(0.5f, 0.63308823f);
						pNextButton_Sprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
						pNextButtonMO_Sprite.SetMidPosition(0.5f, 0.63308823f);
					}
					
					// Restores the full-size text rect in case an arrow popup shrank it.
					textSprite.setRect(PhantomUtil.CreateRectFromCenterCoord(0.5f, 0.48382354f, 0.48828125f, 0.44117647f));
					textSprite.SetMidPosition(0.5f, 0.49264705f);
					textSprite.SetText(popupQueue[0].text);
					textSprite.SetColor(new PhantomColor(1.0f, 1.0f, 1.0f, 1.0f));
					textSprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
					textSprite.Update();
					
					// The heading sits above the body text box; body text from the heading
					// overloads begins with a newline so it starts below the heading.
					headingTextSprite.SetMidPosition(0.5f, 0.43676472f);
					headingTextSprite.SetText(popupQueue[0].headingText);
					headingTextSprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
					headingTextSprite.Update();
					
					// The icon is the caller's own sprite object, not a copy. Moving it here, and
					// sliding it away on dismissal, changes that sprite for every other user of it
					// too.
					if(popupQueue[0].icon != null)
					{
						iconSprite = popupQueue[0].icon;
						iconSprite.SetMidPosition(0.5f, 0.22794117f);
					
						if(queueStartPhase2Time > 0)
						{
							iconSprite.SetVisible(false);
							iconSprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
						}
						else
							iconSprite.SetVisible(true);
					}
					else
						iconSprite = null;
						
					// The taller item panel is used only when there is an icon, and the standard
					// panel otherwise. The other panel is hidden so a panel from the previous
					// popup does not stay.
					if(iconSprite == null)
					{
						pItemAwardedPop_Sprite.SetVisible(false);
						pStandardInfoPop_Sprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
					}
					else
					{
						pItemAwardedPop_Sprite.QueueVisible(PhantomUtil.PhantomGetTimeMS() + queueStartPhase2Time, true);
						pStandardInfoPop_Sprite.SetVisible(false);
						
						// The award sound plays as the popup opens and only for icon popups, even
						// if playRewardSound is set on one without an icon.
						if(popupQueue[0].playRewardSound)
							aquireItemSound.Play();
					}
						
					darkenSprite.SetVisible(true);
				}
				
				// Set for every popup type, including any type that matched none of the branches
				// above.
				state = State.PopupAppearing;
			}
			break;
			
		// Leaves PopupAppearing only when all queued show-actions have finished.
		case State.PopupAppearing:
			if(IsFinishedMoving())
				state = State.WaitingForInput;
			break;
					
		// Only draws the hover state; the click itself is handled in HandleInput. The hover sprite
		// matches whichever of Close or Next is visible.
		case State.WaitingForInput:
			if (popupQueue.Count > 0) {
				if (popupQueue [0].popupType == PopupInfo.PopupType.normal) {
					if (closeButtonRect.Contains (PhantomUtil.GetCurrentMouseCoord ())) {
						if (pCloseButton_Sprite.GetVisible ()) {
							pCloseButtonMO_Sprite.SetVisible (true);
							pNextButtonMO_Sprite.SetVisible (false);
						} else {
							pNextButtonMO_Sprite.SetVisible (true);
							pCloseButtonMO_Sprite.SetVisible (false);
						}
					} else {
						pNextButtonMO_Sprite.SetVisible (false);
						pCloseButtonMO_Sprite.SetVisible (false);
					}
				}
			}
			break;
				
		// Once every sprite has finished its queued hide actions, the next popup in the queue may
		// start.
		case State.PopupDisappearing:
			if(IsFinishedMoving())
				state = State.WaitingForPopup;
			break;
			
		default:
			break;
		}

	}
	
	/// <summary>
	/// Sprites drawn later appear on top. The order is darkening, inventory, panels, arrow, icon,
	/// buttons and their hovers, heading, particles, and body text last. Each sprite's queued
	/// actions advance here through Update.
	/// </summary>
	public static void Draw()
	{
		if(darkenSprite != null)
		{
			darkenSprite.Update();
			darkenSprite.Draw();
		}
		
		// The inventory's state and scroll are stepped from Draw, so they advance once per drawn
		// frame even while the panel is disabled. Only the drawing itself depends on
		// inventoryEnabled.
		if(inventoryBgSprite != null)
		{
			UpdateInventory();
			scrollInventory();

			if(inventoryEnabled)
				drawInventory();
		}
		
		if(pStandardInfoPop_Sprite != null)
		{
			pStandardInfoPop_Sprite.Update();
			pStandardInfoPop_Sprite.Draw();
		}
		
		if(arrowPopSprite != null)
		{
			arrowPopSprite.Update();
			arrowPopSprite.Draw();
		}

		if(arrowRightMidPopSprite != null)
		{
			arrowRightMidPopSprite.Update();
			arrowRightMidPopSprite.Draw();
		}
		
		if(pItemAwardedPop_Sprite != null)
		{
			pItemAwardedPop_Sprite.Update();
			pItemAwardedPop_Sprite.Draw();
		}
		
		if(iconSprite != null)
		{
			iconSprite.Update();
			iconSprite.Draw();
		}
		
		if(pCloseButton_Sprite != null)
		{
			pCloseButton_Sprite.Update();
			pCloseButton_Sprite.Draw();
		}
		
		if(pNextButton_Sprite != null)
		{
			pNextButton_Sprite.Update();
			pNextButton_Sprite.Draw();
		}
		
		if(pCloseButtonMO_Sprite != null)
		{
			pCloseButtonMO_Sprite.Update();
			pCloseButtonMO_Sprite.Draw();
		}
		
		if(pNextButtonMO_Sprite != null)
		{
			pNextButtonMO_Sprite.Update();
			pNextButtonMO_Sprite.Draw();
		}
		
		if(headingTextSprite != null)
		{
			headingTextSprite.Update();
			headingTextSprite.Draw();
		}

        if (popupParticleSprite != null)
        {
            popupParticleSprite.Update();
            popupParticleSprite.Draw();
        }

		if(textSprite != null)
		{
			textSprite.Update();
			textSprite.Draw();
		}
	}
	
	/// <summary>
	/// The return value tells the caller whether this class took the input. A showing popup takes
	/// all input, except the release that dismisses an arrow popup. Otherwise inventory gestures
	/// are handled only when no popup is active and the inventory is enabled.
	/// </summary>
	public static bool HandleInput()
	{
		//==  popups =
		if(state == State.WaitingForInput)
		{	
			if (popupQueue.Count > 0) {
				// Any left-button release dismisses an arrow popup, wherever the pointer is. It is
				// removed from the queue at once and its sprites hidden, so the disappearing phase
				// only waits on other sprites.
				if (popupQueue [0].popupType == PopupInfo.PopupType.arrowLeftDown
					|| popupQueue [0].popupType == PopupInfo.PopupType.arrowRight
					|| popupQueue [0].popupType == PopupInfo.PopupType.arrowLeftMid
				) {
					if (Input.GetMouseButtonUp (0)) {
						popupQueue.RemoveAt (0);
                        arrowPopSprite.SetVisible(false);
						textSprite.SetVisible(false);
						state = State.PopupDisappearing;
						return false; // Returning false so that  the map onscreen doesnt get input if you want..
					}
				}
			}

			// Normal popups close only on a release inside the Close/Next rect. A release
			// elsewhere is still taken, because the branch returns true.
			if (Input.GetMouseButtonUp (0) && PhantomUtil.IsPointInRect (PhantomUtil.GetCurrentMouseCoord (), closeButtonRect)) {
				//INPUT TAP
				buttonPressSound.Play();
				
				// These values are read before the head is removed, because the branches below
				// compare the dismissed popup with the new head.
				bool hadIcon = (popupQueue[0].icon != null);
				bool playSound = popupQueue[0].playRewardSound;
				bool doSlideAndParticles = popupQueue[0].popupType == PopupInfo.PopupType.normal;

				popupQueue.RemoveAt(0);
				
				// A dismissed award popup with an icon slides its icon to (1.0, 0.5) and queues
				// every other piece to hide after the same 250 delay. PopupDisappearing then waits
				// until those queued actions are done.
				if(hadIcon && playSound && doSlideAndParticles)
				{
					float slideDelay = 250;

					// NOTE: Queue up the slide away for both pop types
					iconSprite.QueueMove( PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(1.0f, 0.5f), slideDelay );
					iconSprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					
					pCloseButton_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					pNextButton_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					pCloseButtonMO_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					pNextButtonMO_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					
					// When the next popup has no icon, the standard panel is queued visible
					// instead of hidden, ready for that popup.
					if(popupQueue.Count > 0 && popupQueue[0].icon == null)
					{
						pItemAwardedPop_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
						pStandardInfoPop_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, true);
					}
					else
					{
						pItemAwardedPop_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
						pStandardInfoPop_Sprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					}

					textSprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					headingTextSprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
					darkenSprite.QueueVisible( PhantomUtil.PhantomGetTimeMS() + slideDelay, false);
				}
				else if(popupQueue.Count == 0 || popupQueue[0].popupType != PopupInfo.PopupType.normal)
				{
					pCloseButton_Sprite.SetVisible(false);
					pNextButton_Sprite.SetVisible(false);
					pCloseButtonMO_Sprite.SetVisible(false);
					pNextButtonMO_Sprite.SetVisible(false);
					pItemAwardedPop_Sprite.SetVisible(false);
					pStandardInfoPop_Sprite.SetVisible(false);
					textSprite.SetVisible(false);
					headingTextSprite.SetVisible(false);
					darkenSprite.SetVisible(false);
					if(iconSprite != null)
						iconSprite.SetVisible(false);
				}
				else if(hadIcon && popupQueue[0].icon == null)
				{
					pItemAwardedPop_Sprite.SetVisible(true);
					pStandardInfoPop_Sprite.SetVisible(false);
				}
				else if(!hadIcon && popupQueue[0].icon != null)
				{
					pItemAwardedPop_Sprite.SetVisible(false);
					pStandardInfoPop_Sprite.SetVisible(true);
				}
							
				state = State.PopupDisappearing;
			}
			
			
			return true;
		}
		else
		{
			// Inventory gestures apply only with no popup in any phase and the inventory enabled.
			if(state == State.WaitingForPopup && inventoryEnabled)
			{
				//==  inventory: pull out/slide in =
				if(inventoryState == InventoryState.visible)
				{
					// A press only records where it started. Whether it becomes a drag or a tap is
					// decided by how far the pointer moves before release.
					if(Input.GetMouseButtonDown(0))
					{
						mouseDownAt = Input.mousePosition;
						dragStarted = false;
						return true;
					}
					if(Input.GetMouseButton(0))
					{
						Vector3 t = Input.mousePosition;
						if(dragStarted == false)
						{
							// Distance is measured as a fraction of screen width. On a
							// 1024-pixel-wide screen, a move beyond 0.02 × 1024 ≈ 20 pixels starts
							// a drag.
							float dR = (t-mouseDownAt).magnitude / Screen.width;
			 
							if(dR> 0.02f)
							{
								dragStarted = true;
                                startScroll();
                                return true;
							}
						}
					}
					// A release after a drag ends the scroll. A release within the 2% radius
					// counts as a tap. A release that moved further without starting a drag falls
					// through unhandled.
					if(Input.GetMouseButtonUp(0))
					{
						if(dragStarted)
						{
							dragStarted = false;
                            endScroll();
                            dragScrolling = false;
							return true;
						}
						else
						{
							Vector3 t = Input.mousePosition;
							float dR = (t-mouseDownAt).magnitude / Screen.width;
							if(dR<= 0.02f) //tap
							{
								//inventory:
								float tx = Input.mousePosition.x / Screen.width;
								float ty = 1-Input.mousePosition.y / Screen.height;
								if(HandleInventoryTap(tx,ty))
									return true;

                                // PUT AWAY INVENTORY
                                SlideOutInventory(0f);
                                return true;
							}
						}
					}
				}
				else // sliding or hidden
				{
					// While hidden or sliding, only a release on the edge tab opens the panel: x
					// from 0.96 and y from 0.35 up to 0.65.
					if(Input.GetMouseButtonUp(0))
					{
                        // PULL OUT INVENTORY
                        if (PhantomUtil.GetCurrentMouseCoord().x >= 0.96f)
                            if (PhantomUtil.GetCurrentMouseCoord().y >= 0.35f)
                                if (PhantomUtil.GetCurrentMouseCoord().y < 0.65f)
                                {
                                    SlideInInventory(0f);
                                    return true;
                                }
					}
				}
			}
		}

        // Input is taken while a popup is queued to show
        if(popupQueue.Count > 0 && allowPopup)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Blocking popups leaves the queue untouched; queued popups show once it is allowed again and
    /// their delays have passed.
    /// </summary>
    public static void AllowPopup(bool allow) {
		allowPopup = allow;
	}

	/// <summary>
	/// Only UpdateInventory moves it from slidingIn to visible or from slidingOut to notVisible,
	/// once the panel sprites finish moving.
	/// </summary>
	static InventoryState inventoryState = InventoryState.notVisible;
	static int inventoryOffset = 0;  //index of the middle item when 5 visible

    const float TEXT_SHADOW_OFFSET = 1.0f;
    const float AUTO_SCROLL_SPEED = 0.1f; // T is normalized 0 to 1 for a full slot
    static float inventorySlideOffset = 0f;
    static bool inventoryEnabled = false;

    const float	invItemXOffset = 0.883f;    // For drawing the inventory items, it looks like they're not actually supposed to line up with x = 0.9
    /// <summary>
    /// x of the panel when fully out. The hidden x of 0.9596094 minus the 0.11 slide gives 0.8496,
    /// this value, so the slide offset in drawInventory is 0.11 when hidden and 0 when fully out.
    /// </summary>
    const float INVENTORY_X = 0.8496094f;

    const float INVENTORY_ITEM_SIZE = 0.125f;
    protected static Texture2D inventoryAssetsTex2D = null;
	static PhantomSprite inventoryBgSprite = null;
	static PhantomSprite invUpArrowSprite = null;
	static PhantomSprite invDownArrowSprite = null;
	static PhantomSprite invUpArrowMOSprite = null;
	static PhantomSprite invDownArrowMOSprite = null;
	
	static PhantomSprite inventoryTabOverlaySprite = null; 
	
	//====== SCROLLING using up/down arrows or dragging
	static ScrollMode scrollMode = ScrollMode.none;
	/// <summary>
	/// Fraction of one slot scrolled, from 0 to 1. At 1 the layout equals the one for
	/// inventoryOffset - 1 at 0, which is why the scroll code moves whole slots into
	/// inventoryOffset.
	/// </summary>
	static float scrollT = 0;
	/// <summary>
	/// Screen position of the last press. During a drag its y is updated every frame, so it holds
	/// the previous frame's pointer position.
	/// </summary>
	static Vector3 mouseDownAt;
	static bool dragScrolling = false;
	static bool dragStarted = false;

	/// <summary>
	/// Keeps inventoryOffset within 0 to Count - 1, because items can be removed while the offset
	/// points past the end. It also finishes a slide once all five panel sprites have no queued
	/// actions; the tab overlay is not checked.
	/// </summary>
	static void UpdateInventory()
	{
		if(Inventory.inventory.Count == 0)
			inventoryOffset = 0;
		else if(inventoryOffset >= Inventory.inventory.Count)
			inventoryOffset = Inventory.inventory.Count - 1;

		inventoryBgSprite.Update();
		invUpArrowSprite.Update();
		invDownArrowSprite.Update();
		invUpArrowMOSprite.Update();
		invDownArrowMOSprite.Update();

		inventoryTabOverlaySprite.SetVisible(inventoryState == InventoryState.notVisible);
		inventoryTabOverlaySprite.Update();

		if(inventoryBgSprite.ActionsComplete() && invUpArrowSprite.ActionsComplete() && invDownArrowSprite.ActionsComplete()
				&& invUpArrowMOSprite.ActionsComplete() && invDownArrowMOSprite.ActionsComplete())
		{
			if(inventoryState == InventoryState.slidingIn)
				inventoryState = InventoryState.visible;
			else if(inventoryState == InventoryState.slidingOut)
				inventoryState = InventoryState.notVisible;
		}
	}

	/// <summary>
	/// Indices outside the inventory are skipped, so near either end of the list fewer than five
	/// items are drawn.
	/// </summary>
	static void drawInventoryItem(int index, float scale, float x, float y, float slideX)
	{
		if(index < 0 || index >= Inventory.inventory.Count)
			return;

		InventoryItem item = Inventory.inventory[index];
		item.icon.SetScale(scale);
		item.icon.SetPosition(x, y);
		item.icon.Draw();

		float textX = item.icon.GetMidPosition().x + slideX;
		// The label sits 70 pixels times the icon scale below the icon centre. At scale 0.5 that
		// is 35 / 680 ≈ 0.051 of the screen height.
		float textY = item.icon.GetMidPosition().y + 70f * item.icon.GetScale() / SCREEN_HEIGHT;

		item.textShadow.SetScale(item.icon.GetScale());
		// The shadow copy is drawn first, one pixel right and one pixel down (1/1024 and 1/680),
		// so the label draws over it.
		item.textShadow.SetMidPosition(textX + TEXT_SHADOW_OFFSET / SCREEN_WIDTH, textY + TEXT_SHADOW_OFFSET / SCREEN_HEIGHT);
		item.textShadow.Update();
		item.textShadow.Draw();

		item.text.SetScale(item.icon.GetScale());
		item.text.SetMidPosition(textX, textY);
		item.text.Update();
		item.text.Draw();
	}

	/// <summary>
	/// Draws the panel and, unless it is fully hidden, five item slots. The middle slot is drawn at
	/// full scale and x 0.86, and the others at half scale. Every slot is shifted by how far the
	/// panel is still from its open position.
	/// </summary>
	static void drawInventory()
	{
		inventoryBgSprite.Draw();

		if(inventoryState != InventoryState.notVisible)
		{
			// Example: with the panel at its hidden x of 0.9596 this is 0.11, so items ride out
			// with the panel. When fully out it is 0.
			float slideX = inventoryBgSprite.GetPosition().x - INVENTORY_X;

			// During an automatic scroll down, inventoryOffset has already been increased and
			// scrollT starts at 1. The item three above enters at y = -0.045 + 0.12 = 0.075, the
			// old top slot, then moves up out of view as scrollT falls to 0.
			if(scrollMode == ScrollMode.autoScrollDown)
				drawInventoryItem(inventoryOffset - 3, 0.5f, invItemXOffset + slideX, -0.045f + scrollT * 0.12f, slideX);

			// As scrollT goes from 0 to 1, each slot moves down to the next slot's place: the
			// outer slots move 0.12 and the two around the middle move 0.2. SmoothStep swaps the
			// scale and x of the item above the middle and the middle item, so scrollT = 1 matches
			// the offset - 1 layout.
			drawInventoryItem(inventoryOffset - 2, 0.5f, invItemXOffset + slideX, 0.075f + scrollT * 0.12f, slideX);
			drawInventoryItem(inventoryOffset - 1, Mathf.SmoothStep(0.5f, 1f, scrollT), Mathf.SmoothStep(invItemXOffset + slideX, 0.86f, scrollT), 0.2f + scrollT * 0.2f, slideX);
			drawInventoryItem(inventoryOffset, Mathf.SmoothStep(1f, 0.5f, scrollT), Mathf.SmoothStep(0.86f, invItemXOffset, scrollT) + slideX, 0.4f + scrollT * 0.2f, slideX);
			drawInventoryItem(inventoryOffset + 1, 0.5f, invItemXOffset + slideX, 0.61f + scrollT * 0.12f, slideX);
			drawInventoryItem(inventoryOffset + 2, 0.5f, invItemXOffset + slideX, 0.735f + scrollT * 0.12f, slideX);

			invUpArrowSprite.Draw();
			invDownArrowSprite.Draw();

			// The hover arrows use the same zones as the arrow taps in HandleInventoryTap, so the
			// highlight and the hit area line up.
			invUpArrowMOSprite.SetVisible(PhantomUtil.GetCurrentMouseCoord().x > 0.876f && PhantomUtil.GetCurrentMouseCoord().y < 0.12f);
			invUpArrowMOSprite.Draw();

			invDownArrowMOSprite.SetVisible(PhantomUtil.GetCurrentMouseCoord().x > 0.876f && PhantomUtil.GetCurrentMouseCoord().y > 0.878f);
			invDownArrowMOSprite.Draw();
		}

		inventoryTabOverlaySprite.Draw();
	}

	/// <summary>
	/// Advances the scroll once per Draw call. Automatic scrolls step scrollT by 0.1 per frame,
	/// about ten frames per slot. A drag follows the pointer directly.
	/// </summary>
	static void scrollInventory()
	{
		if(scrollMode == ScrollMode.autoScrollUp)
		{
			// Scrolling up animates scrollT from 0 to 1, then moves the change into the offset and
			// resets scrollT to 0.
			scrollT += AUTO_SCROLL_SPEED;
			if(scrollT > 1f)
			{
				scrollMode = ScrollMode.none;
				inventoryOffset--;
				scrollT = 0f;
			}
		}
		else if(scrollMode == ScrollMode.autoScrollDown)
		{
			// Scrolling down already moved the offset in HandleInventoryTap, so this only animates
			// scrollT back from 1 to 0.
			scrollT -= AUTO_SCROLL_SPEED;
			if(scrollT < 0f)
			{
				scrollMode = ScrollMode.none;
				scrollT = 0f;
			}
		}
		else if(dragScrolling)
		{
			// One slot is 0.12 of the 680-pixel height, so a drag of 0.12 × 680 ≈ 82 pixels moves
			// scrollT by 1. Unity mouse y grows upward, so dragging down gives a positive change
			// and shows earlier items.
			scrollT += (mouseDownAt.y - Input.mousePosition.y) / SCREEN_HEIGHT / 0.12f;
			mouseDownAt.y = Input.mousePosition.y;

			// Whole slots are moved into inventoryOffset. After this, scrollT is between 0 and 1,
			// so a fast drag can move several items in one frame.
			while(scrollT > 1f)
			{
				inventoryOffset--;
				scrollT -= 1f;
			}
			while(scrollT < 0f)
			{
				inventoryOffset++;
				scrollT += 1f;
			}

			// Clamps the drag: nothing can be pulled down past the first item, and the offset is
			// kept within the list, resetting scrollT when it had to be clamped.
			if(inventoryOffset == 0 && scrollT > 0f)
			{
				scrollT = 0f;
			}
			else if(inventoryOffset < 0)
			{
				inventoryOffset = 0;
				scrollT = 0f;
			}
			else if(Inventory.inventory.Count == 0)
			{
				inventoryOffset = 0;
				scrollT = 0f;
			}
			else if(inventoryOffset >= Inventory.inventory.Count)
			{
				inventoryOffset = Inventory.inventory.Count - 1;
				scrollT = 0f;
			}
		}
	}

	/// <summary>
	/// Takes screen fractions with y from the top. Returns true when the tap landed on an arrow or
	/// an item. While any scroll is running, every zone is ignored and the tap falls through.
	/// </summary>
	public static bool HandleInventoryTap(float x, float y)
	{
		if(inventoryState != InventoryState.visible)
			return false;

		// The up arrow plays its sound and takes the tap even at the first item, where there is
		// nothing to scroll.
		if(x > 0.876f && y < 0.12f && scrollMode == ScrollMode.none)
		{
			buttonPressSound.Play();
			if(inventoryOffset > 0)
			{
				scrollMode = ScrollMode.autoScrollUp;
				scrollT = 0f;
			}
			return true;
		}

		// Down increments inventoryOffset right away and starts scrollT at 1. This draws the same
		// picture as before, and scrollInventory then animates toward the new layout.
		if(x > 0.876f && y > 0.878f && scrollMode == ScrollMode.none)
		{
			buttonPressSound.Play();
			if(inventoryOffset < Inventory.inventory.Count - 1)
			{
				inventoryOffset++;
				scrollMode = ScrollMode.autoScrollDown;
				scrollT = 1f;
			}
			return true;
		}

		// The bands match the five drawn slots, with the middle band from 0.357 to 0.651 because
		// the middle item is drawn at double size. Each band is checked against the list bounds
		// first, so empty slots near the ends do nothing.
		if(x > 0.9f && scrollMode == ScrollMode.none)
		{
			InventoryItem tapped = null;
			if(y >= 0.1289809f && y < 0.2404459f && inventoryOffset >= 2)
				tapped = Inventory.inventory[inventoryOffset - 2];
			else if(y >= 0.2404459f && y < 0.3566879f && inventoryOffset >= 1)
				tapped = Inventory.inventory[inventoryOffset - 1];
			else if(y >= 0.3566879f && y < 0.6512739f && inventoryOffset < Inventory.inventory.Count)
				tapped = Inventory.inventory[inventoryOffset];
			else if(y >= 0.6512739f && y < 0.7643312f && inventoryOffset + 1 < Inventory.inventory.Count)
				tapped = Inventory.inventory[inventoryOffset + 1];
			else if(y >= 0.7643312f && y < 0.8837579f && inventoryOffset + 2 < Inventory.inventory.Count)
				tapped = Inventory.inventory[inventoryOffset + 2];

			if(tapped != null)
			{
				buttonPressSound.Play();
				// Opens a normal popup with the item's description and an icon taken from
				// InventoryFactory for its id, with no award sound. It goes through the queue like
				// any other popup.
				showPopup(tapped.description, Inventory.InventoryFactory(tapped.itemId).icon, false);
				return true;
			}
		}
		else if(x > 0.855f && scrollMode == ScrollMode.none && y >= 0.3566879f && y < 0.6512739f
				&& inventoryOffset < Inventory.inventory.Count)
		{
			InventoryItem middleItem = Inventory.inventory[inventoryOffset];
			buttonPressSound.Play();
			showPopup(middleItem.description, Inventory.InventoryFactory(middleItem.itemId).icon, false);
			return true;
		}

		return false;
	}

	/// <summary>
	/// A drag scrolls only when it began over the open panel, to the right of INVENTORY_X in
	/// pixels: 0.8496 × 1024 ≈ 870 on a 1024-pixel-wide screen.
	/// </summary>
	static bool startScroll()
	{
		if(inventoryState == InventoryState.visible && mouseDownAt.x > INVENTORY_X * Screen.width)
		{
			buttonPressSound.Play();
			scrollT = 0f;
			dragScrolling = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Snaps to the nearest slot when the drag ends. With scrollT at 0.6 the item above becomes the
	/// middle; at 0.4 the offset stays as it was.
	/// </summary>
	static void endScroll()
	{
		dragScrolling = false;
		if(scrollT >= 0.5f)
			inventoryOffset--;
		scrollT = 0f;
	}

	/// <summary>
	/// Moves the panel 0.11 left to its open x. The state changes even when the inventory is
	/// disabled, so UpdateInventory then finishes the slide at once because nothing is moving.
	/// </summary>
	static void SlideInInventory(float delay)
	{
		if(inventoryEnabled)
			MoveInventory(-0.11f, delay);
		inventoryState = InventoryState.slidingIn;
	}

	/// <summary>
	/// Moves the panel back to offset 0, its hidden x.
	/// </summary>
	static void SlideOutInventory(float delay)
	{
		if(inventoryEnabled)
			MoveInventory(0f, delay);
		inventoryState = InventoryState.slidingOut;
	}

	/// <summary>
	/// Queues a move at speed 2 from the sprite's current centre, so a slide that starts mid-way
	/// covers only the remaining distance.
	/// </summary>
	static void MoveInventorySprite(PhantomSprite sprite, float deltaX, float delay)
	{
		sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay,
			new PhantomPoint(sprite.GetMidPosition().x + deltaX, sprite.GetMidPosition().y), 2f);
	}

	/// <summary>
	/// Clearing the queued moves first lets a new slide take over from one still running. The move
	/// is relative: deltaX is the new target minus the panel's present offset from its hidden x
	/// (0.9596094, set in Init), so going from 0 to -0.11 moves every sprite by -0.11.
	/// </summary>
	static void MoveInventory(float offset, float delay)
	{
		inventoryBgSprite.ClearActionsQueue();
		invUpArrowSprite.ClearActionsQueue();
		invDownArrowSprite.ClearActionsQueue();
		invUpArrowMOSprite.ClearActionsQueue();
		invDownArrowMOSprite.ClearActionsQueue();

		inventorySlideOffset = inventoryBgSprite.GetPosition().x - 0.9596094f;
		float deltaX = offset - inventorySlideOffset;
		MoveInventorySprite(inventoryBgSprite, deltaX, delay);
		MoveInventorySprite(invUpArrowSprite, deltaX, delay);
		MoveInventorySprite(invDownArrowSprite, deltaX, delay);
		MoveInventorySprite(invUpArrowMOSprite, deltaX, delay);
		MoveInventorySprite(invDownArrowMOSprite, deltaX, delay);

		inventorySlideOffset = offset;
	}

	/// <summary>
	/// Only affects drawing and input; UpdateInventory and scrollInventory run from Draw either
	/// way.
	/// </summary>
	public static void EnableInventory()
	{
		inventoryEnabled = true;
	}

	public static void DisableInventory()
	{
		inventoryEnabled = false;
	}
	
	/// <summary>
	/// Both sliding states are left only by UpdateInventory. HandleInput treats every state but
	/// visible as closed for taps.
	/// </summary>
	private enum InventoryState
	{
		visible,
		slidingOut,
		notVisible,
		slidingIn
	}

	/// <summary>
	/// The automatic modes come from arrow taps; a drag uses dragScrolling instead and leaves this
	/// at none.
	/// </summary>
	private enum ScrollMode
	{
		none,
		autoScrollUp,
		autoScrollDown
	}
	
	/// <summary>
	/// One queued popup request. Every constructor stamps the creation time and sets type, text,
	/// heading and delay; some fields are left at their defaults by some overloads.
	/// </summary>
	private class PopupInfo
	{
		public enum PopupType
		{
			normal,
            arrowLeftDown,
            arrowRight,
			arrowLeftMid
		}

		public PopupType popupType;
		public string text;
		public string headingText;
		public PhantomSprite icon;
		/// <summary>
		/// Creation time from PhantomGetTimeMS. Update compares it with the current time so that
		/// delay counts from enqueue.
		/// </summary>
		public float timeStamp;
		public float delay;
		/// <summary>
		/// Left false by constructors that take no sound flag.
		/// </summary>
		public bool playRewardSound;
		public bool showParticles;
		/// <summary>
		/// Only set for arrow popups. Normal popups keep the default (0, 0) and never read it.
		/// </summary>
		public Vector2 midPosition;

		/// <summary>
		/// Only the constructors with a heading add the leading newline to the body text; this one
		/// and the others without one keep the text as given.
		/// </summary>
		public PopupInfo(string newText, PhantomSprite newIcon, float newDelay, bool newPlayRewardSound)
		{
			headingText = string.Empty;
			text = newText;
			icon = newIcon;
			delay = newDelay;
			playRewardSound = newPlayRewardSound;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}
		
		public PopupInfo(string newText, float newDelay)
		{
			headingText = string.Empty;
			text = newText;
			icon = null;
			delay = newDelay;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}

		public PopupInfo(string newText, float newDelay, PopupType newType, Vector2 newMidPosition)
		{
			headingText = string.Empty;
			text = newText;
			icon = null;
			delay = newDelay;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = newType;
			midPosition = newMidPosition;
		}

        public PopupInfo(string newText, float newDelay, bool doParticles)
        {
            headingText = string.Empty;
            text = newText;
            icon = null;
            delay = newDelay;
            timeStamp = PhantomUtil.PhantomGetTimeMS();
            showParticles = doParticles;
            popupType = PopupType.normal;
        }

		public PopupInfo(string newText, PhantomSprite newIcon, bool newPlayRewardSound)
		{
			headingText = string.Empty;
			text = newText;
			icon = newIcon;
			delay = 0;
			playRewardSound = newPlayRewardSound;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}

        public PopupInfo(string newText, bool doParticles)
        {
            headingText = string.Empty;
            text = newText;
            icon = null;
            delay = 0;
            timeStamp = PhantomUtil.PhantomGetTimeMS();
            showParticles = doParticles;
            popupType = PopupType.normal;
        }

		public PopupInfo(string newText)
		{
			headingText = string.Empty;
			text = newText;
			icon = null;
			delay = 0;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}
		
		public PopupInfo(string newText, string newHeadingText, PhantomSprite newIcon, float newDelay, bool newPlayRewardSound)
		{
			headingText = newHeadingText;
			text = "\n" + newText; // NOTE: Want the body text to be about a line down regardless of heading text
			icon = newIcon;
			delay = newDelay;
			playRewardSound = newPlayRewardSound;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}
		
		public PopupInfo(string newText, string newHeadingText, float newDelay)
		{
			headingText = newHeadingText;
			text = "\n" + newText; // NOTE: Want the body text to be about a line down regardless of heading text
			icon = null;
			delay = newDelay;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}

        public PopupInfo(string newText, string newHeadingText, float newDelay, bool doParticles)
        {
            headingText = newHeadingText;
            text = "\n" + newText; // NOTE: Want the body text to be about a line down regardless of heading text
            icon = null;
            delay = newDelay;
            timeStamp = PhantomUtil.PhantomGetTimeMS();
            showParticles = doParticles;
            popupType = PopupType.normal;
        }

		public PopupInfo(string newText, string newHeadingText, PhantomSprite newIcon, bool newPlayRewardSound)
		{
			headingText = newHeadingText;
			text = "\n" + newText; // NOTE: Want the body text to be about a line down regardless of heading text
			icon = newIcon;
			delay = 0;
			playRewardSound = newPlayRewardSound;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}

        public PopupInfo(string newText, string newHeadingText, bool doParticles)
        {
            headingText = newHeadingText;
            text = "\n" + newText; // NOTE: Want the body text to be about a line down regardless of heading text
            icon = null;
            delay = 0;
            timeStamp = PhantomUtil.PhantomGetTimeMS();
            showParticles = doParticles;
            popupType = PopupType.normal;
        }

		public PopupInfo(string newText, string newHeadingText)
		{
			headingText = newHeadingText;
			text = "\n" + newText; // NOTE: Want the body text to be about a line down regardless of heading text
			icon = null;
			delay = 0;
			timeStamp = PhantomUtil.PhantomGetTimeMS();
			showParticles = false;
			popupType = PopupType.normal;
		}
	};
	
	/// <summary>
	/// PopupAppearing and PopupDisappearing last until IsFinishedMoving is true. WaitingForInput
	/// lasts until HandleInput sees a dismissing tap.
	/// </summary>
	private enum State
	{
		WaitingForPopup,
		PopupAppearing,
		WaitingForInput,
		PopupDisappearing
	};
}
