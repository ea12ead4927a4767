/*
 * Converts colours between RGB channels on a 0 to 255 scale and HSL, with hue in degrees and
 * saturation and lightness from 0 to 1. RgbToHsl scales the channels down and takes lightness as
 * the midpoint of the largest and smallest channel. It then picks the hue formula from whichever
 * channel is largest. HslToRgb reverses this with two bounds and a piecewise ramp per channel.
 * Both return unrounded doubles in a tuple and give (0, 0, 0) if an exception is raised.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

/// <summary>
/// Colour conversions.
/// </summary>
internal class ColorConversion
{
	/// <summary>
	/// Converts RGB to HSL.
	/// </summary>
	/// <param name="red">The red value.</param>
	/// <param name="green">The green value.</param>
	/// <param name="blue">The blue value.</param>
	/// <returns>Hue, saturation and lightness.</returns>
	public static Tuple<double, double, double> RgbToHsl(double red, double green, double blue)
	{
		try
		{
			double R = red;
			double G = green;
			double B = blue;

			// Scales each channel to 0..1; for example 255, 0, 0 becomes 1, 0, 0.
			R /= byte.MaxValue;
			G /= byte.MaxValue;
			B /= byte.MaxValue;

			List<double> values = new List<double>() { R, G, B };

			double min, max, l;
			max = values.Max();
			min = values.Min();

			l = (max + min) / 2;

			double s;
			if (min == max)
			{
				s = 0;
			}
			else if (l < 0.5)
			{
				s = (max - min) / (max + min);
			}
			else if (l >= 0.5)
			{
				// For pure red, max 1 and min 0 give l 0.5, so this branch gives s = 1 / (2 - 1 -
				// 0) = 1.
				s = (max - min) / (2.0 - max - min);
			}
			else
			{
				s = 0;
			}

			double h;
			const double C = 60;
			if (min == max)
			{
				h = 0;
			}
			else if (R == max)
			{
				// Red largest: for 255, 0, 128 this gives -0.502, which becomes -30.1 degrees
				// after scaling and is lifted to 329.9 by the wrap below.
				h = (G - B) / (max - min);
			}
			else if (G == max)
			{
				h = 2.0 + (B - R) / (max - min);
			}
			else
			{
				h = 4.0 + (R - G) / (max - min);
			}

			h *= C;
			if (h < 0)
			{
				h += 360;
			}

			return new Tuple<double, double, double>(h, s, l);
		}
		catch { return new Tuple<double, double, double>(0, 0, 0); }
	}

	/// <summary>
	/// Converts HSL to RGB.
	/// </summary>
	/// <param name="hue">The hue.</param>
	/// <param name="saturation">The saturation.</param>
	/// <param name="lightness">The lightness.</param>
	/// <returns>Red, green and blue.</returns>
	public static Tuple<double, double, double> HslToRgb(double hue, double saturation, double lightness)
	{
		try
		{
			double h = hue;
			double s = saturation;
			double l = lightness;

			double R, G, B;
			if (s == 0)
			{
				// Grey case: every channel is lightness times 255, so l 0.5 gives 127.5 each.
				R = l * byte.MaxValue;
				G = R;
				B = R;
			}
			else
			{
				double V2;
				if (l < 0.5)
				{
					V2 = l * (1.0 + s);
				}
				else
				{
					V2 = (l + s) - (l * s);
				}

				// V2 and V1 are the upper and lower bounds of every channel; for l 0.5 and s 1, V2
				// = 1 and V1 = 0.
				double V1 = (2 * l) - V2;

				h /= 360.0;
				double hueR = h + 0.333;
				double hueG = h;
				double hueB = h - 0.333;

				if (hueR < 0)
				{
					hueR += 1;
				}
				else if (hueR > 1)
				{
					hueR -= 1;
				}

				if (hueG < 0)
				{
					hueG += 1;
				}
				else if (hueG > 1)
				{
					hueG -= 1;
				}

				if (hueB < 0)
				{
					hueB += 1;
				}
				else if (hueB > 1)
				{
					hueB -= 1;
				}

				// The ramp rises from V1 to V2 over the first sixth, stays at V2 up to one half,
				// falls back until two thirds, and is V1 after that; G and B repeat the same test.
				if ((6.0 * hueR) < 1.0)
				{
					R = (V1 + ((V2 - V1) * 6.0 * hueR));
				}
				else if ((2.0 * hueR) < 1.0)
				{
					R = V2;
				}
				else if ((3.0 * hueR) < 2)
				{
					R = V1 + ((V2 - V1) * ((0.666 - hueR) * 6.0));
				}
				else
				{
					R = V1;
				}

				R *= byte.MaxValue;

				if ((6.0 * hueG) < 1.0)
				{
					G = (V1 + ((V2 - V1) * 6.0 * hueG));
				}
				else if ((2.0 * hueG) < 1.0)
				{
					G = V2;
				}
				else if ((3.0 * hueG) < 2)
				{
					G = V1 + ((V2 - V1) * ((0.666 - hueG) * 6.0));
				}
				else
				{
					G = V1;
				}

				G *= byte.MaxValue;

				if ((6.0 * hueB) < 1.0)
				{
					B = (V1 + ((V2 - V1) * 6.0 * hueB));
				}
				else if ((2.0 * hueB) < 1.0)
				{
					B = V2;
				}
				else if ((3.0 * hueB) < 2)
				{
					B = (V1 + ((V2 - V1) * ((0.666 - hueB) * 6.0)));
				}
				else
				{
					B = V1;
				}

				B *= byte.MaxValue;
			}

			return new Tuple<double, double, double>(R, G, B);
		}
		catch { return new Tuple<double, double, double>(0, 0, 0); }
	}

	/// <summary>
	/// Returns the colour unchanged.
	/// </summary>
	/// <param name="color">The colour.</param>
	/// <param name="amount">Unused.</param>
	public static Color PassThrough(Color color, double amount = 0)
	{
		return color;
	}
}
