// Stand-in for the community HSBColor helper: a colour as hue, saturation and brightness (each 0 to
// 1) with alpha, converted to and from RGB.
using UnityEngine;

public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public static HSBColor FromColor(Color colour)
	{
		float max = Mathf.Max(colour.r, Mathf.Max(colour.g, colour.b));
		float min = Mathf.Min(colour.r, Mathf.Min(colour.g, colour.b));
		float delta = max - min;
		float hue = 0f;
		if (delta > 0f)
		{
			if (max == colour.r)
			{
				hue = (colour.g - colour.b) / delta;
			}
			else if (max == colour.g)
			{
				hue = (colour.b - colour.r) / delta + 2f;
			}
			else
			{
				hue = (colour.r - colour.g) / delta + 4f;
			}
		}
		return new HSBColor(Mathf.Repeat(hue / 6f, 1f), max > 0f ? delta / max : 0f, max, colour.a);
	}

	public Color ToColor()
	{
		float sector = Mathf.Repeat(h, 1f) * 6f;
		int i = Mathf.FloorToInt(sector) % 6;
		float f = sector - Mathf.FloorToInt(sector);
		float p = b * (1f - s);
		float q = b * (1f - s * f);
		float t = b * (1f - s * (1f - f));
		switch (i)
		{
			case 0: return new Color(b, t, p, a);
			case 1: return new Color(q, b, p, a);
			case 2: return new Color(p, b, t, a);
			case 3: return new Color(p, q, b, a);
			case 4: return new Color(t, p, b, a);
			default: return new Color(b, p, q, a);
		}
	}
}
