using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a new scene of the example's, with its own saved-data file and tips off.</summary>
public abstract class SceneTest
{
	protected readonly Session session;

	protected SceneTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), GetType().Name + ".save.json");
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.Reload();
		SettingData.Instance.tipEnable = 0;
		Random.seed = 1;
		session = new Session();
	}

	protected void Run(params string[] lines)
	{
		foreach (var line in lines) session.Run(line);
	}

	protected static GameData Game { get { return DataClass.Instance.gameData; } }
	protected static UserData User { get { return DataClass.Instance.userData; } }
}
