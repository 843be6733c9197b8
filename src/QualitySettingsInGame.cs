/*
 * Picks a quality tier at Start from the reported graphics and system memory in megabytes, shows
 * the values in three text fields and applies the tier. Low turns off the glow component and uses
 * quality level 0. Medium and HighEnd enable glow, use levels 3 and 5, and give each player its
 * glow material.
 */
using UnityEngine;

public class QualitySettingsInGame : MonoBehaviour {
	
	public GameObject[] Players;
	public Material[] mat_Glow;
	public Material[] mat_Normal;
	
	public UnityEngine.UI.Text txt_Graphics;
	public UnityEngine.UI.Text txt_System;
	public UnityEngine.UI.Text txt_Settings;
	
	void Start ()
	{
		
		txt_Graphics.text = string.Empty + SystemInfo.graphicsMemorySize;
		txt_System.text = string.Empty + SystemInfo.systemMemorySize;
		
		// For example, 1024 MB of graphics memory with 3072 MB of system memory gives Low, and
		// with 4096 it gives Medium. Above 1024 MB of graphics memory the tier is always HighEnd.
		if (SystemInfo.graphicsMemorySize <= 512)
		{
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.Low;
		}
		else if (SystemInfo.graphicsMemorySize	<= 1024)
		{
			if (SystemInfo.systemMemorySize < 4096)
			{
				StaticVariables.mDeviceQuality = eDEVICEQUALITY.Low;
			}
			else
			{
				StaticVariables.mDeviceQuality = eDEVICEQUALITY.Medium;
			}
		}
		else
		{
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.HighEnd;
		}
		
		
		SetQualitySettings ();
		
	}
	
	
	void SetQualitySettings () {
		
		txt_Settings.text = string.Empty + StaticVariables.mDeviceQuality;
		switch (StaticVariables.mDeviceQuality)
		{
			case eDEVICEQUALITY.Low:
				
				GetComponent<MK.Glow.MKGlowFree>().enabled = false;
				
				QualitySettings.SetQualityLevel(0);
				break;
			case eDEVICEQUALITY.Medium:
				
				
				GetComponent<MK.Glow.MKGlowFree>().enabled = true;
				
				QualitySettings.SetQualityLevel(3);
				SetMaterial (true);
				
				break;
			case eDEVICEQUALITY.HighEnd:
				
				GetComponent<MK.Glow.MKGlowFree>().enabled = true;
				
				QualitySettings.SetQualityLevel(5);
				SetMaterial (true);
				break;
		}
	}
	
	
	void SetMaterial (bool isGlow)
	{
		// mat_Glow is read by the same index as Players, so it needs at least as many entries.
		for (int i = 0; i < Players.Length; i ++)
		{
			Players [i].GetComponent<Renderer>().material = mat_Glow [i];
		}
	}
	
}
