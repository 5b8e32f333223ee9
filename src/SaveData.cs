/*
 * Serializable record that IO writes whole as one campaign file.
 */
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public string fileName;
    public CampaignMaster campaignMaster;
    public ushort slotNumber;
}
