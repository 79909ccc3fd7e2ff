/// <summary>
/// Game-wide switches and state that the scripts share; the defaults are the game as built:
/// horizontal movement, point and fever items with the fever gauge, scores and fever by pickup
/// distance, effects by combo.
/// </summary>
public static class GlobalData
{
    // 이동
    public static bool IsHMove = true;
    public static bool IsVMove = false;
    public static int MoveDist = 2;
    public static int CurCharPos;
    public static int StartGroundPosX;
    public static int StartGroundPosZ;

    // 게임 상태
    public static bool PlayGameBool;
    public static bool IsPause;
    public static bool isJump;
    public static bool isFeverOn;
    public static bool FirstGameOverBool;
    public static bool FinalGameOverBool;
    public static bool IsCamMove;
    public static bool IsLobby;
    public static bool IsStopWatchGo;
    public static bool IsSoundPlayOn;
    public static bool IsOnStart;
    public static bool IsChangeColor;
    public static int GimmickMoveCount;
    public static int CurStageLvCount = 1;
    public static int GroundCount;
    public static int dieCount;

    // 아이템
    public static bool IsUsePointItem = true;
    public static bool IsUseFeverItem = true;
    public static bool IsUseFeverGage = true;
    public static bool IsUseMaxFeverItem = false;
    public static bool IsUseMinnaNoStress = false;
    public static bool IsFeverItemSet;
    public static float WallSetDist = 6f;
    public static int NoFeverDist = 3;
    public static int MoveWithFever;
    public static int MoveWithFeverMax = 5;
    public static int FeverOnTheGroundCount;

    // 점수
    public static bool IsGetTimeScore = false;
    public static bool IsGetDistScore = true;
    public static bool IsGetTimeFever = false;
    public static bool IsGetDistFever = true;
    public static bool IsGetTimeFX = true;
    public static bool IsGetDistFX = false;
    public static float PointGetDouble = 1f;
    public static float FeverGetDouble = 2f;
    public static float ExplosionPoint_Fever = 2f;
    public static float ExplosionPoint_Mon = 3f;
    public static float ExplosionPoint_Wall = 2f;
}
