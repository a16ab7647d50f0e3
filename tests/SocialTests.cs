using UnityEngine;
using Xunit;

public class SocialTests
{
	static GameRule Rule()
	{
		if (GameRule.instance == null)
			EngineLoop.CreateSceneObject("GameRule");
		return GameRule.instance;
	}

	// The small guild flag widget, as the raid ranking makes it.
	static PortraitIconAsGuildFlagSmall Flag()
	{
		return Object.Instantiate(ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsGuildFlagSmall).GetComponent<PortraitIconAsGuildFlagSmall>());
	}

	// Mark table rows: 1 mark_a/edge_a/FF0000, 2 mark_b/edge_b/00FF00, 3 mark_c/edge_c/0000FF. A value
	// is row << 6 | colour row; a half the server did not send (0 or less) shows the first row.
	[Theory]
	[InlineData(1 << 6 | 2, 3 << 6 | 1, 1 << 6 | 2, 3 << 6 | 1)]
	[InlineData(3 << 6 | 3, 2 << 6 | 1, 3 << 6 | 3, 2 << 6 | 1)]
	[InlineData(0, 2 << 6 | 3, 1 << 6 | 1, 2 << 6 | 3)]
	[InlineData(1 << 6 | 2, -1, 1 << 6 | 2, 1 << 6 | 1)]
	public void GuildMarkFromTheServerPacksBackForSending(short panel, short logo, short sentPanel, short sentLogo)
	{
		PortraitIconAsGuildFlagSmall flag = Flag();

		flag.UpdateGuildMark(Rule().ParsingGuildMark(panel, logo));

		Assert.Equal(new short[] { sentPanel, sentLogo }, flag.GetMarkdServerData());
	}

	[Fact]
	public void GuildMarkNotInTheTableIsNotSent()
	{
		PortraitIconAsGuildFlagSmall flag = Flag();

		flag.UpdateGuildMark(new string[] { "mark_a", "FF0000", "edge_x", "00FF00" });

		Assert.Null(flag.GetMarkdServerData());
	}
}
