/*
 * Sends encrypted, deflate-compressed packets over Unity WWW and downloads images, reporting
 * results through callbacks. PostAsync and DownloadImage are coroutines paired with PostTimeOut or
 * PostDownloadTimeOut on the same instance. They share the www field, and whichever finishes first
 * disposes and nulls it in the callback helper, so the other sees null and stops. Failures become
 * JSON responses carrying an ERROR code, so callers handle them like server replies.
 */
using Ionic.Zlib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Policy;
using System.Text;
using UnityEngine;

public class NetworkRequester
{
	private WWW www;
	private string _URL;
	public NetworkRequester(string url)
	{
		_URL = url;
	}

	private static string _DATE = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

	private string _UnpackToString(byte[] responseData)
	{
		return DeflateStream.UncompressString(responseData);
	}

	public IEnumerator PostAsync(long lordIdx, PacketCmd packetCMD, string postString, WWWOnPacket callBack)
	{
		// The lock taken here is released in PacketCallback with the parsed ERROR, whether the
		// reply came from the server, a decode failure or the timeout.
		PacketLockManager.instance.Lock(packetCMD.CMD);

		bool isUserDefaultEncryptKey = false;
		// Exception log packets are encrypted with the default key even after a session key has
		// been made.
		if (packetCMD.CMD.CompareTo("LOG_EXCEPTION_ERRORS") == 0)
		{
			isUserDefaultEncryptKey = true;
		}

		string encString = NetworkYelshoi.instance.YelshoiString(postString, isUserDefaultEncryptKey);
		Byte[] postBytes = DeflateStream.CompressString(encString);

		Dictionary<string, string> header = new Dictionary<string, string>();

		header["Accept"] = "application/json";
		header["Accept-Charset"] = "utf-8";
		header["Accept-Encoding"] = "deflate";
		header["user_index"] = lordIdx.ToString();

		bool isLoginPacket = false;
		double loginTime = 0d;

		if (packetCMD.CMD.CompareTo("LOGIN") == 0 || packetCMD.CMD.CompareTo("LOGIN_ANDROID") == 0)
		{
			isLoginPacket = true;
		}

		if (isLoginPacket)
		{
			loginTime = GameRule.totalSecond;
		}

		www = new WWW(_URL, postBytes, header);

		yield return www;

		if (isLoginPacket)
		{
			// Round-trip time of login packets is reported in seconds, measured with
			// GameRule.totalSecond.
			GameStatistics.instance.LoginRatency(Convert.ToSingle(GameRule.totalSecond - loginTime));
		}

		if (www == null)
		{
			yield break;
		}

		string responseString = String.Empty;

		if (www.error == null)
		{
			try
			{
				responseString = _UnpackToString(www.bytes);
				responseString = NetworkYelshoi.instance.BanderoYelshoiString(responseString);
			}
			catch
			{
				// A failure to inflate or decrypt the reply becomes error 5001; a transport error
				// becomes 20002 below.
				responseString = "{\"CMD\":\"" + packetCMD.CMD + "\", \"ERROR\":" + 5001 + "}";
			}
		}
		else
		{
			responseString = "{\"CMD\":\"" + packetCMD.CMD + "\", \"ERROR\":" + 20002 + "}";
		}

		PacketCallback(callBack, postString, responseString, (www != null ? www.bytes : null));
	}

	public IEnumerator PostTimeOut(string packetName, string postString, WWWOnPacket callBack)
	{
		yield return new WaitForSeconds(NetworkDefine.PacketTimeOutSecond);

		// A null www means the request already completed, so the timeout does nothing; otherwise
		// it reports error 20003 and ends the request.
		if (www == null)
		{
			yield break;
		}
		else
		{
			string responseString = "{\"CMD\":\"" + packetName + "\", \"ERROR\":" + 20003 + "}";

			PacketCallback(callBack, postString, responseString);
		}
	}

	private void PacketCallback(WWWOnPacket callBack, string postString, string responseString, byte[] rawData = null)
	{
		www.Dispose();
		www = null;

		// The command name used for unlocking is read back from the original post JSON, not from
		// the response.
		var packet = UtilFunc.JsonDeserialize<PacketCmd>(postString);
		var packetResult = NetworkManager.ParseRecievePacket<ResultPacket>(packet, responseString, rawData);

		PacketLockManager.instance.Unlock(packet.CMD, packetResult.ERROR);

		callBack(postString, responseString);
	}

	public void Post(string postString, WWWOnPacket callBack)
	{
		string encString = NetworkYelshoi.instance.YelshoiString(postString);
		Byte[] postBytes = DeflateStream.CompressString(encString);

		www = new WWW(_URL, postBytes);

		string responseString = String.Empty;

		if (www.error == null)
		{
			responseString = _UnpackToString(www.bytes);
		}
		else
		{
			responseString = "{\"CMD\":\"ERROR\", \"ERROR\":503}";
		}

		PacketCallback(callBack, postString, responseString);
	}

	public IEnumerator DownloadImage(string imageName, WWWOnTexture callBack)
	{
		www = new WWW(_URL);

		yield return www;

		if (www == null)
		{
			yield break;
		}

		DownloadTextureCallback(callBack, imageName, www.texture);
	}

	private void DownloadTextureCallback(WWWOnTexture callBack, string imageName, Texture2D downloadTexture)
	{
		www.Dispose();
		www = null;

		callBack(imageName, downloadTexture);
	}

	public IEnumerator PostDownloadTimeOut(WWWOnTexture callBack, string imageName)
	{
		yield return new WaitForSeconds(NetworkDefine.PacketTimeOutSecond);

		if (www == null)
		{
			yield break;
		}

		DownloadTextureCallback(callBack, imageName, null);
	}
}
