using System;
using System.Collections.Generic;
using System.Linq;

internal class ColorConversion
{
	/// <summary>
	/// Inputs are 0–255 channel values. Returns (hue in degrees 0–360, saturation 0–1, lightness
	/// 0–1). Example: (255, 0, 128) gives hue about 330, saturation 1 and lightness 0.5.
	/// </summary>
	public static Tuple<double, double, double> RgbToHsl(double r, double g, double b)
	{
		try
		{
			double r1 = r;
			double g1 = g;
			double b1 = b;

			r1 = r1 / byte.MaxValue; //Red color, as a fraction of 255.
			g1 = g1 / byte.MaxValue; //Green color, as a fraction of 255.
			b1 = b1 / byte.MaxValue; //Blue color, as a fraction of 255.

			//Color Value: Equals the largest component of the color when represented in RGB space.
			List<double> values = new List<double>() { r1, g1, b1 };

			//Max and min.
			double valueMax = values.Max(); //Color value.
			double valueMin = values.Min(); //Color value.

			//Lightness: The mean value between the highest and lowest components of the color when represented in RGB space.
			double lightness = (valueMax + valueMin) / 2;

			//Saturation: Intensity of the color. A completely unsaturated color is gray, while a fully saturated color is as bright and vibrant as possible.
			double saturation;
			double temp;
			// Grey input has max equal to min, so both saturation formulas would divide by zero.
			// Saturation is therefore set to 0 first.
			if (valueMin == valueMax)
			{
				saturation = 0;
			}
			else if (lightness < 0.5)
			{
				temp = valueMax - valueMin; //Temporal.
				saturation = temp / (valueMax + valueMin);
			}
			else if (lightness >= 0.5)
			{
				temp = valueMax - valueMin; //Temporal.
				saturation = temp / (2 - valueMax - valueMin);
			}
			else
			{
				saturation = 0;
			}

			//Hue: Determines whether the color is red, green, blue, or some combination of those values.
			double hue;
			// Grey has no defined hue, so 0 is used and the divisions by (max - min) below are
			// never reached.
			if (valueMin == valueMax)
			{
				hue = 0;
			}
			else if (r1 == valueMax)
			{
				hue = (g1 - b1) / (valueMax - valueMin);
			}
			else if (g1 == valueMax)
			{
				hue = 2.0 + (b1 - r1) / (valueMax - valueMin);
			}
			else
			{
				hue = 4.0 + (r1 - g1) / (valueMax - valueMin);
			}
			hue = hue * 60;
			// A red-dominant colour with blue above green gives a negative hue, e.g. -30 for (255,
			// 0, 128). Adding 360 keeps it in 0–360.
			if (hue < 0)
			{
				hue += 360;
			}

			return new Tuple<double, double, double>(hue, saturation, lightness);
		}
		catch
		{
			return new Tuple<double, double, double>(0, 0, 0);
		}
	}

	/// <summary>
	/// Inverse of RgbToHsl: hue in degrees, saturation and lightness 0–1. Returns channels scaled
	/// to 0–255 as unrounded doubles. Example: (0, 1, 0.5) gives (255, 0, 0).
	/// </summary>
	public static Tuple<double, double, double> HslToRgb(double hue, double saturation, double lightness)
	{
		try
		{
			double depth = byte.MaxValue;

			double h = hue;
			double s = saturation;
			double l = lightness;

			double rr;
			double gg;
			double bb;

			// Zero saturation is grey, so every channel equals lightness times 255.
			if (s == 0)
			{
				rr = l * depth;
				gg = rr;
				bb = rr;
			}
			else
			{
				double var_2;
				if (l < 0.5)
					var_2 = l * (1 + s);
				else
					var_2 = (l + s) - (s * l);

				double var_1 = 2 * l - var_2;

				h = h / 360;

				double hueR = h + 0.333;
				double hueG = h;
				double hueB = h - 0.333;

				// Each channel hue is wrapped once into 0–1. One step is enough because h/360 ±
				// 0.333 stays within -0.333..1.333 for hue in 0–360.
				if (hueR < 0)
					hueR += 1;
				else if (hueR > 1)
					hueR -= 1;

				if (hueG < 0)
					hueG += 1;
				else if (hueG > 1)
					hueG -= 1;

				if (hueB < 0)
					hueB += 1;
				else if (hueB > 1)
					hueB -= 1;

				// Piecewise ramp: it rises over the first sixth, holds var_2 up to one half, falls
				// until two thirds, then stays at var_1.
				if ((6 * hueR) < 1)
				{
					rr = (var_1 + (var_2 - var_1) * 6 * hueR);
				}
				else if ((2 * hueR) < 1)
				{
					rr = var_2;
				}
				else if ((3 * hueR) < 2)
				{
					rr = var_1 + (var_2 - var_1) * ((0.666) - hueR) * 6;
				}
				else
				{
					rr = var_1;
				}
				rr = rr * depth;

				if ((6 * hueG) < 1)
				{
					gg = (var_1 + (var_2 - var_1) * 6 * hueG);
				}
				else if ((2 * hueG) < 1)
				{
					gg = var_2;
				}
				else if ((3 * hueG) < 2)
				{
					gg = var_1 + (var_2 - var_1) * ((0.666) - hueG) * 6;
				}
				else
				{
					gg = var_1;
				}
				gg = gg * depth;

				if ((6 * hueB) < 1)
				{
					bb = (var_1 + (var_2 - var_1) * 6 * hueB);
				}
				else if ((2 * hueB) < 1)
				{
					bb = var_2;
				}
				else if ((3 * hueB) < 2)
				{
					bb = var_1 + (var_2 - var_1) * ((0.666) - hueB) * 6;
				}
				else
				{
					bb = var_1;
				}
				bb = bb * depth;

			}

			return new Tuple<double, double, double>(rr, gg, bb);
		}
		catch
		{
			return new Tuple<double, double, double>(0, 0, 0);
		}
	}

	/// <summary>
	/// Returns the given color unchanged.
	/// </summary>
	public static System.Drawing.Color PassThrough(System.Drawing.Color color, double amount = 0)
	{
		return color;
	}
}
