/*
 * Timed camera that hides the main camera while enabled and keeps turning toward PositionData's
 * goalPoint. duration seconds after enabling it deactivates itself, and OnDisable then shows the
 * main camera again.
 */
using UnityEngine;

public class CameraAttachToBall2 : MonoBehaviour {
    private Camera mainCam;
    private Transform post;
    public float duration;
    private bool isStart;
    private float endTime;
    void OnEnable()
    {
        isStart = true;
        endTime = Time.time + duration;

        mainCam = MainFsm.mainCam;

        //ボールが来る先を見る
        post = PositionData.Instance.goalPoint;

        //メインカメラを切る
        mainCam.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        isStart = false;
        if (mainCam != null)
        {
            //メインカメラをマスターに戻す
            mainCam.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        if (!isStart) return;

        transform.LookAt(post, Vector3.up * 1000f);

        if (Time.time > endTime) this.gameObject.SetActive(false);
    }
}
