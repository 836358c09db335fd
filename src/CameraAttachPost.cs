using UnityEngine;

public class CameraAttachPost : MonoBehaviour {

    /// <summary>
    /// 追従するカメラ
    /// </summary>
    public Transform camObj;
    /// <summary>
    /// 滞在時間
    /// </summary>
    public float duration;

    /// <summary>
    /// メインのカメラの参照
    /// </summary>
    private Camera mainCam;

    /// <summary>
    /// 終了時間
    /// </summary>
    private float endTime;
    /// <summary>
    /// 対象ボール
    /// </summary>
    private BallObject ballObj;

    /// <summary>
    /// スタートしているかどうか
    /// </summary>
    private bool isStart;

    /// <summary>
    /// 起動パラメータ設定、メインカメラを切る
    /// </summary>
    /// <param name="ball"></param>
    public void Init(BallObject ball)
    {
        // The main camera stays off until this object is disabled.
        isStart = true;
        ballObj = ball;

        mainCam = MainFsm.mainCam;
        endTime = Time.time + duration;
        mainCam.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        isStart = false;
        // mainCam is null if this is disabled before Init has ever run.
        if (mainCam != null)
        {
            //メインカメラをマスターに戻す
            mainCam.gameObject.SetActive(true);
        }
    }


    void Update()
    {
        //スタートしていない時は止める
        if (!isStart) return;

        //ゴールしていないならボールに注目
        if (!ballObj.isGoalBall)
        {
            // After a goal the camera keeps its last facing.
            camObj.LookAt(ballObj.transform, Vector3.up * 1000f);
        }

        // Deactivating fires OnDisable, which turns the main camera back on.
        if (Time.time > endTime) this.gameObject.SetActive(false);
    }
}
