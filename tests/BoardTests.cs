/*
 * Opens a dungeon's board in the lobby, answers its server requests with fixed JSON, and checks
 * the rows it shows and the like and delete requests they send. Rows are read again after each
 * reply because the page rebuilds them.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class BoardTests
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	static BoardListItem[] Rows(BoardTabPage page)
	{
		// The page keeps inactive row objects as children, so only active ones count as shown
		// posts.
		return System.Array.FindAll(page.GetComponentsInChildren<BoardListItem>(), row => row.gameObject.activeSelf);
	}

	static void Press(Component owner, string field)
	{
		// The named field is read by reflection, including non-public fields, and its click
		// handler is invoked directly.
		GameObject go = ((Component)owner.GetType().GetField(field, Any).GetValue(owner)).gameObject;
		UIEventListener.Get(go).onClick(go);
	}

	[Fact]
	public void DungeonBoardShowsItsPostsAndTakesLikesAndDeletes()
	{
		Wire.Lobby();
		long me = LordUserManager.instance.lordData.lordID;
		try
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonBoard);
			DungeonBoardGUI board = GUIManager.instance.GetWindow(WindowType.DungeonBoard) as DungeonBoardGUI;
			board.SetDungeonBoardData(RegionDataManager.GetData(0xA2), DungeonDataManager.GetData(0xA2010));
			board.OpenWindow();
			BoardTabPage page = board.GetComponentInChildren<BoardTabPage>();

			Assert.Contains("\"dg_code\":\"a2010\"", Server.Sent("READ_DUNGEON_BOARD"));
			// The reply holds two posts. Post 12 has this lord's id, so only its row offers a
			// delete button.
			Assert.True(Server.Reply("READ_DUNGEON_BOARD", "{\"CMD\":\"READ_DUNGEON_BOARD\",\"ERROR\":0,\"board_list\":["
				+ "{\"idx\":11,\"like\":2,\"lord_idx\":5,\"nick_name\":\"alice\",\"content\":\"go left\"},"
				+ "{\"idx\":12,\"like\":0,\"lord_idx\":" + me + ",\"nick_name\":\"me\",\"content\":\"mine\"}]}"));

			BoardListItem[] rows = Rows(page);
			Assert.Equal(2, rows.Length);
			// The lord's own post is expected in the first row even though the reply lists it
			// second.
			Assert.Equal("mine", Wire.Field<UILabel>(rows[0], "uiContent").text);
			Assert.True(Wire.Field<UIButton>(rows[0], "uiDeleteButton").gameObject.activeSelf);
			Assert.False(Wire.Field<UIButton>(rows[1], "uiDeleteButton").gameObject.activeSelf);

			// Row 1 is the post with idx 11, so the like request carries board_idx 11.
			Press(rows[1], "uiLikeButton");
			Assert.Contains("\"board_idx\":11", Server.Sent("LIKEIT_DUNGEON_BOARD"));
			Assert.True(Server.Reply("LIKEIT_DUNGEON_BOARD", "{\"CMD\":\"LIKEIT_DUNGEON_BOARD\",\"ERROR\":0,\"board_list\":[{\"idx\":11,\"like\":3,\"lord_idx\":5,\"nick_name\":\"alice\",\"content\":\"go left\"}]}"));
			// The like reply carries the post with its new count of 3, which the row then shows.
			Assert.Equal("3", Wire.Field<UILabel>(Rows(page)[1], "uiLikeCount").text);

			Press(Rows(page)[0], "uiDeleteButton");
			Assert.Contains("\"board_idx\":12", Server.Sent("DEL_DUNGEON_BOARD"));
			Assert.True(Server.Reply("DEL_DUNGEON_BOARD", "{\"CMD\":\"DEL_DUNGEON_BOARD\",\"ERROR\":0}"));
			rows = Rows(page);
			// After the delete reply for post 12, only the other author's row remains.
			Assert.Single(rows);
			Assert.Equal("alice", Wire.Field<UILabel>(rows[0], "uiNickName").text);
		}
		finally
		{
			// The board content manager is shared, so its posts are cleared for later tests.
			DungeonBoardContentManager.instance.Clear();
			Game.Reset();
		}
	}
}
