using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new launch of the game: the engine has quit the last one, the statistics
/// file is new and loaded, and the device is on line.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Application.Quit();
		File.Delete(Path.Combine(Application.persistentDataPath, "ApplicationStatistics.db"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ApplicationStatistics.Init();
		FlurryBinding.events.Clear();
	}

	protected static Dictionary<string, string> LastEvent(string id)
	{
		return FlurryBinding.events.Last(e => e.Key == id).Value;
	}

	protected static int EventCount(string id)
	{
		return FlurryBinding.events.Count(e => e.Key == id);
	}
}
