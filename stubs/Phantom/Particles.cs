// Stand-in for the maker's framework: particle systems. They hold their emitters and draw nothing.
using UnityEngine;

public class PhantomParticleSystem
{
	public PhantomArrayList<PhantomParticleEmitter> emitters = new PhantomArrayList<PhantomParticleEmitter>();

	public void CreateEmitter()
	{
		emitters.PushBack(new PhantomParticleEmitter());
	}

	public void LoadFromEFXFile(string file, string folder)
	{
		CreateEmitter();
	}

	public void SetScale(float x, float y)
	{
	}
}

public class PhantomParticleEmitter
{
	public int versionNumber, tilemapFrameCount, tilemapFramesPerLine, tilemapLines, emitterType;
	public string emitterName;
	public GameObject particlePrefab;
	public Material particleMaterial;
	public float particleWidthPixels, particleHeightPixels, emitterStartTime, emitterStartTimeOffset, emissionDuration, emissionRate,
		emitterQuota, lastEmissionTime, emitterCircleRadius, emitterRectWidth, emitterRectHeight, emitterTolerance, particleLifetimeMin,
		particleLifetimeMax, xVelMin, xVelMax, xAccelMin, xAccelMax, yVelMin, yVelMax, yAccelMin, yAccelMax, startScaleMin, startScaleMax,
		endScaleMin, endScaleMax, startRotationMin, startRotationMax, rotateRateMin, rotateRateMax, startFadeMin, startFadeMax, endFadeMin,
		endFadeMax, amplitude, period, velMin, velMax, angleDegrees, spreadDegrees, localAccelMin, localAccelMax, emitterRotateRate,
		emitterResolutionWidth, emitterResolutionHeight, tileMapBorderX, tileMapBorderY, tileMapUpdateInterval, gravityXPos, gravityYPos,
		gravityStrength, gravityPower, gravityRadius;
	public PhantomPoint emitterLocation;
	public bool bEmitterActive, bAdditive, bReverse, bMatchRotationToDirection, bAllParticlesUseSameColor, bWavy, bUseAngleSpread,
		bOutwardEmitting, bBlackHole, bUseClipRect, bUseGravity, bRelativeGravity, bUsesTilemap, bTileMapRandomFrame;
	public PhantomColor startColorMin, startColorMax, endColorMin, endColorMax;
	public PhantomRect tilemapFrameSize;
}
