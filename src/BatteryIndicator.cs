/*
 * Reads the device battery percentage from a system file every 100 seconds and shows one of four
 * icons on batterySprite, one per quarter of charge.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class BatteryIndicator : MonoBehaviour {

    int batteryLevel;

    public Sprite[] batteryIcons;
    public SpriteRenderer batterySprite;

	// Use this for initialization
	void Start () {
        StartCoroutine(BatterCoroutine());	
	}

    IEnumerator BatterCoroutine()
    {
        while (true)
        {
            batteryLevel = GetBatteryLevel();

            // Example: a reading of 60 falls in [50, 75) and shows batteryIcons[2]. A reading of
            // 0, or -1 after a failed read, matches no branch, so the previous sprite stays.
            // batteryIcons needs at least four entries.
            if (batteryLevel > 0 && batteryLevel < 25)
            {
                batterySprite.sprite = batteryIcons[0];
            }

            else if (batteryLevel >= 25 && batteryLevel < 50)
            {
                batterySprite.sprite = batteryIcons[1];
            }

            else if (batteryLevel >= 50 && batteryLevel < 75)
            {
                batterySprite.sprite = batteryIcons[2];
            }

            else if (batteryLevel >= 75)
            {
                batterySprite.sprite = batteryIcons[3];
            }

            yield return new WaitForSeconds(100f);
        }
    }

    private int GetBatteryLevel() {
        try {
			string batteryCapacity = File.ReadAllText ("/sys/class/power_supply/battery/capacity");
			// int.Parse accepts surrounding whitespace such as a trailing newline in the file; any
			// read or parse error falls through to return -1.
			return int.Parse (batteryCapacity);
		} catch (System.Exception ex) {
			Debug.Log ("Failed to read battery power; " + ex.Message);
		}
		return -1;
	}
}
