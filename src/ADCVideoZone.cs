using UnityEngine;

/// <summary>
/// Pairs an AdColony zone ID with its type and holds no other state.
/// </summary>
public class ADCVideoZone
{
	public ADCVideoZoneType zoneType;			//Zone type (Interstitial, Rewarded)
	public string zoneId = string.Empty;		//ID of the zone as retrieved from the AdColony control panel
	
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}
