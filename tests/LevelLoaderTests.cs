/*
 * Loads the LevelLoader scene and checks the level count, the log line and where each spawned
 * group and its children land, on an even and a five-cell grid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class LevelLoaderTests
{
	/// <summary>
	/// Each object with a MoveTask becomes its position, a colon, then its children's positions.
	/// </summary>
	static string[] Groups() => SceneManager.objects.Where(g => g.GetComponent<MoveTask>() != null)
		.Select(g => g.transform.position + ":" + string.Join(" ", g.transform.Cast<Transform>().Select(c => c.position))).ToArray();

	[Fact]
	public void LoadsEveryLevelAndSpawnsBothGroupsOfTheIndexOnAnEvenGrid()
	{
		Play.Open("LevelLoader:1");
		Assert.Equal(2, Object.FindObjectOfType<LevelLoader>().levels.Count);
		Assert.Contains("2 adet level yüklendi.", Play.Output.ToString());
		Assert.Equal(new[] {
			"(-0.55, 0, 0.55):(-0.55, 0, 0.55) (-0.55, 0, 1.65)",
			"(0.55, 0, -1.65):(0.55, 0, -1.65) (1.65, 0, -0.55)" }, Groups());
	}

	[Fact]
	public void AnOddGridHasNoHalfCellShift()
	{
		// Five cells put the spots on multiples of 1.1, without the 0.55 offsets seen above.
		SceneManager.build = scene => {
			Program.Build(scene);
			Object.FindObjectOfType<GridManager>().gridCount = 5;
		};
		SceneManager.LoadScene("LevelLoader:0");
		Play.Frame();
		Assert.Equal(new[] {
			"(-2.2, 0, -2.2):(-2.2, 0, -2.2) (-1.1, 0, -2.2)",
			"(1.1, 0, 1.1):(1.1, 0, 1.1) (1.1, 1.1, 1.1)" }, Groups());
	}
}
