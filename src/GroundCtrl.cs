/*
 * Keeps a fixed set of ground pieces ahead of a character that moves along x or z, as chosen by
 * GlobalData.IsHMove and IsVMove. Start turns GlobalData.MoveDist into the piece spacing _MoveDist
 * and the trigger distance _CheckDist. GroundSetting then lines the pieces up and sets their item
 * slots. Each Update recycles passed pieces through GroundMoveCheck. DistCheck may move
 * StartGround forward and publish its position in GlobalData.StartGroundPosX or StartGroundPosZ,
 * which ItemCtrl measures its no-fever zone from.
 */
using UnityEngine;

/// <summary>
/// Lays out the Ground pieces along one axis, moves each passed piece on past LastGround and, when
/// enabled, leapfrogs StartGround ahead of the character once it has fallen far enough behind.
/// </summary>
public class GroundCtrl : Singleton<GroundCtrl>
{
    public GameObject[] Ground;
    public GameObject LastGround;
    public Transform CharPos;

    [Header("StartGround Move 사용")]
    public bool IsUseMoveStartGround;
    public GameObject StartGround;

    [Header("ReviveGround 사용")]
    public bool IsUseReviveGround;
    public GameObject ReviveGround;

    [Header("StartGround 이동 및 GlobalData.StartGroundPos setting")]
    public bool IsStartGroundGet;

    int SetCount;
    int _MoveDist;
    int _CheckDist;
    float Distance;

    public int _MoveDistAdd;
    [Header("캐릭터와의 거리 값(*_MoveDist)")]
    public int _CheckDistAdd;
   

    private void Awake()
    {
        if (CharPos == null)
        {
            CharPos = GameObject.Find("Character").GetComponentInChildren<Transform>();
        }
    }

    void Start()
    {
        // Example: MoveDist 10 with _MoveDistAdd 2 and _CheckDistAdd 3 gives pieces 20 apart and a
        // recycle distance of 60. Both values must be set before GroundSetting, which uses them.
        _MoveDist = GlobalData.MoveDist * _MoveDistAdd;
        _CheckDist = _MoveDist* _CheckDistAdd;
        SetCount = Ground.Length;

        GlobalData.GroundCount = SetCount;

        if (ReviveGround != null)
        {
            ReviveGround.SetActive(false);
        }

        GroundSetting();
    }

    public void GroundSetting()
    {
        for (int a = 0; a < SetCount; a ++)
        {
            Ground[a].SetActive(true);
                if (GlobalData.IsHMove)
                {
                    // Piece a sits at (a + 1) * _MoveDist, so with spacing 20 the pieces start at
                    // 20, 40 and 60, leaving 0 to StartGround. If both axis flags are set, the z
                    // layout overwrites the x one.
                    Ground[a].transform.localPosition = new Vector3(a * _MoveDist + _MoveDist, 0, 0);
                }
                if (GlobalData.IsVMove)
                {
                    Ground[a].transform.localPosition = new Vector3(0, 0, a * _MoveDist + _MoveDist);
                }
                ItemCtrl[] _Items = Ground[a].GetComponentsInChildren<ItemCtrl>();
                for (int i = 0; i < _Items.Length; i++)
                {
                    _Items[i].ItemSetting();
                }
        }

        if (StartGround != null)
        {
            StartGround.transform.localPosition = new Vector3(0, 0, 0);
        }



    }

    public void ReviveGroundSetting()
    {
        if(IsUseReviveGround)
        {
            ReviveGround.SetActive(true);
            // The revive piece is placed on the x axis only, at GlobalData.CurCharPos.
            ReviveGround.transform.position = new Vector3(GlobalData.CurCharPos, 0, 0);
        }
    }

    void Update()
    {
        if (IsUseMoveStartGround)
        {
            DistCheck();
        }
        GroundMoveCheck();
    }

    /// <summary>
    /// A piece the character has passed by _CheckDist or more moves to _MoveDist after LastGround and
    /// becomes LastGround; its item slots, with their _ItemPos, are set again as GroundSetting sets them.
    /// </summary>
    void GroundMoveCheck()
    {
        for (int a = 0; a < SetCount; a++)
        {
            Vector3 _OldPos = Ground[a].transform.position;
            if (GlobalData.IsHMove && CharPos.position.x - _OldPos.x >= _CheckDist)
            {
                Ground[a].transform.localPosition = new Vector3(LastGround.transform.localPosition.x + _MoveDist, 0, 0);
            }
            if (GlobalData.IsVMove && CharPos.position.z - _OldPos.z >= _CheckDist)
            {
                Ground[a].transform.localPosition = new Vector3(0, 0, LastGround.transform.localPosition.z + _MoveDist);
            }
            // The offset is the world position after minus before, so only pieces that actually
            // moved update LastGround. LastGround changes inside the loop, so two pieces moved in
            // one frame are chained one spacing apart. Example: pieces at 20, 40 and 60, spacing
            // 20, check 60, character at 80: the piece at 20 goes to 80.
            Vector3 _Moved = Ground[a].transform.position - _OldPos;
            if (_Moved.x != 0 || _Moved.z != 0)
            {
                LastGround = Ground[a];
                ItemCtrl[] _Items = Ground[a].GetComponentsInChildren<ItemCtrl>();
                for (int i = 0; i < _Items.Length; i++)
                {
                    _Items[i]._ItemPos += _Moved;
                    _Items[i].ItemSetting();
                }
            }
        }
    }

    void DistCheck()
    {
        if (GlobalData.IsHMove)
        {
            // Rounded to whole units. If neither axis flag is set, the previous Distance is
            // reused.
            Distance = Mathf.Round(CharPos.transform.position.x - StartGround.gameObject.transform.localPosition.x);
        }
        if (GlobalData.IsVMove)
        {
            Distance = Mathf.Round(CharPos.transform.position.z - StartGround.gameObject.transform.localPosition.z);
        }

        if (Distance >= _CheckDist)
        {
            StartGroundMove();
        }
    }

    public void StartGroundMove()
    {
        if (GlobalData.IsHMove)
        {
            // StartGround jumps ahead by CurStageLvCount spacings, e.g. 5 * 20 = 100 units. The x
            // branch zeroes y and z; the z branch zeroes x and y.
            StartGround.transform.position = new Vector3(StartGround.transform.position.x + GlobalData.CurStageLvCount * _MoveDist, 0, 0);
            if (IsStartGroundGet)
            {
                GlobalData.StartGroundPosX = (int)Mathf.Round(StartGround.transform.localPosition.x);
            }
        }

        if (GlobalData.IsVMove)
        {
            StartGround.transform.position = new Vector3(0, 0, StartGround.transform.position.z + GlobalData.CurStageLvCount * _MoveDist);
            if (IsStartGroundGet)
            {
                GlobalData.StartGroundPosZ = (int)Mathf.Round(StartGround.transform.localPosition.z);
            }
        }
    }

}
