using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine, a fresh prefs file and a temp copy of src/Plugins.</summary>
public abstract class Fresh : IDisposable
{
	protected readonly string assets = Path.Combine(Path.GetTempPath(), "assets-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();

	protected Fresh()
	{
		Engine.Reset();
		PlayerPrefs.filePath = Path.Combine(assets, "prefs.json");
		CopyFolder(Path.Combine(Repo("src"), "Plugins"), Path.Combine(assets, "Plugins"));
		Application.dataPath = assets;
		Console.SetOut(output);
	}

	/// <summary>What the program printed since the last call.</summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static string Repo(string folder)
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, folder, "Plugins"))) dir = Path.GetDirectoryName(dir);
		return Path.Combine(dir, folder);
	}

	static void CopyFolder(string from, string to)
	{
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
	}

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Directory.Delete(assets, true);
	}
}
