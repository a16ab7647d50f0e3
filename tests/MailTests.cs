/*
 * Opens the mail window from the lobby and checks how it pages the mail list and claims all mail.
 * The replies come from the test server as JSON built by Mails. OpenMail clears MailManager before
 * opening, and every test clears it again in finally along with Game.Reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MailTests
{
	// Presses a button by its object's name, whatever the button script.
	internal static void Press(Component window, string button)
	{
		// First throws InvalidOperationException when no object has that name, so a missing button
		// fails the test here.
		GameObject go = window.GetComponentsInChildren<Transform>(true).First(t => t.name == button).gameObject;
		UIEventListener.Get(go).onClick(go);
	}

	static string Mails(int from, int count)
	{
		// Builds a JSON array of count mails with ids from, from + 1 and so on, all of kind 0; for
		// example, Mails(1, 3) gives ids 1, 2 and 3.
		return "[" + string.Join(",", Enumerable.Range(from, count).Select(idx => "{\"mail_idx\":" + idx + ",\"m_kind\":0}")) + "]";
	}

	static MailGUI OpenMail()
	{
		TutorialTests.Lobby();
		MailManager.instance.Clear();
		Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiMailButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.Mail));
		return GUIManager.instance.GetWindow(WindowType.Mail) as MailGUI;
	}

	[Fact]
	public void MailWindowListsTheTabsMailPageByPage()
	{
		MailGUI mail = OpenMail();
		try
		{
			UIScrollView2 list = mail.GetComponentInChildren<UIScrollView2>(true);

			// The first page is asked for with mail_idx -1 and 20 mails.
			Assert.Contains("\"m_kind\":0,\"mail_idx\":-1,\"count_of_list\":20", Server.Sent("GET_MAIL_LIST"));
			Assert.True(Server.Reply("GET_MAIL_LIST", "{\"ERROR\":0,\"mails\":" + Mails(1, 20) + "}"));
			Assert.Equal(20, list.totalCount);

			list.onDragFinished();
			// A finished drag asks for the next page after the last id held, 20.
			Assert.Contains("\"m_kind\":0,\"mail_idx\":20,", Server.Sent("GET_MAIL_LIST"));
			Assert.True(Server.Reply("GET_MAIL_LIST", "{\"ERROR\":0,\"mails\":" + Mails(21, 1) + "}"));

			// Mails of kind 0 are kept in the Friendpoint box, which now holds the 20 mails plus
			// one more.
			Assert.Equal(21, MailManager.instance.GetMailBox(MailKind.Friendpoint).count);
			Assert.Equal(21, list.totalCount);
		}
		finally
		{
			MailManager.instance.Clear();
			Game.Reset();
		}
	}

	// A mail the server could not give stays in the box; the others leave it.
	[Fact]
	public void ReceiveAllTakesEveryMailOfTheBoxButThoseThatFailed()
	{
		MailGUI mail = OpenMail();
		try
		{
			Assert.True(Server.Reply("GET_MAIL_LIST", "{\"ERROR\":0,\"mails\":" + Mails(1, 3) + "}"));

			Press(mail, "uiGetAllButton");
			Assert.Contains("\"read_list\":[1,2,3]", Server.Sent("READ_MAIL_ALL"));
			Assert.True(Server.Reply("READ_MAIL_ALL", "{\"ERROR\":0,\"error_list\":[{\"mail_idx\":2,\"error_code\":1}]}"));

			// Only mail 2, listed in error_list, stays; mails 1 and 3 are removed, and the list
			// shrinks to one row.
			Assert.Equal(new long[] { 2 }, MailManager.instance.GetMailBox(MailKind.Friendpoint).mails.Select(m => m.mail_idx));
			Assert.Equal(1, mail.GetComponentInChildren<UIScrollView2>(true).totalCount);
		}
		finally
		{
			MailManager.instance.Clear();
			Game.Reset();
		}
	}
}
