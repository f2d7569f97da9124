using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

// Opens a scene of the example's, as the program does, and keeps what the scripts print.
static class Play
{
	public static StringWriter Output = new StringWriter();

	// The last test's scene is destroyed first, so what it prints then is not kept.
	public static void Open(string scene)
	{
		SceneManager.objects.ForEach(g => g.SendMessage("OnDestroy"));
		SceneManager.objects.Clear();
		Output = new StringWriter();
		Console.SetOut(Output);
		Program.Open(scene);
	}

	public static void Frame() => SceneManager.RunFrame(0.05f);

	// The printed lines that start with prefix.
	public static string[] Printed(string prefix) =>
		Output.ToString().Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Trim()).ToArray();
}
