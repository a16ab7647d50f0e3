using System;
using System.IO;
using Xunit;

public class TableTests
{
	// Finds data/ from the current directory, as the game does when it starts in its own folder.
	static T LoadFrom<T>(string folder, string name) where T : UnityEngine.Object
	{
		string saved = ResourceManager.dataPath;
		string savedDirectory = Directory.GetCurrentDirectory();
		try
		{
			// With no data path the bundle path resolves from the current directory.
			ResourceManager.dataPath = null;
			Directory.SetCurrentDirectory(folder);
			return ResourceManager.LoadResourceFromAssetBundle<T>(ResourceManager.GetAssetBundlePath("/Resources/datatable", name, false), name);
		}
		finally
		{
			// Both the directory and the data path are restored even when loading throws.
			Directory.SetCurrentDirectory(savedDirectory);
			ResourceManager.dataPath = saved;
		}
	}

	static string NewGameFolder(string table, params string[] lines)
	{
		// A fresh folder per call keeps repeated or parallel runs apart; the caller deletes it.
		string root = Path.Combine(Path.GetTempPath(), "game-table-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(root, "data", "datatable"));
		// A null table leaves the datatable folder empty.
		if (table != null)
			File.WriteAllLines(Path.Combine(root, "data", "datatable", table + ".csv"), lines);
		return root;
	}

	[Fact]
	public void TableFillsFromItsCsvSkippingLinesThatAreNotRows()
	{
		// Four lines give two rows: the header and the blank line are not rows.
		string root = NewGameFolder("scoretable", "standard,kill,overkill,onekill,lord,t1,t2,t3,t4,turn", "100,10,20,30,40,5,15,25,35,0.05", "", "200,1,2,3,4,5,6,7,8,0.5");
		try
		{
			ScoreTableManager table = LoadFrom<ScoreTableManager>(root, "scoretable");

			Assert.Equal(2, table.data.Length);
			Assert.Equal(100, table.data[0].standard);
			Assert.Equal(35, table.data[0].tactics4Score);
			Assert.Equal(0.5f, table.data[1].turn);
		}
		finally
		{
			Directory.Delete(root, true);
		}
	}

	// The game runs in Japanese here; only the Korean comment table exists.
	[Fact]
	public void LanguageTableThatIsMissingFallsBackToKorean()
	{
		Comment comment = CommentManager.GetDataAtid(101);

		Assert.NotNull(comment);
		Assert.Equal("hello", comment.creatureComment);
	}
}
