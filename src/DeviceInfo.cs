/*
 * Records the device type and model and the scale from an 800x480 reference screen to the real
 * one, all set once in Start.
 */
using UnityEngine;

public class DeviceInfo : MonoBehaviour {

    public Vector2 sourceScreen = new Vector2(800, 480);
    public Vector2 screenMidPoint;
    public static string deviceType;
    public static string deviceModel;

    public static float Xfact, Yfact;

	void Start () {
        deviceType = SystemInfo.deviceType.ToString();
        deviceModel = SystemInfo.deviceModel;
        screenMidPoint = new Vector2(Screen.width / 2, Screen.height / 2);
        // For example, a 1600-pixel-wide screen gives Xfact 2.
        Xfact = Screen.width / sourceScreen.x;
        Yfact = Screen.height / sourceScreen.y;

	}
}
