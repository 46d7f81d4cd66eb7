// Stand-in for the maker's framework: points, rectangles, colours, lists and utilities.
// Coordinates are fractions of the screen, x to the right and y downwards.
using System.Collections.Generic;
using UnityEngine;

public struct PhantomPoint
{
	public float x, y;

	public PhantomPoint(float x, float y)
	{
		this.x = x;
		this.y = y;
	}

	public static implicit operator Vector2(PhantomPoint p)
	{
		return new Vector2(p.x, p.y);
	}
}

public struct PhantomRect
{
	public float x, y, w, h;

	public PhantomRect(float x, float y, float w, float h)
	{
		this.x = x;
		this.y = y;
		this.w = w;
		this.h = h;
	}

	public bool Contains(PhantomPoint p)
	{
		return p.x >= x && p.x <= x + w && p.y >= y && p.y <= y + h;
	}
}

public struct PhantomColor
{
	public float r, g, b, a;

	public PhantomColor(float r, float g, float b, float a)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
}

public class PhantomArrayList<T>
{
	private List<T> items = new List<T>();

	public int Size()
	{
		return items.Count;
	}

	public T this[int index]
	{
		get { return items[index]; }
	}

	public void PushBack(T item)
	{
		items.Add(item);
	}

	public void PushFront(T item)
	{
		items.Insert(0, item);
	}

	public void Clear()
	{
		items.Clear();
	}
}

public class PhantomUtil
{
	// The game clock, in ms.
	public static float PhantomGetTimeMS()
	{
		return (float)Engine.TimeMs;
	}

	public static PhantomPoint GetCurrentMouseCoord()
	{
		return new PhantomPoint(Input.mousePosition.x / Screen.width, 1f - Input.mousePosition.y / Screen.height);
	}

	public static bool IsPointInRect(PhantomPoint p, PhantomRect r)
	{
		return r.Contains(p);
	}

	public static PhantomRect CreateRectFromCenterCoord(float centerX, float centerY, float w, float h)
	{
		return new PhantomRect(centerX - w / 2f, centerY - h / 2f, w, h);
	}
}

public class StringConverter
{
	public static string ToString(int value)
	{
		return value.ToString();
	}
}

public class Util
{
	public static string Md5Sum(string s)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}
}
