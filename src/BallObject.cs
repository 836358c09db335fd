/*
 * Controls one pooled ball from the throw to the result. OnEnable resets the per-throw state and
 * keeps the ball kinematic. Init launches it on a computed arc, attaches fever or super-shot
 * effects and, for the player's ball outside versus games, picks a random super-shot camera.
 * Entering GoalTop and then GoalBottom counts as a goal, and an earlier GoalRing hit turns a clean
 * goal into a normal one. A timeout, a fall below y -5 or too many collisions report a miss.
 * isJudgeEnd stops a miss from being reported after a goal or after another miss, and isGoalBall
 * stops a second goal report.
 */
using System.Linq;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 球を投げたときの制御につかうボール
/// </summary>
public class BallObject : MonoBehaviour
{
    /// <summary>
    /// ゴール時パーティクル
    /// </summary>
    public GameObject goalParticle;
    /// <summary>
    /// クリーンゴール時パーティクル
    /// </summary>
    public GameObject cleanGoalParticle;
    /// <summary>
    /// フィーバー発動中パーティクル
    /// </summary>
    public GameObject feverParticle;
    /// <summary>
    /// スーパーショット発動中パーティクル
    /// </summary>
    public GameObject superShotParticle;

    /// <summary>
    /// フィーバー時ゴール時パーティクル
    /// </summary>
    public GameObject feverGoalParticle;


    /// <summary>
    /// 放られたボールが存在する時間
    /// </summary>
    public float destroyTime = 5f;
    /// <summary>
    /// 経過時間
    /// </summary>
    private float timer;
    /// <summary>
    /// フラグ
    /// </summary>
    private bool isStarted;

    /// <summary>
    /// フィーバー発動フラグ
    /// </summary>
    [HideInNormalInspector]
    public bool isFever;
    /// <summary>
    /// スーパーショット発動フラグ
    /// </summary>
    [HideInNormalInspector]
    public bool isSuperShot;

    /// <summary>
    /// ゴール上部を通過したフラグ
    /// </summary>
    private bool isGoalTopPass;
    /// <summary>
    /// リングに当たったと判断フラグ
    /// </summary>
    private bool isGoalRingConflict;

    /// <summary>
    /// コライダーによるゴール確認中に他の条件のせいでゴールが判定されない問題を防ぐためのもの
    /// </summary>
    [HideInNormalInspector]
    public bool isGoalBall;
    /// <summary>
    ///ライバルが投げる時は触れないようにするフラグ
    /// </summary>
    [HideInNormalInspector]
    public bool isRivalBall;
    /// <summary>
    /// ゴールの判定が終わったかどうかのフラグ
    /// </summary>
    [HideInNormalInspector]
    public bool isJudgeEnd;


    /// <summary>
    /// 衝突回数
    /// </summary>
    public int collideCount;

    /// <summary>
    /// カーブによるボールの音量の制御
    /// </summary>
    public AnimationCurve ballVolume;

    /// <summary>
    /// Runs each time the object is enabled, as when the pool spawns it again. It clears the flags
    /// and counters left by the previous throw and makes the body kinematic, so physics does not
    /// move the ball until Init.
    /// </summary>
    void OnEnable()
    {
        RemoveFeverEffect();

        isGoalTopPass = false;
        isGoalRingConflict = false;
        isGoalBall = false;
        isJudgeEnd = false;
        timer = 0;
        collideCount = 0;
        isStarted = false;
        rigidbody.isKinematic = true;
    }

    /// <summary>
    /// 指定距離飛ばすための計算
    /// </summary>
    /// <param name="startPosition">スタート地点</param>
    /// <param name="finalPosition">ターゲット地点</param>
    /// <param name="maxHeightOffset">ターゲットの高さからの到達点の高</param>
    /// <param name="rangeOffset">飛ばす距離を調整するための値</param>
    /// <returns></returns>
    private Vector3 findInitialVelocity(Vector3 startPosition, Vector3 finalPosition, float maxHeightOffset = 0.6f, float rangeOffset = 0.11f)
    {
        // The launch velocity peaks at maxHeight. v.y lifts the ball from its start height to that
        // peak, and the x-z speed covers the range in the rise time plus the fall time to the
        // target height. Example with gravity -9.81, start (0,0,0), target (0,3,5) and Init's
        // values 10 and 0.11: range 5.11 and apex 13, v.y ≈ 15.97, rise ≈ 1.63 s, fall ≈ 1.43 s,
        // x-z speed ≈ 5.11/3.06 ≈ 1.67.
        Vector3 v = new Vector3();
        // X-Z平面上での変位ベクトルを求める
        var diff_xz = new Vector3(finalPosition.x, 0.0f, finalPosition.z)
            - new Vector3(startPosition.x, 0.0f, startPosition.z);

        float range = diff_xz.magnitude + rangeOffset;

        // X-Z平面上での単位ベクトルを求める
        var dir_xz = diff_xz.normalized;

        // 最高到達点の高さ (発射出来る高さによって制約があるので調整してください)
        float maxHeight = finalPosition.y + maxHeightOffset;
        // When half the range is higher, the apex is raised to it, so long shots arc higher: a
        // range of 30 gives an apex of at least 15. The apex must not lie below the start height,
        // or the square roots below get a negative argument.
        if (range / 2f > maxHeight) maxHeight = range / 2f;


        // v_y方向の初速度を求める
        v.y = Mathf.Sqrt(-2.0f * Physics.gravity.y * (maxHeight - startPosition.y));

        // 上昇にかかる時間
        var time_o = Mathf.Sqrt(-2.0f * (maxHeight - startPosition.y) / Physics.gravity.y);

        // 下降にかかる時間
        var time_d = Mathf.Sqrt(-2.0f * (maxHeight - finalPosition.y) / Physics.gravity.y);

        // v_xz方向の速度を求める
        var time_ud = time_o + time_d;
        float v_xz = range / time_ud;

        v.x = v_xz * dir_xz.x;
        v.z = v_xz * dir_xz.z;

        return v;
    }

    /// <summary>
    /// 活動開始
    /// </summary>
    /// <param name="target">狙う位置(ボール初期状態)</param>
    /// <param name="controlVector">飛ばす量調整</param>
    /// <param name="isFever">フィーバー中</param>
    /// <param name="isSuperShot">スーパーショット中</param>
    /// <param name="isRivalBall">相手チームのボール</param>
    public void Init(Vector3 target, Vector3 controlVector, bool isFever, bool isSuperShot, bool isRivalBall = false)
    {
        if (!gameObject.activeSelf) return;

        transform.SetParent(GameObject.FindGameObjectWithTag("GameAnchor").transform);

        isStarted = true;

        // Facing the target puts the relative force controlVector and the spin torque in a frame
        // that points at the target.
        transform.LookAt(target);

        // The body is handed to physics with zero velocity, so each throw starts from rest before
        // the forces are added.
        rigidbody.isKinematic = false;
        rigidbody.velocity = Vector3.zero;

        this.isFever = isFever;
        this.isSuperShot = isSuperShot;

        // Rival balls get no particles and no camera. The player's effects are spawned as children
        // of the ball, where RemoveFeverEffect looks for them on the next enable.
        if (!isRivalBall)
        {
            if (isFever)
            {
                PoolManager.Pools["effect"].Spawn(feverParticle, transform.position, transform.rotation, transform);
            }

            if (isSuperShot)
            {
                PoolManager.Pools["effect"].Spawn(superShotParticle, transform.position, transform.rotation, transform);

                //スーパーショットのカメラはランダムで選ぶ
                if (DataClass.Instance.gameData.currentGameType != GameType.VersusGame)
                {
                    // Integer Random.Range leaves out its upper bound, so 0–4 are drawn. The post
                    // camera has a 3 in 5 chance, and each of the two cameras spawned as a child
                    // of the ball has 1 in 5.
                    switch (Random.Range(0, 5))
                    {
                        case 0:
                        case 1:
                        case 2:
                            CameraAttachPost cameraPost = PoolManager.Pools["effect"].Spawn("postCam",
                                        PositionData.Instance.GetPostCamPos().position, Quaternion.identity).GetComponent<CameraAttachPost>();
                            cameraPost.Init(this);
                            break;
                        case 3:
                            CameraAttachToBall cameraBall = PoolManager.Pools["effect"].Spawn("ballCamAnim",
                                        transform.position, transform.rotation, transform).GetComponent<CameraAttachToBall>();
                            cameraBall.Init(this);
                            break;
                        case 4:
                            PoolManager.Pools["effect"].Spawn("ballCamAnim2",
                                        transform.position, transform.rotation, transform);
                            break;
                    }
                }
            }
        }

        //投げるの計算
        rigidbody.AddForce(findInitialVelocity(transform.position, target, 10f, 0.11f) * 50f);


        //スライドから加速させる
        rigidbody.AddRelativeForce(controlVector);

       

        //ボールに回転を加える
        rigidbody.AddRelativeTorque(new Vector3(Random.Range(-200f, -300f), 0f, 0f));


        // OnTriggerEnter reads this field to skip player-only sounds and effects. The ball is also
        // stored as the latest player or rival ball in the shared game data.
        this.isRivalBall = isRivalBall;
        if (isRivalBall) DataClass.Instance.gameData.rivalLastBall = this;
        else DataClass.Instance.gameData.lastBall = this;
    }

    /// <summary>
    /// 判定用あたり判定
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {

        // The two triggers are checked separately. A goal needs GoalTop to have been entered
        // earlier in this throw, so touching only the lower trigger does not count.
        if (other.gameObject.tag == "GoalTop")
        {
            //先にバーに入った
            isGoalTopPass = true;
        }

        // isGoalBall blocks a second goal if the lower trigger is entered again. The goal sound's
        // third argument follows the combo, and because Lerp clamps t, combo 0 gives 0.8, combo 10
        // gives 1.15 and combo 20 or more gives 1.5.
        if (other.gameObject.tag == "GoalBottom" && isGoalTopPass && !isGoalBall)
        { 
            //「判定用下判定」に入り、ゴールを通ったと思われる

            //ゴール音ならしすぎるとうるさいのでコンボで音量と音程変える
            if (!isRivalBall)
                DCUtility.soundPop("goal", transform.position
                   , Mathf.Lerp(0.8f, 1.5f, DataClass.Instance.gameData.Combo / 20f)
                   , false);

            if (isSuperShot && !isRivalBall)
            {
                DCUtility.soundPop("powerGoal", transform.position, false);
            }
            else
            {
                DCUtility.soundPop("net", transform.position, false);
            }

            // A GoalRing hit earlier in this throw makes it a normal goal. Without one it is a
            // clean goal, which also shakes the camera for the player's ball.
            if (isGoalRingConflict)
            {
                //ボールがリングに当たって入った
                DataClass.Instance.gameControl.GoalEvent(this);

                if (!isRivalBall)
                {
                    if (isFever) PoolManager.Pools["effect"].Spawn(feverGoalParticle, PositionData.Instance.goalParticlePosition.position, Quaternion.identity);
                    PoolManager.Pools["effect"].Spawn(goalParticle, PositionData.Instance.goalParticlePosition.position, Quaternion.identity);
                }

                // Both flags mark the throw as judged, so BallDespawn and the fall check in Update
                // report no miss afterwards.
                isGoalBall = isJudgeEnd = true;
            }
            else
            {
                //クリーンに入った
                DataClass.Instance.gameControl.CleanGoalEvent(this);

                if (!isRivalBall)
                {
                    PoolManager.Pools["effect"].Spawn(cleanGoalParticle, PositionData.Instance.goalParticlePosition.position, Quaternion.identity);

                    if (isFever) PoolManager.Pools["effect"].Spawn(feverGoalParticle, PositionData.Instance.goalParticlePosition.position, Quaternion.identity);

                    CameraControl.Instance.ShakeCamera();
                }

                isGoalBall = isJudgeEnd = true;
            }

            
        }

       
    }

    void OnCollisionEnter(Collision collision)
    {
        // Every collision counts, and the 11th despawns the ball. The sound handling below still
        // runs for that same hit.
        collideCount++;
        if (collideCount > 10)
        {
            BallDespawn();
        }

        if (collision.gameObject.tag == "GoalRing")
        {
            isGoalRingConflict = true;
            DCUtility.soundPop("rim", transform.position, false);
        }
        else
        {
            // Non-rim hits play a bounce sound whose volume is read from ballVolume at the seconds
            // since launch. Values of 0.1 or less stay silent.
            if (ballVolume.Evaluate(timer) > 0.1f)
            {
                DCUtility.soundPopVolume("dribble", ballVolume.Evaluate(timer), transform.position, false);
            }
        }
        

    }

    /// <summary>
    /// ゴールしたボールにはエフェクトがついたままなので削除
    /// </summary>
    private void RemoveFeverEffect()
    {
        // Children are copied to an array first because despawning may change the child list
        // during the loop. Only children with a ParticleSystem or DCSimpleDespawn go back to the
        // effect pool.
        foreach (Transform child in transform.Cast<Transform>().ToArray())
        {
            if (child.GetComponent<ParticleSystem>() != null || child.GetComponent<DCSimpleDespawn>() != null)
            {
                PoolManagerUtility.Despawn("effect", child);
            }
        }
    }


    /// <summary>
    /// Ends the throw and returns the ball to the "ball" pool. A miss is reported only if nothing
    /// has been judged yet.
    /// </summary>
    public void BallDespawn()
    {
        timer = 0;
        isStarted = false;
        if (!isGoalBall && !isJudgeEnd)
        {
            DataClass.Instance.gameControl.NoGoalEvent(this);
        }
        isJudgeEnd = true;

        PoolManagerUtility.Despawn("ball", transform);
    }

    void Update()
    {
        if (isStarted)
        {
            timer += Time.deltaTime;
            // After destroyTime (5 s by default) the ball is despawned. BallDespawn sets
            // isJudgeEnd, so the fall check later in the same frame stays quiet.
            if (timer > destroyTime)
            {
                BallDespawn();
            }

            //ボールが落ちた
            if (transform.position.y < -5f && !isJudgeEnd)
            {
                // Below y -5 an unscored ball reports a miss, and the throw is marked judged
                // either way. The ball itself stays live until the timer despawns it.
                if (!isGoalBall)
                {
                    DataClass.Instance.gameControl.NoGoalEvent(this);
                }
                isJudgeEnd = true;
            }
        }
    }
}
