/*
 * Times a run while GlobalData.IsStopWatchGo is set and shows it as minutes, seconds and
 * hundredths on two pairs of texts. It also keeps the best run in PlayerPrefs. Update does the
 * counting and the best-time check every frame. EndTime stops the clock and adds the run's whole
 * seconds to a stored total.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopWatch : Singleton<StopWatch>
{
    public Text BestTimeScoreText;
    public Text CurTimeScoreText;

    public Text ResultBestTimeScoreText;
    public Text ResultCurTimeScoreText;

    private string BestTimeScoreStr;
    private int CurTimeScore;
    private int BestTimeScore;

    private float CurScoreF;


    private double HundredthsValue;
    private int SecValue;
    private int MinValue;

    private int _TotalPlayTime;

	void Start () {
        GlobalData.IsStopWatchGo = false;

        BestTimeScoreStr = PlayerPrefs.GetString("BestTimeScoreStr");
        BestTimeScore = PlayerPrefs.GetInt("BestTimeScore");
        CurTimeScoreText.text = "00 :00 :00";
        ResultCurTimeScoreText.text = "00 :00 :00";
        BestTimeScoreText.text = BestTimeScoreStr;
        ResultBestTimeScoreText.text = BestTimeScoreStr;      
    }
	

	void Update () {
		if(GlobalData.IsStopWatchGo)
        {
            CurScoreF += Time.deltaTime;
            // CurTimeScore is the whole elapsed seconds plus one: 4.7 s gives 5.
            CurTimeScore = (int)CurScoreF;
            CurTimeScore += 1;

            // Hundredths of a second, kept as a double so that small frame times add up without
            // drift; they roll into a second at 100.
            HundredthsValue += Time.deltaTime * 100;
            if(HundredthsValue >= 100)
            {
                SecValue += 1;
                HundredthsValue -= 100;
            }

            // Each unit carries at most once per frame.
            if (SecValue >= 60)
            {
                MinValue += 1;
                SecValue = 0;
            }

        }

        else
        {
            // When stopped, the hundredths are truncated so the display shows a whole number.
            HundredthsValue = (int)HundredthsValue;
        }

        var _CurValue = string.Format("{0:00} : {1:00} : {2:00}", MinValue, SecValue, (int)HundredthsValue);
        CurTimeScoreText.text = _CurValue;
        ResultCurTimeScoreText.text = _CurValue;

        // The best time is compared in whole seconds, and the check runs even while stopped. The
        // stored string is whatever the display shows in the frame the record is passed.
        if(BestTimeScore < CurTimeScore)
        {
            BestTimeScore = CurTimeScore;
            BestTimeScoreStr = _CurValue;
            BestTimeScoreText.text = _CurValue;
            ResultBestTimeScoreText.text = _CurValue;
            PlayerPrefs.SetInt("BestTimeScore", BestTimeScore);
            PlayerPrefs.SetString("BestTimeScoreStr", BestTimeScoreStr);
            PlayerPrefs.Save();
        }
	}

    public void EndTime()
    {
        GlobalData.IsStopWatchGo = false;
        _TotalPlayTime = PlayerPrefs.GetInt("TotalPlayTime");
        // Hundredths are dropped: 2 min 15.8 s adds 135.
        int _SecsValue = MinValue * 60 + SecValue;
        int _TimeSum = _TotalPlayTime + _SecsValue;
        PlayerPrefs.SetInt("TotalPlayTime", _TimeSum);
        PlayerPrefs.Save();
    }

}
