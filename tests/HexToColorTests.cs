/*
 * Checks hexToColor on a loader component: six hex digits, bare or after 0x or #, give an opaque
 * color, two more digits set alpha, and four digits throw.
 */
using System;
using UnityEngine;
using Xunit;

// Engine state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HexToColorTests
{
	[Fact]
	public void ReadsSixOrEightDigitsWithOrWithoutPrefix()
	{
		LevelLoaderV2 loader = new GameObject("Loader").AddComponent<LevelLoaderV2>();
		Color orange = new Color32(255, 128, 0, 255);
		Assert.Equal(orange, loader.hexToColor("FF8000"));
		Assert.Equal(orange, loader.hexToColor("0xFF8000"));
		Assert.Equal(orange, loader.hexToColor("#FF8000"));
		// Hex 40 is 64, the alpha byte.
		Assert.Equal((Color)new Color32(255, 128, 0, 64), loader.hexToColor("#FF800040"));
		Assert.Throws<ArgumentOutOfRangeException>(() => loader.hexToColor("FF80"));
	}
}
