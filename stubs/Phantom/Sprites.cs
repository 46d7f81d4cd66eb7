// Stand-in for the maker's framework: textures, sprites with their queue of timed actions, and
// tile-map animations. Drawing is headless: a sprite that holds text reports it to the screen
// when it is drawn visible. Positions are centres in screen fractions unless a name says
// otherwise; times are absolute game-clock ms.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhantomTexture
{
	public float drawWidth = 1f, drawHeight = 1f;

	public PhantomTexture(Texture2D tex)
	{
	}

	public PhantomTexture(Texture2D tex, float drawWidth, float drawHeight)
	{
		this.drawWidth = drawWidth;
		this.drawHeight = drawHeight;
	}

	public PhantomTexture(Texture2D tex, float drawWidth, float drawHeight, PhantomRect uvRect) : this(tex, drawWidth, drawHeight)
	{
	}

	public static void SetGameRenderer(GameRenderer renderer)
	{
	}

	public void Draw(float x, float y)
	{
	}

	public void DrawMid(float x, float y, RenderTransform transform = null)
	{
	}

	public void DrawMid(PhantomPoint mid, RenderTransform transform = null)
	{
	}
}

public class PhantomSprite
{
	private class TimedAction
	{
		public float start, duration;
		public bool begun;
		public bool isMove;
		public PhantomPoint target;
		public Action begin;
		public Action<float> step;
	}

	private List<TimedAction> actions = new List<TimedAction>();
	protected AnimatingTileMap animation;
	protected string text;
	protected float width, height;
	private float midX, midY;
	private float scale = 1f, xScale = 1f, yScale = 1f, fade = 1f;
	private bool visible = true;
	internal float modifierAlpha = 1f;

	public PhantomSprite(PhantomTexture tex)
	{
		width = tex.drawWidth;
		height = tex.drawHeight;
	}

	public PhantomSprite(string text, PhantomFont font)
	{
		this.text = text;
	}

	public PhantomSprite(AnimatingTileMap anim)
	{
		animation = anim;
		width = anim.map.tileDrawWidth;
		height = anim.map.tileDrawHeight;
	}

	public PhantomSprite(PhantomParticleSystem ps)
	{
	}

	protected PhantomSprite()
	{
	}

	// Applies what is due and interpolates what runs.
	public void Update()
	{
		float now = PhantomUtil.PhantomGetTimeMS();
		for (int i = 0; i < actions.Count; i++) {
			TimedAction a = actions[i];
			if (now < a.start)
				continue;
			if (!a.begun) {
				a.begun = true;
				if (a.begin != null)
					a.begin();
			}
			float progress = a.duration <= 0f ? 1f : Math.Min(1f, (now - a.start) / a.duration);
			if (a.step != null)
				a.step(progress);
			if (progress >= 1f)
				actions.RemoveAt(i--);
		}
		if (animation != null)
			animation.Update();
	}

	public void Draw()
	{
		bool onScreen = midX >= 0f && midX <= 1f && midY >= 0f && midY <= 1f;
		if (visible && fade * modifierAlpha > 0f && text != null && onScreen)
			Engine.Draw(text);
	}

	// A running animation counts as an action too; the queue alone is ActionsQueueEmpty.
	public bool ActionsComplete()
	{
		return actions.Count == 0 && (animation == null || !animation.IsAnimating());
	}

	public bool ActionsQueueEmpty()
	{
		return actions.Count == 0;
	}

	public void ClearActionsQueue()
	{
		actions.Clear();
	}

	private void Queue(float startTime, float durationMs, Action begin, Action<float> step)
	{
		TimedAction a = new TimedAction();
		a.start = startTime;
		a.duration = durationMs;
		a.begin = begin;
		a.step = step;
		actions.Add(a);
	}

	private static float Lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public PhantomPoint GetMidPosition()
	{
		return new PhantomPoint(midX, midY);
	}

	public PhantomPoint GetPosition()
	{
		return new PhantomPoint(midX - width * scale * xScale / 2f, midY - height * scale * yScale / 2f);
	}

	public void SetMidPosition(float x, float y)
	{
		midX = x;
		midY = y;
	}

	public void SetMidPosition(PhantomPoint mid)
	{
		SetMidPosition(mid.x, mid.y);
	}

	public void SetPosition(float x, float y)
	{
		SetMidPosition(x + width * scale * xScale / 2f, y + height * scale * yScale / 2f);
	}

	public float GetScale()
	{
		return scale;
	}

	public void SetScale(float scale)
	{
		this.scale = scale;
	}

	public void SetXScale(float scale)
	{
		xScale = scale;
	}

	public void SetYScale(float scale)
	{
		yScale = scale;
	}

	public void SetRotation(float degrees)
	{
	}

	public void SetFadeLevel(float fade)
	{
		this.fade = fade;
	}

	public bool GetVisible()
	{
		return visible;
	}

	public void SetVisible(bool visible)
	{
		this.visible = visible;
	}

	public void SetHorizontalFlip(bool flip)
	{
	}

	public void SetText(string text)
	{
		this.text = text;
	}

	public void SetTextColor(PhantomColor color)
	{
	}

	public void QueueAnimatedClip(float startTime, PhantomRect fromClip, PhantomRect toClip, float durationMs)
	{
		Queue(startTime, durationMs, null, null);
	}

	public void QueueFade(float startTime, float toFade, float durationMs)
	{
		float from = 0f;
		Queue(startTime, durationMs, () => from = fade, t => fade = Lerp(from, toFade, t));
	}

	public void QueueFade(float startTime, float fromFade, float toFade, float durationMs)
	{
		Queue(startTime, durationMs, null, t => fade = Lerp(fromFade, toFade, t));
	}

	public void QueueFadeOutSound(float startTime, float durationMs, PhantomSample sample, bool flag)
	{
		Queue(startTime, durationMs, null, t => {
			if (t >= 1f)
				sample.Stop();
		});
	}

	public void QueueMove(float startTime, PhantomPoint to, float durationMs)
	{
		PhantomPoint from = new PhantomPoint();
		Queue(startTime, durationMs, () => from = GetMidPosition(), t => SetMidPosition(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t)));
		actions[actions.Count - 1].isMove = true;
		actions[actions.Count - 1].target = to;
	}

	public void QueueMove(float startTime, PhantomPoint from, PhantomPoint to, float durationMs)
	{
		Queue(startTime, durationMs, null, t => SetMidPosition(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t)));
		actions[actions.Count - 1].isMove = true;
		actions[actions.Count - 1].target = to;
	}

	// Speed is in screens a second; gives back the move's length in ms.
	public float QueueMoveAtSpeed(float startTime, PhantomPoint to, float speed)
	{
		PhantomPoint from = GetMidPosition();
		foreach (TimedAction a in actions) {
			if (a.isMove)
				from = a.target;
		}
		float durationMs = MoveTime(from, to, speed);
		QueueMove(startTime, to, durationMs);
		return durationMs;
	}

	public float QueueMoveAtSpeed(float startTime, PhantomPoint from, PhantomPoint to, float speed)
	{
		float durationMs = MoveTime(from, to, speed);
		QueueMove(startTime, from, to, durationMs);
		return durationMs;
	}

	private static float MoveTime(PhantomPoint from, PhantomPoint to, float speed)
	{
		float dx = to.x - from.x, dy = to.y - from.y;
		return (float)Math.Sqrt(dx * dx + dy * dy) / speed * 1000f;
	}

	public void QueuePlaySound(float startTime, PhantomSample sample, bool loop = false)
	{
		Queue(startTime, 0f, () => {
			if (loop)
				sample.Loop();
			else
				sample.Play();
		}, null);
	}

	public void QueueRotation(float startTime, float durationMs, float fromDegrees, float toDegrees)
	{
		Queue(startTime, durationMs, null, null);
	}

	public void QueueScale(float startTime, float fromScale, float toScale, float durationMs)
	{
		Queue(startTime, durationMs, null, t => scale = Lerp(fromScale, toScale, t));
	}

	public void QueueStartAnimation(float startTime)
	{
		Queue(startTime, 0f, () => {
			if (animation != null)
				animation.StartAnimating();
		}, null);
	}

	public void QueueVisible(float startTime, bool visible)
	{
		Queue(startTime, 0f, () => this.visible = visible, null);
	}
}

public class PhantomTileMap
{
	public float tileDrawWidth, tileDrawHeight;

	public PhantomTileMap(Texture2D tex, float tileDrawWidth, float tileDrawHeight, float tilePixelWidth, float tilePixelHeight, int columns, int rows, int borderPixels, float texPixelWidth, float texPixelHeight)
	{
		this.tileDrawWidth = tileDrawWidth;
		this.tileDrawHeight = tileDrawHeight;
	}

	public PhantomTileMap(PhantomTexture tex, float tileDrawWidth, float tileDrawHeight, float tilePixelWidth, float tilePixelHeight, int columns, int rows, int borderPixels, float texPixelWidth, float texPixelHeight)
	{
		this.tileDrawWidth = tileDrawWidth;
		this.tileDrawHeight = tileDrawHeight;
	}

	public void AddTexture(Texture2D tex, int columns, int rows, float texPixelWidth, float texPixelHeight)
	{
	}

	public void AddTexture(PhantomTexture tex, int columns, int rows, float texPixelWidth, float texPixelHeight)
	{
	}
}

// Counts frames on the game clock: from the start frame to the end frame at fps, looping when
// continuous, else resting on the end frame. An end before the start is a still picture.
public class AnimatingTileMap
{
	public PhantomTileMap map;
	private int startFrame, endFrame, currentFrame;
	private float fps, startTime;
	private bool continuous, animating;

	public AnimatingTileMap(PhantomTileMap map, int startFrame, int endFrame, float fps, bool continuous = false, float f = 0f, int i1 = 0, int i2 = 0)
	{
		this.map = map;
		this.startFrame = currentFrame = startFrame;
		this.endFrame = endFrame;
		this.fps = fps;
		this.continuous = continuous;
	}

	public AnimatingTileMap(PhantomTileMap staticMap, PhantomTileMap animMap, int staticTile, int startFrame, int endFrame, float fps) : this(staticMap, startFrame, endFrame, fps)
	{
	}

	public void Update()
	{
		if (!animating)
			return;
		int frames = (int)((PhantomUtil.PhantomGetTimeMS() - startTime) * fps / 1000f);
		if (continuous) {
			currentFrame = startFrame + frames % (endFrame - startFrame + 1);
		} else if (startFrame + frames >= endFrame) {
			currentFrame = endFrame;
			animating = false;
		} else {
			currentFrame = startFrame + frames;
		}
	}

	public void StartAnimating()
	{
		if (endFrame < startFrame)
			return;
		animating = true;
		startTime = PhantomUtil.PhantomGetTimeMS();
		currentFrame = startFrame;
	}

	public void StopAnimating()
	{
		animating = false;
	}

	public bool IsAnimating()
	{
		return animating;
	}

	public int GetCurrentFrame()
	{
		return currentFrame;
	}

	public int GetStartFrame()
	{
		return startFrame;
	}

	public void SetCurrentFrame(int frame)
	{
		currentFrame = frame;
	}

	public void DrawMid(float x, float y, RenderTransform transform = null)
	{
	}

	public void DrawMid(PhantomPoint mid, bool doClipping = false)
	{
	}
}

// Pulses a sprite's alpha between max and min over the period, on top of its fade level.
public class PhantomSineAlphaModifier
{
	private float periodMs, maxAlpha, minAlpha;

	public PhantomSineAlphaModifier(float periodMs, float maxAlpha, float minAlpha)
	{
		this.periodMs = periodMs;
		this.maxAlpha = maxAlpha;
		this.minAlpha = minAlpha;
	}

	public void Update(PhantomSprite sprite)
	{
		double wave = 0.5 + 0.5 * Math.Cos(2.0 * Math.PI * PhantomUtil.PhantomGetTimeMS() / periodMs);
		sprite.modifierAlpha = (float)(minAlpha + (maxAlpha - minAlpha) * wave);
	}
}
