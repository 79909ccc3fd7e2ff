/*
 * Spawns the floating feedback for scoring: a combo effect with a sound whose pitch and volume
 * rise with each consecutive step, and a floating number for every positive score that
 * ScoreCtrl.ScoreCheck reports. Combo visuals come either from a fixed prefab for each step or,
 * when IsUseLocalCombo is set, from one prefab whose word, colours and optionally font are chosen
 * by step and by the language index read at Start. Every spawned object is placed at the given
 * world point plus offsets set in the inspector.
 */
using UnityEngine;

public class ScoreFxCtrl : Singleton<ScoreFxCtrl>
{
    [Header("폰트FX 사용")]
    public bool IsUseLocalCombo = false;

    [Header("폰트변환FX 사용")]
    public bool IsUseLocalFontCombo = false;

    [Header("폰트고정 Fx")]
    public GameObject[] FXCombo;
    [Header("폰트변환 Fx")]
    public GameObject FXStep;
    private TextMesh FXStepTxt;

    [Header("FxComboSet 생성위치보정")]
    public Vector3 FxComboSetPos;
    public Vector3 FxComboSetRot;

    [Header("FxStepPoint 생성위치보정")]
    public Vector3 FxStepPointPos;
    public Vector3 FxStepPointRot;

    [Header("ScoreText Fx")]
    public GameObject FXStepPoint;
    private TextMesh StepPointTxt;
    public Color[] FXStepText;
    public Color[] FXStepColor;

    int SelectedLanguageNum; 


    [Header("언어별 폰트 적용")]
    public Font[] Fonts;
    public Material[] FontMats;

    void Start()
    {
        SelectedLanguageNum = PlayerPrefs.GetInt("LanguageNum");
    }
    public void FxComboSet(int _Step, Vector3 _ItemPos)
    {
        // _Step is treated as 1-based: step 1 maps to index 0, and any step above 6 maps to 5. In
        // local mode, FXStepText and FXStepColor therefore need at least six entries.
        int _StepCount = _Step - 1;
        if(_StepCount >= 5)
        {
            _StepCount = 5;
        }
        if (!GlobalData.isFeverOn)
        {
            // Example: step 3 gives index 2, pitch 0.5 and volume 0.8; the cap at index 5 gives
            // pitch 0.8 and volume 1.25. No combo sound plays during fever.
            float _Pitch = 0.3f + (_StepCount * 0.1f); //최소치 0.3
            float _Volume = 0.5f + (_StepCount * 0.15f); //최소치 0.5
            SoundMgr.Instance.PlaySoundSFX("PointGet", _Volume, _Pitch);
        }

        if (!IsUseLocalCombo && !GlobalData.IsLobby)
        {
            // A second clamp keeps the index inside FXCombo when it holds fewer than six prefabs.
            if (_StepCount >= FXCombo.Length)
            {
                _StepCount = FXCombo.Length - 1;
            }
            GameObject FX_ComboStep = Instantiate(FXCombo[_StepCount], transform.position, Quaternion.identity);
            FX_ComboStep.transform.position = _ItemPos + FxComboSetPos;
            FX_ComboStep.transform.rotation = Quaternion.Euler(FxComboSetRot);
        }
        if (IsUseLocalCombo && !GlobalData.IsLobby)
        {
            GameObject FX_PointStep = Instantiate(FXStep, transform.position, Quaternion.identity);
            FX_PointStep.transform.position = _ItemPos + FxComboSetPos;
            FX_PointStep.transform.rotation = Quaternion.Euler(FxComboSetRot);
            // The prefab is expected to hold its text as child 0 and its sphere as child 1. The
            // sphere colour set here is replaced by the colour for the step a few lines below.
            GameObject _Sphere = FX_PointStep.transform.GetChild(1).gameObject;

            Renderer _SphereColor = _Sphere.GetComponent<Renderer>();
            _SphereColor.material.color = FXStepColor[0];

            GameObject FX_StepTxt = FX_PointStep.transform.GetChild(0).gameObject;
            FXStepTxt = FX_StepTxt.GetComponent<TextMesh>();
            if (IsUseLocalFontCombo)
            {
                FXStepTxt.font = Fonts[SelectedLanguageNum];
                FXStepTxt.GetComponent<MeshRenderer>().material = FontMats[SelectedLanguageNum];
            }

            FXStepTxt.color = FXStepText[_StepCount];
            _SphereColor.material.color = FXStepColor[_StepCount];

            // Each index from 0 to 5 picks one localized word. In the lobby no visual spawns, but
            // the sound above still plays.
            if (_StepCount == 0)
            {
                FXStepTxt.text = LocalizeData.CoolLocal[SelectedLanguageNum];
            }
            if (_StepCount == 1)
            {
                FXStepTxt.text = LocalizeData.GreatLocal[SelectedLanguageNum];
            }
            if (_StepCount == 2)
            {
                FXStepTxt.text = LocalizeData.AwesomeLocal[SelectedLanguageNum];
            }
            if (_StepCount == 3)
            {
                FXStepTxt.text = LocalizeData.AmazingLocal[SelectedLanguageNum];
            }
            if (_StepCount == 4)
            {
                FXStepTxt.text = LocalizeData.FantasticLocal[SelectedLanguageNum];
            }
            if (_StepCount == 5)
            {
                FXStepTxt.text = LocalizeData.MarvelousLocal[SelectedLanguageNum];
            }
        }
    }
    public void FxStepPoint(int _Point, Vector3 _ScorePos)
    {
        // Zero or negative points spawn nothing, so the zero-point refresh calls in ScoreCtrl show
        // no number.
        if(_Point > 0)
        {
            GameObject FX_StepPoint = Instantiate(FXStepPoint, transform.position, Quaternion.identity);
            FX_StepPoint.transform.position = _ScorePos + FxStepPointPos;
            FX_StepPoint.transform.rotation = Quaternion.Euler(FxStepPointRot);          
            GameObject FX_StepPointTxt = FX_StepPoint.transform.GetChild(0).gameObject;
            StepPointTxt = FX_StepPointTxt.GetComponent<TextMesh>();

            if (IsUseLocalFontCombo)
            {
                StepPointTxt.font = Fonts[SelectedLanguageNum];
                StepPointTxt.GetComponent<MeshRenderer>().material = FontMats[SelectedLanguageNum];
            }

            StepPointTxt.text = _Point.ToString();
        }
    }
}
