using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTests
{
	[Fact]
	public void SetHighScoreKeepsTheHigherScoreAndSaysWhetherItStored()
	{
		StandIn.Clear();
		MasterGameManager master = new GameObject("GameManager").AddComponent<MasterGameManager>();
		Assert.True(master.SetHighScore(5));
		Assert.True(master.SetHighScore(5));
		Assert.False(master.SetHighScore(4));
		master.CleanPlayerPrefs();
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
	}
}
