using System.Collections.Generic;

/// <summary>
/// Keeps the mail boxes of the lord, one per mail kind, with the flags that drive the new-mail and
/// expiring-mail marks of the lobby.
/// </summary>
public class MailManager
{
	/// <summary>
	/// One mail box: its mails and its marks.
	/// </summary>
	public class MailBox
	{
		private MailKind _kind;
		private List<Mail> _mails = new List<Mail>();

		public MailBox(MailKind kind)
		{
			_kind = kind;
		}

		public MailKind kind { get { return _kind; } }
		public List<Mail> mails { get { return _mails; } }
		public int count { get { return _mails.Count; } }

		public bool isShowNewMailMark { get; set; }
		public bool isShowExpiredMail { get; set; }

		public void Clear()
		{
			_mails.Clear();
			isShowNewMailMark = false;
			isShowExpiredMail = false;
		}
	}

	private static readonly MailManager _instance = new MailManager();
	public static MailManager instance
	{
		get { return _instance; }
	}

	private MailBox[] mailBoxes = new MailBox[(int)MailKind.Count];

	private MailManager()
	{
		for (int i = 0; i < mailBoxes.Length; ++i)
		{
			mailBoxes[i] = new MailBox((MailKind)i);
		}
	}

	/// <summary>
	/// System mail has no box of its own and is kept with the normal mail.
	/// </summary>
	public MailBox GetMailBox(MailKind kind)
	{
		int index = (int)kind;
		if (index < 0 || index >= mailBoxes.Length)
		{
			return mailBoxes[(int)MailKind.Mail];
		}
		return mailBoxes[index];
	}

	public void Clear()
	{
		foreach (MailBox box in mailBoxes)
		{
			box.Clear();
		}
	}
}
