// Stand-in for the NSFWraps library that table rows import; the rows use none of its members.
namespace NSFWraps
{
	public static class NSFWrapsInfo
	{
	}
}
