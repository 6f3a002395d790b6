/*
 * Writes the local time into the Text on the same object once a second, with hours unpadded and
 * minutes as two digits, so 09:05 shows as 9:05.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class ClockWidget : MonoBehaviour {

    Text timeWidget;

    // Use this for initialization
    void Start () {
        timeWidget = GetComponent<Text>();
        StartCoroutine(GetTime());
    }
	
    IEnumerator GetTime()
    {
        while (true)
        {
            System.DateTime now = System.DateTime.Now;
            timeWidget.text = now.Hour + ":" + now.Minute.ToString("00");
            yield return new WaitForSeconds(1f);
        }
    }


}
