/*
 * Shows the vibration toggle and stores the choice under "VIBRATE": 0 for on and 1 for off, which
 * CharCtrl reads on death. Start applies the stored value through VibrateOn, which also plays
 * "BtnA" and saves again. Any other stored value leaves both buttons as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibeMgr : MonoBehaviour {

    public GameObject VibrateOnButton;
    public GameObject VibrateOffButton;
    private int VibrateValue;

	void Start () {

        VibrateValue = PlayerPrefs.GetInt("VIBRATE");

        if (VibrateValue == 0)
        {
            VibrateOn(true);
        }


        if (VibrateValue == 1)
        {
            VibrateOn(false);
        }
    }

    public void VibrateOn(bool _OnOff)
    {
        Singleton<SoundMgr>.Instance.PlaySound("BtnA");

        VibrateOnButton.SetActive(_OnOff);
        VibrateOffButton.SetActive(!_OnOff);


        if(_OnOff)
        {
            VibrateValue = 0;
        }

        if (!_OnOff)
        {
            VibrateValue = 1;
        }

        PlayerPrefs.SetInt("VIBRATE", VibrateValue);
        PlayerPrefs.Save();
    }

}
