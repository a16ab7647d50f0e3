// Stand-in for the Unity engine: facts about the device (here the machine the program runs on).
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "PC"; }
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		public static string operatingSystem
		{
			get { return RuntimeInformation.OSDescription; }
		}

		// The same for one machine and user, from its names.
		public static string deviceUniqueIdentifier
		{
			get
			{
				using (SHA1 sha = SHA1.Create())
				{
					byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					StringBuilder sb = new StringBuilder();
					foreach (byte b in hash)
						sb.Append(b.ToString("x2"));
					return sb.ToString();
				}
			}
		}

		public static int systemMemorySize
		{
			get { return 4096; }
		}

		public static int processorCount
		{
			get { return Environment.ProcessorCount; }
		}
	}
}
