/*
 * Camera spawned as a child of a thrown ball. While it is enabled the main camera is hidden, and
 * Init supplies the ball. Once that ball has scored, Update moves the camera under the GameAnchor
 * object so it stops travelling with the ball.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// ボールに追従するカメラ
/// </summary>
public class CameraAttachToBall : MonoBehaviour {
    private Camera mainCam;
    private BallObject ballObj;

    private GameObject gameAnchor;
    void OnEnable()
    {
        mainCam = MainFsm.mainCam;

        gameAnchor = GameObject.FindGameObjectWithTag("GameAnchor");

        //メインカメラを切る
        mainCam.gameObject.SetActive(false);
    }

    public void Init(BallObject ball)
    {
        ballObj = ball;
    }

    void OnDisable()
    {
        //メインカメラをマスターに戻す
        mainCam.gameObject.SetActive(true);
    }

    public void DetachCam()
    {
        PoolManager.Pools["effect"].Despawn(transform);
    }

    void Update()
    {
        // Nothing happens until Init has provided a ball.
        if (ballObj == null) return;

        //ゴールしたらボールから離す
        if (ballObj.isGoalBall && transform.parent != gameAnchor.transform)
        {
            transform.SetParent(gameAnchor.transform);
        }
    }
}
