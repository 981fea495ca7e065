/*
 * Checks the UTILS helpers with worked values: time, standard deviation, color conversions and
 * angle differences.
 */
using System;
using UnityEngine;
using Xunit;

public class UtilsTests {
	static void AssertColor(float r, float g, float b, Color c) {
		Assert.Equal(new[] { r, g, b }, new[] { c.r, c.g, c.b });
	}

	[Fact]
	public void HelpersCompute() {
		Time.fixedTime = 1.2347f;
		// 1.2347 s must come out as 1235 ms.
		Assert.Equal(1235, UTILS.getMS());
		long now = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
		Assert.InRange(UTILS.getRealWorldTimeMS(), now, now + 1000);
		// The mean is 2 and both values lie 2 away from it, so the population deviation is 2, not
		// the sample deviation of about 2.83.
		Assert.Equal(2f, UTILS.StdDev(new[] { 0f, 4f }));
		AssertColor(0, 1, 1, UTILS.HSVToRGB(0.5f, 1, 1));
		UTILS.RGBToHSV(new Color(1, 0, 0.5f, 1), out float h, out float s, out float v);
		// Red 1 with blue 0.5 lies at 330 degrees, which is 11/12 of the hue circle.
		Assert.Equal(11 / 12f, h, 4);
		Assert.Equal(1f, s);
		Assert.Equal(1f, v);
		Assert.Equal(0.3f, UTILS.cloneWithAlpha(Color.black, 0.3f).a);
		// From 350 to 10 crosses 0, so the difference is +20, not -340.
		Assert.Equal(20f, UTILS.eulerDeltaFixed(350, 10));
		Assert.Equal(180f, UTILS.eulerDeltaFixed(-90, 90));
		Assert.Equal(-20f, UTILS.eulerDelta(10, 350));
	}

	[Fact]
	public void HsvIsGreyWithoutSaturationAndHueWraps() {
		AssertColor(0.4f, 0.4f, 0.4f, UTILS.HSVToRGB(0.7f, 0, 0.4f));
		AssertColor(1, 0, 0, UTILS.HSVToRGB(1, 1, 1));
		// A hue of -1/6 wraps to 5/6, which is magenta.
		AssertColor(1, 0, 1, UTILS.HSVToRGB(-1 / 6f, 1, 1));
	}

	[Fact]
	public void StdDevOfNothingIsNaN() {
		Assert.True(float.IsNaN(UTILS.StdDev(new float[0])));
	}
}
