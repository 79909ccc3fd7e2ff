/*
 * Deletes all PlayerPrefs when the stored "VersionNum" is not 2, which includes a fresh install
 * where it reads 0. It then stores 2, so the wipe happens once.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionChecker : MonoBehaviour {


    void Awake () {

        int _Version = PlayerPrefs.GetInt("VersionNum");
        if (_Version != 2)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("VersionNum", 2);
            PlayerPrefs.Save();
        }
    }


}
