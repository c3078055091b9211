/*
 * Saves a PNG screenshot named from the local date and time while the A key is held. GetKey is
 * true on every frame the key is down, so one press can write several shots, and shots taken in
 * the same second share a name.
 */
using System;
using UnityEngine;

public class print : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            OnSreenShotBtnClick();
        }
    }

    public void OnSreenShotBtnClick()
    {

        DateTime now = DateTime.Now;

        // The fields are joined by dashes without zero padding, so 9:05:03 becomes -9-5-3.
        string filename = string.Format("mygame-{0}-{1}-{2}-{3}-{4}-{5}.png",
            now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

        string cptAddr = "", readAddr = "";

        switch (Application.platform)
        {

            // On iOS and Android the bare name goes to CaptureScreenshot. readAddr is only logged.
            case RuntimePlatform.IPhonePlayer:
                {
                    cptAddr = filename;

                    readAddr = filename;
                    break;
                }
            case RuntimePlatform.Android:
                {
                    cptAddr = filename;

                    readAddr = Application.persistentDataPath + "/" + filename;
                    break;
                }
            default:
                {
                    // On other platforms "script" is prefixed directly to the file name, with no
                    // separator.
                    cptAddr = Application.persistentDataPath + "/script" + filename;

                    readAddr = Application.persistentDataPath + "/script" + filename;
                    break;
                }
        }

        Debug.Log("截图至cptAddr=" + cptAddr + "; 读取路径readAddr=" + readAddr);

        Application.CaptureScreenshot(cptAddr);

    }
}
