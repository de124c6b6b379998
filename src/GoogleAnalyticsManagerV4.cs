/*
 * Sends analytics events through the GoogleAnalyticsV4 instance and logs each one to the console,
 * with wrappers for launch, camera-mode and info-screen events.
 */
using UnityEngine;

public static class GoogleAnalyticsManagerV4 {

	private static bool	sentInitialTrack = false;

	public static void TrackEvent(string _category, string _action, string _label, int _value) {
		GoogleAnalyticsV4 ga = GoogleAnalyticsV4.getInstance();

		if (ga != null) {
			// 本番ログと署いながら確認出来るようにコンソールログを出す.
			Debug.Log("ga event = " + _category + " , " + _label + " , " + _action + " , " + _value);

			// GA送信.
			ga.LogEvent(_category, _label, _action, _value);
		} else {
			// With no instance the event is dropped and only this note is written.
			Debug.Log("ga == null");
		}
	}


	public static void InitialTrackEvent () {
		// The static flag makes every call after the first send nothing.
		if (!sentInitialTrack) {
			TrackEvent("アプリ起動", "アプリ起動", "", 0);
			sentInitialTrack = true;
		}
	}

	public static void CameraModeTrackEvent (UPFTCameraMode mode) {
		// Mode value 0 selects one label prefix, and any other value selects the other.
		string changeText = ((int)mode == 0) ? "単" : "複";
		TrackEvent("単眼・複眼切替", "ボタンタップ", changeText + "眼", 0);
	}

	public static void InfoScreenTrackEvent (string _action, string _label) {
		TrackEvent("お知らせ画面", _action, _label, 0);
	}
}
