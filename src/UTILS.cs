/*
 * Static helpers for millisecond time, a population standard deviation, HSV/RGB colour conversion
 * in the 0..1 range and the unsigned gap between two Euler angles. The class cannot be
 * instantiated and holds no state.
 */
using UnityEngine;
using System;

public sealed class UTILS
{
    private UTILS()
    {
		//Does nothing
    }

	public static void nothing(){ }

	public static long getMS(){
		// Time.fixedTime is in seconds, so 1.234 s becomes 1234 ms; this is game time at the fixed
		// step, not wall time.
		return (long)Mathf.Round( Time.fixedTime * 1000 );//Get us back into ms
	}

	public static long getRealWorldTimeMS(){
		// Local wall-clock time: ticks are 100 ns units, so the division yields milliseconds on
		// the DateTime scale.
		return (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond);
	}

	/// <summary>
	/// Returns the root of the mean squared distance from the mean, e.g. {0,4} gives mean 2 and
	/// result 2. An empty array gives NaN.
	/// </summary>
	public static float StdDev(float[] array){
		float total = 0;
		float mean = 0;
		foreach(float f in array){
			total = total + f;
		}
		mean = total / array.Length;
		// total is reused for the sum of squared deviations; dividing by Length, not Length-1,
		// gives the population value.
		total = 0;
		foreach(float f in array){
			total = total + (f-mean)*(f-mean);
		}
		return Mathf.Sqrt(total / array.Length);
	}

	public static Color cloneWithAlpha(Color c, float a){
		return new Color(c.r, c.g, c.b,a);
	}

	public static Color HSVToRGB(float H,float S,float V) {
		return HSVToRGB(H, S, V, 1);
	}

	public static Color HSVToRGB(float H,float S,float V, float alpha) {
		if (S == 0) {
			return new Color(V,V,V,alpha);
		}

		if (V == 0) {
			return new Color(0,0,0,alpha);
		}

		Color tempcolor = Color.black;
		tempcolor.a = alpha;
		float f,p,q,t;
		float i;

		// H in 0..1 maps to six hue sectors; i is the sector and f the position inside it. E.g.
		// H=0.5, S=1, V=1 gives h=3, f=0, p=0, q=1, t=0, and case 4 yields cyan (0,1,1).
		float h = H*6;
		i = Mathf.FloorToInt(h);
		f = h - i;
		p = V*(1.0f-S);
		q = V*(1.0f-S*f);
		t = V*(1.0f-S*(1.0f-f));

		switch((int)(i+1)) {
			case(0):
				tempcolor.r = V;
				tempcolor.g = p;
				tempcolor.b = q;
				break;
			case(1):
				tempcolor.r = V;
				tempcolor.g = t;
				tempcolor.b = p;
				break;
			case(2):
				tempcolor.r = q;
				tempcolor.g = V;
				tempcolor.b = p;
				break;
			case(3):
				tempcolor.r = p;
				tempcolor.g = V;
				tempcolor.b = t;
				break;
			case(4):
				tempcolor.r = p;
				tempcolor.g = q;
				tempcolor.b = V;
				break;
			case(5):
				tempcolor.r = t;
				tempcolor.g = p;
				tempcolor.b = V;
				break;
			case(6):
				tempcolor.r = V;
				tempcolor.g = p;
				tempcolor.b = q;
				break;
			case(7):
				tempcolor.r = V;
				tempcolor.g = t;
				tempcolor.b = p;
				break;
		}

		tempcolor.r = Mathf.Clamp(tempcolor.r,0,1);
		tempcolor.g = Mathf.Clamp(tempcolor.g,0,1);
		tempcolor.b = Mathf.Clamp(tempcolor.b,0,1);
		return tempcolor;
	}

	public static void RGBToHSV(Color rgbColor,out float H,out float S,out float V) {
		// The largest channel picks the sector start: 4 for blue, 2 for green, 0 for red. Ties
		// fall to green over blue and to red over the others.
		if(rgbColor.b > rgbColor.g && rgbColor.b > rgbColor.r) {
			RGBToHSVHelper(4 , rgbColor.b , rgbColor.r , rgbColor.g , out H , out S , out V );
		}
		else if(rgbColor.g > rgbColor.r) {
			RGBToHSVHelper(2 , rgbColor.g , rgbColor.b , rgbColor.r , out H , out S , out V );
		}
		else {
			RGBToHSVHelper(0 , rgbColor.r , rgbColor.g , rgbColor.b , out H , out S , out V );
		}
	}

	private static void RGBToHSVHelper(float offset,float dominantcolor,float colorone,float colortwo,out float H,out float S,out float V) {
		V = dominantcolor;
		if(V != 0) {
			float small = 0;
			if(colorone > colortwo) {
				small = colortwo;
			}
			else {
				small = colorone;
			}
			float diff = V - small;//diff = dominantcolor - small
			if(diff != 0) {
				S = diff / V;
				// Hue is the offset plus the signed spread of the other two channels. E.g.
				// (1,0,0.5): red dominates, diff=1, H=(0-0.5)/6=-0.083, then +1 gives 0.917.
				H = offset + ((colorone - colortwo)/diff);
			}
			else {
				S = 0;
				H = offset + (colorone - colortwo);
			}
			H = H / 6;
			if(H < 0) {
				H = H + 1;
			}
		}
		else {
			S = 0;
			H = 0;
		}
	}

	[System.Obsolete]
	public static float eulerDelta(float before, float after){
		float d = after - before;
		return d > 180 ? d - 360 : d;
	}

	public static float eulerDeltaFixed(float before, float after){
		// Adding 360 keeps the sum positive before the modulo, and results over 180 are folded
		// back: before=10, after=350 gives 340, then 20, the same as 350 to 10. The sign of the
		// turn is lost.
		float d = normalizeEuler(after+360-normalizeEuler(before));
		return (d > 180) ? 360 - d : d;
	}

	private static float normalizeEuler(float f){
		return (f % 360 + 360) % 360;
	}
			
}
