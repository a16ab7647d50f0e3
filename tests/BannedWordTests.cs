using Xunit;

// The English list (darn; heck, which chat leaves alone; s.o.b) applies whatever the game language;
// the Japanese list (ばか) is added, the game's language being Japanese.
public class BannedWordTests
{
	[Theory]
	[InlineData("oh darn it", true, "darn")]
	[InlineData("What the HECK", true, "heck")]
	[InlineData("darned socks", false, "")]
	[InlineData("all fine", false, "")]
	[InlineData("you s.o.b", true, "s.o.b")]
	[InlineData("sxoxb", false, "")]
	[InlineData("おまえはばかだ", true, "ばか")]
	public void BannedWordIsFoundAsAWholeWord(string message, bool found, string word)
	{
		string bannedWord;

		Assert.Equal(found, BannedStringTableManager.IsHaveBannedString(message, out bannedWord));
		Assert.Equal(word, bannedWord);
	}

	[Theory]
	[InlineData("Darn, darn it", "****, **** it")]
	[InlineData("what the heck", "what the heck")]
	[InlineData("darned", "darned")]
	[InlineData("おまえはばかだ", "おまえは**だ")]
	public void ChatFilterMasksBannedWords(string message, string expected)
	{
		Assert.Equal(expected, BannedStringTableManager.FilterByBannedAsLanguage(message));
	}
}
