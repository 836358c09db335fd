using UnityEngine;

/// <summary>
/// ゲームで使う場所
/// </summary>
public class PositionData : MonoBehaviour
{
    /// <summary>
    /// A static reference; the last PositionData to wake replaces any earlier one.
    /// </summary>
    public static PositionData Instance;

    /// <summary>
    /// プレイヤーが生成される候補地
    /// </summary>
    public BoxCollider[] playerArea;

    /// <summary>
    /// 3Ptボールが飛んでくる範囲
    /// </summary>
    public BoxCollider[] ThreePtBallArea;

    /// <summary>
    /// ゴールポイント
    /// </summary>
    public Transform goalPoint;

    /// <summary>
    /// ゴールを基準にカメラが回転して見るポジション
    /// </summary>
    public Transform goalLookAtPos;


    public Transform[] postCamPos;

    /// <summary>
    /// ゴールに入った時にパーティクル出る場所
    /// スーパーフィーバーエフェクトが出現する位置でもある
    /// </summary>
    public Transform goalParticlePosition;

    /// <summary>
    /// プレイヤーが入場する場所
    /// </summary>
    public Transform playerEnterPos;
    public Transform playerEnterVS1;
    public Transform playerEnterVS2;

    /// <summary>
    /// ランダムにプレイヤーのポジションを返す
    /// </summary>
    /// <returns></returns>
    public Vector3 GetRandomPlayerPos()
    {
        // The integer Range excludes the upper bound, so any area can be picked. An empty array
        // throws IndexOutOfRangeException.
        BoxCollider box = playerArea[Random.Range(0, playerArea.Length)];

        return DCUtility.getRandomPosFromCollider(box);
    }

    /// <summary>
    /// 3Ptボールが飛んでくる処
    /// </summary>
    /// <returns></returns>
    public Vector3 GetRandom3PtPos()
    {
        // Same rule as above: any entry can be picked, and an empty array throws.
        BoxCollider box = ThreePtBallArea[Random.Range(0, ThreePtBallArea.Length)];

        return DCUtility.getRandomPosFromCollider(box);
    }

    /// <summary>
    /// ゴールに入った時の位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetGoalInPos()
    {
        // World position of goalPoint.
        return goalPoint.position;
    }

    public Transform GetPostCamPos()
    {
        // Picks any post camera transform. An empty array throws IndexOutOfRangeException.
        return postCamPos[Random.Range(0, postCamPos.Length)];
    }

    /// <summary>
    /// ゲーム開始時にインスタンスを登録
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
}
