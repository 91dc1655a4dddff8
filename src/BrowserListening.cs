/*
 * On WebGL, registers a page-visibility listener through a native browser plugin at start.
 * Visibility arrives as a string that pauses or resumes time and audio.
 */
using System.Runtime.InteropServices; 
using UnityEngine;

public class BrowserListening : MonoBehaviour
{
	[DllImport("__Internal",EntryPoint="BrowserMonitor")]
   static extern void BrowserMonitor();
	void Start()
    {
        BrowserMonitor();
    }

    public void onVisibilitychange(string state)
    {
        // While ADisPlaying is true, visibility changes leave time and audio untouched; strings
        // other than hidden or visible are also ignored.
        if (YYGSDK.Instance.ADisPlaying)
		{
			return;
		}
		if (state == "hidden")
		{
			#region Unity官方
			Time.timeScale = 0;
			AudioListener.pause = true;
			#endregion
		}
		else if (state == "visible")
		{
			#region Unity官方
			AudioListener.volume = 1;
			AudioListener.pause = false;
			Time.timeScale = 1;
			#endregion
		}
    }
}
