/*
 * Subscribes in Awake to Parse push notifications and passes each payload, with the current
 * Android activity, to a Java helper through JNI; the using blocks release the Java references
 * after each call.
 */
using Parse;
using UnityEngine;

public class PushBehaviour : MonoBehaviour {
  void Awake() {
    ParsePush.ParsePushNotificationReceived += (object sender, ParsePushNotificationEventArgs args) => {
      // Bridge into Android, so that the notification can be tracked.
      using (AndroidJavaClass parsePushClass = new AndroidJavaClass("com.parse.ParsePushUnityHelper"))
      using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
      using (AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
        parsePushClass.CallStatic("handleParsePushNotificationReceived", activity, args.Payload);
      }
    };
  }
}
