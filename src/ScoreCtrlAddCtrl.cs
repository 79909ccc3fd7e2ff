/*
 * Runs a decaying pickup-chain timer and turns each reported hit into score or fever points. Every
 * StepTimeGet adds StepSetTime to StepTime and derives StepCount from it. StepCount drives three
 * particle emitters and optional combo effects. The method then branches on the hit type string to
 * call ScoreCtrl.ScoreCheck or FeverCtrl.FeverCheck. Update drains StepTime and resets the chain
 * and its particles once it reaches zero; FeverCtrl.FeverOff does the same reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCtrlAddCtrl : Singleton<ScoreCtrlAddCtrl>
{
    bool IsStep;
    public float StepSetTime;
    float StepTime;
    public float StepReduceTime;

    int StepCount;

    public ParticleSystem FXStepA;
    public ParticleSystem FXStepB;
    public ParticleSystem FXStepC;

    [Header("FeverAddMax 값")]
    public int FeverAddMax;
    
    void Start()
    {
        StepTimeReset();
        FXStepReset();
    }

    public void StepTimeReset()
    {
        StepTime = 0;
    }
    /// <summary>
    /// Existing particles are cleared and emission is zeroed, but the systems are not stopped, so
    /// StepTimeGet only has to raise the rates again.
    /// </summary>
    public void FXStepReset()
    {
        FXStepA.Clear();
        FXStepB.Clear();
        FXStepC.Clear();

        ParticleSystem.EmissionModule emissionModuleA = FXStepA.emission;
        emissionModuleA.rateOverTime = 0f;

        ParticleSystem.EmissionModule emissionModuleB = FXStepB.emission;
        emissionModuleB.rateOverTime = 0f;

        ParticleSystem.EmissionModule emissionModuleC = FXStepC.emission;
        emissionModuleC.rateOverTime = 0f;

    }

    void Update()
    {
        // Each pickup keeps the chain alive for StepSetTime / StepReduceTime seconds, e.g. 1 / 0.5
        // = 2 seconds. While idle, the reset below runs every frame.
        StepTime -= Time.deltaTime * StepReduceTime;
        if (StepTime <= 0)
        {
            StepTime = 0f;
            FXStepReset();
            StepTimeReset();
        }
    }

    public void StepTimeGet(int _DistStepCount, string _Type, Vector3 _GetPos)
    {
        StepTime += StepSetTime;
        // Example with StepSetTime 1: 1.6 left plus 1 gives 2.6, which rounds to step 3, so the
        // emitters run at 12, 6 and 3 per second. The cap of 6 limits them to 24, 12 and 6.
        StepCount = (int)Mathf.Round(StepTime / StepSetTime);
        if (StepCount >= 6)
        {
            StepCount = 6;
        }
        FXStepA.Play();
        FXStepB.Play();
        FXStepC.Play();

        ParticleSystem.EmissionModule emissionModuleA = FXStepA.emission;
        emissionModuleA.rateOverTime = StepCount * 4;

        ParticleSystem.EmissionModule emissionModuleB = FXStepB.emission;
        emissionModuleB.rateOverTime = StepCount * 2;

        ParticleSystem.EmissionModule emissionModuleC = FXStepC.emission;
        emissionModuleC.rateOverTime = StepCount;

        if (GlobalData.IsGetTimeFX)
        {
            Singleton<ScoreFxCtrl>.Instance.FxComboSet(StepCount, _GetPos);
        }
        // With both FX flags set, the combo effect is shown twice, with the distance step last.
        if (GlobalData.IsGetDistFX)
        {
            Singleton<ScoreFxCtrl>.Instance.FxComboSet(_DistStepCount, _GetPos);
        }

        if (_Type == "Point")
        {
            int PlusScore = 0;
            int FeverAdd = 0;
            // When both time and distance flags are set, the distance step wins; with neither,
            // nothing is added. Mathf.Round sends halves to the even integer, so 2.5 gives 2.
            if (GlobalData.IsGetTimeScore)
            {
                PlusScore = (int)Mathf.Round(StepCount * GlobalData.PointGetDouble);
                FeverAdd = (int)Mathf.Round(StepCount * GlobalData.FeverGetDouble);
            }
            if (GlobalData.IsGetDistScore)
            {
                FeverAdd = (int)Mathf.Round(_DistStepCount * GlobalData.FeverGetDouble);
                PlusScore = (int)Mathf.Round(_DistStepCount * GlobalData.PointGetDouble);
            }
            Singleton<ScoreCtrl>.Instance.ScoreCheck(PlusScore, _GetPos);
            // The FeverAddMax cap applies to these points only when the gauge is in use.
            if (GlobalData.IsUseFeverGage)
            {
                if (FeverAdd >= FeverAddMax)
                {
                    FeverAdd = FeverAddMax;
                }
                Singleton<FeverCtrl>.Instance.FeverCheck(FeverAdd);
            }
        }
        if (_Type == "Fever" && !GlobalData.isFeverOn)
        {
            int AddFever = 0;
            if (GlobalData.IsGetTimeFever)
            {
                AddFever = (int)Mathf.Round(StepCount * GlobalData.FeverGetDouble);
            }
            if (GlobalData.IsGetDistFever)
            {
                AddFever = (int)Mathf.Round(_DistStepCount * GlobalData.FeverGetDouble);
            }
            if (AddFever >= FeverAddMax)
            {
                AddFever = FeverAddMax;
            }
            Singleton<FeverCtrl>.Instance.FeverCheck(AddFever);
        }

        if (_Type == "FeverEx" && GlobalData.isFeverOn)
        {
            int FeverPointAdd = 0;
            if (GlobalData.IsGetTimeFever)
            {
                FeverPointAdd = (int)Mathf.Round(StepCount * GlobalData.ExplosionPoint_Fever);
            }
            if (GlobalData.IsGetDistFever)
            {
                FeverPointAdd = (int)Mathf.Round(_DistStepCount * GlobalData.ExplosionPoint_Fever);
            }
            Singleton<ScoreCtrl>.Instance.ScoreCheck(FeverPointAdd, _GetPos);
        }

        // Monster explosions score from StepCount under either flag, and score 0 when neither flag
        // is set.
        if (_Type == "IsMon")
        {
            int PlusScore = 0;
            if (GlobalData.IsGetTimeScore)
            {
                PlusScore = (int)Mathf.Round(StepCount * GlobalData.ExplosionPoint_Mon);
            }
            if (GlobalData.IsGetDistScore)
            {
                PlusScore = (int)Mathf.Round(StepCount * GlobalData.ExplosionPoint_Mon);
            }
            Singleton<ScoreCtrl>.Instance.ScoreCheck(PlusScore, _GetPos);
        }

        // Reported by FeverCtrl for a jump onto a monster. The fever points come from StepCount
        // alone.
        if (_Type == "IsWall" && !GlobalData.isFeverOn && GlobalData.IsUseMinnaNoStress)
        {
            int AddFever = (int)Mathf.Round(StepCount * GlobalData.FeverGetDouble);

            if (AddFever >= FeverAddMax)
            {
                AddFever = FeverAddMax;
            }

            Singleton<FeverCtrl>.Instance.FeverCheck(AddFever);
        }

        if (_Type == "IsWallEx")
        {
            int PlusScore = 0;
            if (GlobalData.IsGetTimeScore)
            {
                PlusScore = (int)Mathf.Round(StepCount * GlobalData.ExplosionPoint_Wall);
            }
            if (GlobalData.IsGetDistScore)
            {
                PlusScore = (int)Mathf.Round(StepCount * GlobalData.ExplosionPoint_Wall);
            }
            Singleton<ScoreCtrl>.Instance.ScoreCheck(PlusScore, _GetPos);
        }
    }

}
