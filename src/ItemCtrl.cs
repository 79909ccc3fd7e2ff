/*
 * Decides what a ground slot shows each time GroundCtrl sets it: a point ring, a fever item, a
 * monster or nothing. The choice depends on the slot's isPoint and isfever flags, a stage-weighted
 * roll, and GlobalData state shared by all slots. IsFeverItemSet blocks new fever items once one
 * is placed, and MoveWithFever counts slot settings until that block lifts. StartGroundPosX or
 * StartGroundPosZ marks a zone with no fever items. Each shown child gets a random animation phase
 * and a fresh collision state through PointCollCheck.ResetColl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemCtrl : MonoBehaviour
{
    public bool isPoint;
    public bool isfever;

    public GameObject _Point;
    public GameObject _Fever;
    public GameObject _Mon;

    Animator _Animator;

    PointCollCheck _PointCollCheck;
    int MonPer;
    int RanRingMax;
    public Vector3 _ItemPos;

    private void Awake()
    {
        // Without assigned references, the children are taken by index: point 0, fever 1, monster
        // 2.
        if (_Point == null)
        {
            _Point = this.transform.GetChild(0).gameObject;
        }
        if(_Fever == null)
        {
            _Fever = this.transform.GetChild(1).gameObject;
        }
        if(_Mon == null)
        {
            _Mon = this.transform.GetChild(2).gameObject;
        } 
    }

    public void ItemSetting()
    {
        // All three are hidden first so a recycled slot never keeps its previous item.
        _Fever.SetActive(false);
        _Point.SetActive(false);
        _Mon.SetActive(false);
        _Animator = null;


        if (GlobalData.IsFeverItemSet)
        {
            // While the block is on, every slot setting counts toward MoveWithFeverMax. With a
            // maximum of 20, the twentieth call lifts the block.
            GlobalData.MoveWithFever += 1;
            if (GlobalData.MoveWithFever >= GlobalData.MoveWithFeverMax)
            {
                GlobalData.MoveWithFever = 0;
                GlobalData.IsFeverItemSet = false;
            }
        }
        if (isPoint)
        {
            PointRingGo();
        }
        if (isfever)
        {
            FeverSetGo();
        }
        if (!isPoint && !isfever)
        {
            int stageLv = PlayerPrefs.GetInt("StageLv");
            int ranPointMax = 3;
            int ranFeverMax = 12;

            // Monster weight grows by one every six stage levels, capped at 5: level 0 gives 1,
            // level 12 gives 3, and level 24 or more gives 5. A missing StageLv key reads as 0.
            MonPer = 1 + stageLv / 6;
            if (MonPer >= 5)
            {
                MonPer = 5;
            }
            int ranRingMax = ranPointMax + MonPer + ranFeverMax;
            // With weight 3 the roll is 0..17: 0..2 leaves the slot empty, 3..5 place a monster,
            // 6..17 place fever.
            int RanRing = Random.Range(0, ranRingMax);
            if (RanRing < ranPointMax)
            {
                return;
            }
            if (ranPointMax <= RanRing && RanRing < ranPointMax + MonPer)
            {
                MonGo();
            }
            if (RanRing >= ranPointMax + MonPer)
            {
                FeverSetGo();
            }
        }
    }

    void FeverSetGo()
    {
        // A fever item already out turns this one into a point ring.
        if (GlobalData.IsFeverItemSet)
        {
            PointRingGo();
        }
        if (!GlobalData.IsFeverItemSet)
        {
            float ItemDist = 0;
            if (GlobalData.IsHMove)
            {
                ItemDist = Mathf.Abs(this.transform.position.x - GlobalData.StartGroundPosX);
            }
            if (GlobalData.IsVMove)
            {
                ItemDist = Mathf.Abs(this.transform.position.z - GlobalData.StartGroundPosZ);
            }

            // Items nearer the published StartGround position than NoFeverDist * MoveDist become
            // point rings, e.g. within 3 * 10 = 30 units.
            if (ItemDist < GlobalData.NoFeverDist * GlobalData.MoveDist)
            {
                PointRingGo();
                return;
            }
            if (ItemDist >= GlobalData.NoFeverDist * GlobalData.MoveDist)
            {
                FeverSetGoB();
            }
        }

    }
    void PointRingGo()
    {
        if (!GlobalData.IsUsePointItem)
        {
            return;
        }
        if (GlobalData.IsUsePointItem)
        {
            _Point.SetActive(true);
            _Animator = _Point.GetComponent<Animator>();
            PlayRandomNormalizedTimeAnimation();
            _PointCollCheck = _Point.GetComponent<PointCollCheck>();
            _PointCollCheck.ResetColl();
        }
    }

    void FeverSetGoB()
    {
        if (!GlobalData.IsUseFeverItem)
        {
            return;
        }
        if (GlobalData.IsUseFeverItem)
        {
            _Fever.SetActive(true);
            // The fever child goes to the stored world position _ItemPos, which GroundCtrl shifts
            // along with the piece.
            _Fever.transform.position = _ItemPos;
            _Animator = _Fever.GetComponent<Animator>();
            PlayRandomNormalizedTimeAnimation();
            _PointCollCheck = _Fever.GetComponent<PointCollCheck>();
            _PointCollCheck.ResetColl();

            GlobalData.IsFeverItemSet = true;
            GlobalData.FeverOnTheGroundCount += 1;
        }
    }

    void MonGo()
    {
        _Mon.SetActive(true);
        _Animator = _Mon.GetComponent<Animator>();
        PlayRandomNormalizedTimeAnimation();
        _PointCollCheck = _Mon.GetComponent<PointCollCheck>();
        _PointCollCheck.ResetColl();
    }

    public void PlayRandomNormalizedTimeAnimation()
    {
        if(_Animator == null)
        {
            return;
        }
        if (_Animator != null)
        {
            // A state hash of 0 keeps the current state and only sets its normalized time, here a
            // random point in 0..1.
            _Animator.Play(0, -1, Random.Range(0f, 1f));
            _Animator.Play(0, -1, Random.Range(0f, 1f));
        }
    }
}
