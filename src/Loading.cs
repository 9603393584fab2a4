/*
 * Draws a fixed "Loading..." label in device-scaled GUI space while this component is active.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public GUIStyle lblStyle;
	void OnGUI ()
	{
		GUI.matrix = Matrix4x4.Scale (new Vector3(DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		GUI.Label(new Rect(350,225,100,30),"Loading...",lblStyle);
		GUI.matrix = Matrix4x4.Scale (new Vector3(1,1,1)); 
	}
}
