/*
 * Drives a world-space level banner: it places the object relative to the ground start, swaps
 * fonts for the saved language, and shows level and best-score text through an animator trigger.
 * LvTextGroundAnimSet rereads the language, stage and best score from PlayerPrefs on each call, so
 * the text reflects whatever was last saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class GroundTxtCtrl : Singleton<GroundTxtCtrl>
{
	public GameObject LvTextGroundFXClear;
	Animator LvTextGroundAnim;

	public bool IsFontChange;
	public TextMesh[] TextList;

	int StageLv;
	int BestScore;

	int AddPosForHide;
	public Vector3 AddPosSet;

	int SelectedLanguageNum;
	[Header("언어별 폰트 적용")]
	public Font[] Fonts;
	public Material[] FontMats;
	// Use this for initialization
	void Awake ()
	{
		LvTextGroundAnim = GetComponent<Animator>();
		transform.position = new Vector3( GlobalData.StartGroundPosX + AddPosSet.x, AddPosSet.y, AddPosSet.z);
		LvTextGroundAnimSet(1);
	}

	void Start ()
	{
		if ( IsFontChange )
		{
			SelectedLanguageNum = PlayerPrefs.GetInt("LanguageNum");
			for(int i = 0; i < TextList.Length; i++)
			{
				// Fonts and FontMats are indexed by the saved language number, so both need an
				// entry for every language.
				TextList[i].font = Fonts[SelectedLanguageNum];
				TextList[i].GetComponent<MeshRenderer>().material = FontMats[SelectedLanguageNum];
			}
		}
	}

	public void LvTextGroundSet()
	{
		if(GlobalData.IsHMove)
		{
			transform.position = new Vector3( GlobalData.StartGroundPosX + AddPosSet.x, AddPosSet.y, AddPosSet.z);
		}
		// If both movement flags are set, this vertical placement overwrites the horizontal one.
		if(GlobalData.IsVMove)
		{
			transform.position = new Vector3( AddPosSet.x, AddPosSet.y, GlobalData.StartGroundPosZ + AddPosSet.z);
		}
		LvTextGroundAnimSet(1);
	}
	
	/// <summary>
	/// AnimNum 0 idles, 1 shows the next level, and 2 plays Clear with TextList[1] on the cleared
	/// level and TextList[0] on the next. For example, StageLv 3 gives "3" and "4". Any other value
	/// only refreshes the best-score line.
	/// </summary>
	public void LvTextGroundAnimSet(int AnimNum)
	{
		SelectedLanguageNum = PlayerPrefs.GetInt("LanguageNum");
		StageLv = PlayerPrefs.GetInt("StageLv");
		BestScore = PlayerPrefs.GetInt("BestScore");
		TextList[2].text = LocalizeData.BestLocal[SelectedLanguageNum] + ": " + BestScore.ToString();

		if ( AnimNum == 0)
		{
			LvTextGroundFXClear.SetActive(false);
			LvTextGroundAnim.SetTrigger("Idle");
		}

		if ( AnimNum == 1)
		{
			LvTextGroundFXClear.SetActive(false);
			TextList[0].text = LocalizeData.LevelLocal[SelectedLanguageNum] + " " + (StageLv + 1).ToString();
			LvTextGroundAnim.SetTrigger("Start");
		}

		if ( AnimNum == 2)
		{
			LvTextGroundFXClear.SetActive(true);
			TextList[0].text = LocalizeData.LevelLocal[SelectedLanguageNum] + " " + (StageLv + 1).ToString();
			TextList[1].text = LocalizeData.LevelLocal[SelectedLanguageNum] + " " + StageLv.ToString();
			LvTextGroundAnim.SetTrigger("Clear");
		}
	}
	
}
