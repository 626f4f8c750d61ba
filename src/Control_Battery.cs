/*
 * Drives a battery indicator and a connection icon: setBattery picks one of four sprites by level
 * and writes the percentage, and setBleConnectState switches between two sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control_Battery : MonoBehaviour {
    public Text batteryText;
    public Sprite[] batterySprite;
    public Image batteryImage;

    public Image bleConnectStateImage;
    public Sprite[] bleConnectstateSprite;

    /// <summary>
    /// Starts at 0, so a first call with level 0 leaves both the sprite and the text unchanged.
    /// </summary>
    private int nBatteryLevel;

    public void setBattery(int batteryValue, int level)
    {
        // The sprite is reassigned only when the level changes.
        if (nBatteryLevel != level)
        {
            nBatteryLevel = level;
            switch (nBatteryLevel)
            {
                case 1:  batteryImage.sprite = batterySprite[1];
                    break;
                case 2:  batteryImage.sprite = batterySprite[2];
                    break;
                case 3:  batteryImage.sprite = batterySprite[3];
                    break;
                // Any level other than 1 to 3 shows sprite 0 and clears the text.
                default: 
                    batteryImage.sprite = batterySprite[0];
                    batteryText.text = string.Empty;
                    break;
            }
        }

        // For example, setBattery(57, 2) sets sprite 2 and then the text "57 %"; with level 0 the
        // text stays cleared, while a level such as 4 clears it and then writes the value here.
        if (nBatteryLevel != 0)
        {
            batteryText.text = batteryValue.ToString() + " %";
        }
    }
    

    public void setBleConnectState(bool bConn)
    {
        if (bConn)
        {
           bleConnectStateImage.sprite = bleConnectstateSprite[0];
        } else
        {
            bleConnectStateImage.sprite = bleConnectstateSprite[1];
        }
    }
}
