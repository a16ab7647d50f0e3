/*
 * Declares the push-notification operations each platform implementation supplies: log levels,
 * registration, tag send, read and delete, pause handling, ID lookup, and forwarding received
 * notification JSON to a handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface OneSignalPlatform
{
	void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);

	void RegisterForPushNotifications();

	void SendTag(string tagName, string tagValue);

	void SendTags(IDictionary<string, string> tags);

	void GetTags();

	void DeleteTag(string key);

	void DeleteTags(IList<string> keys);

	void OnApplicationPause(bool paused);


	void IdsAvailable();

	void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);

}
