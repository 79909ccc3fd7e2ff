/*
 * Sets UI sprites at load. In Awake, each ImageObje entry gets the AndroidImg sprite at the same
 * index. In Start, the title logo gets the TitleLogoImg sprite at the stored "LanguageNum", which
 * reads 0 when unset. Each array must be long enough for the indexes used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpriteCtrl : MonoBehaviour {

    public GameObject TitleLogoImgObje;
    public Sprite[] TitleLogoImg;


    public GameObject[] ImageObje;
    public Sprite[] IosImg;
    public Sprite[] AndroidImg;

    private void Awake()
    {
        for(int i = 0; i < ImageObje.Length; i++)
        {
            ImageObje[i].GetComponent<Image>().sprite = AndroidImg[i];
        }
    }

    void Start () {

        int _LanguageNumber = PlayerPrefs.GetInt("LanguageNum");
        TitleLogoImgObje.GetComponent<Image>().sprite = TitleLogoImg[_LanguageNumber];
    }
}
