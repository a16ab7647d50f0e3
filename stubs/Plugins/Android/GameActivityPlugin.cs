// Stand-in for the game's own Android plug-in, the Java class com.game.plugin.GameActivity, as the Java
// bridge reaches it. Only what a desktop can really answer is here: whether the machine has a working
// network connection. The plug-in's other calls (the anti-cheat cookie and the rest) are not here and
// fail as a missing method does.
using System;
using System.Net.NetworkInformation;
using UnityEngine;

[AndroidJavaStandIn("com.game.plugin.GameActivity")]
internal sealed class GameActivityPlugin
{
	/// <summary>
	/// Whether a network interface other than loopback or a tunnel is up, as the phone's connectivity
	/// service answers for its active network.
	/// </summary>
	public bool IsConnectedInternet()
	{
		try
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}
		catch (Exception)
		{
			return false;
		}
	}
}
