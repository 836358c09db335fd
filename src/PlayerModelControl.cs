/*
 * Presentation hooks for the player model. ThrowBall forwards to the OnThrowBall action, and the
 * Effect_ methods play can sounds. FeverStart spawns a pop effect as a child and switches from the
 * end particles to the start particles, and FeverEnd switches back. Enabling resets the model so a
 * reused one shows no fever effects and plays idle.
 */
using System.Linq;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Playerの制御
/// </summary>
public class PlayerModelControl : MonoBehaviour {
    /// <summary>
    /// アニメーション管理
    /// </summary>
    public Animator anim;

    /// <summary>
    /// 球が投げられるタイミングでのアクション
    /// </summary>
    public DCAction OnThrowBall;


    /// <summary>
    /// 球の配置場所
    /// </summary>
    public Transform ballAnchor;

    /// <summary>
    /// ドリンクの配置場所
    /// </summary>
    public Transform drinkAnchor;

    /// <summary>
    /// 缶して炎出すエフェクト
    /// </summary>
    public GameObject feverPopEffect;

    /// <summary>
    /// フィーバー時のパーティクルコントローラー
    /// </summary>
    public ParticleSystem feverParticle;

    /// <summary>
    /// フィーバー開始時のパーティクル
    /// </summary>
    public GameObject feverPtcStart;

    /// <summary>
    /// フィーバー終了時のパーティクル
    /// </summary>
    public GameObject feverPtcEnd;

    public void Effect_CanOpen()
    {
        DCUtility.soundPopAtOrigin("canOpen");
    }

    public void Effect_CanDrink()
    {
        DCUtility.soundPopAtOrigin("drink");
    }


    /// <summary>
    /// アニメーションイベントで呼び出す
    /// </summary>
    public void ThrowBall()
    {
        OnThrowBall.doAction();
    }

    /// <summary>
    /// フィーバー中に生成したものを回収する
    /// </summary>
    private void RemoveFeverEffect()
    {
        // Copied to an array first because despawning may change the child list during the loop.
        foreach (Transform child in transform.Cast<Transform>().ToArray())
        {
            if(child.GetComponent<ParticleSystem>() != null || child.GetComponent<DCSimpleDespawn>() != null)
            {
                PoolManagerUtility.Despawn("effect", child);
            }
        }
    }

    /// <summary>
    /// フィーバー開始
    /// </summary>
    public void FeverStart()
    {
        // Spawned as a child so RemoveFeverEffect finds it on the next enable.
        PoolManager.Pools["effect"].Spawn(feverPopEffect, transform.position, transform.rotation, transform);
        feverPtcStart.SetActive(true);
        feverPtcEnd.SetActive(false);
    }

    /// <summary>
    /// フィーバー終了
    /// </summary>
    public void FeverEnd()
    {
        feverPtcStart.SetActive(false);
        feverPtcEnd.SetActive(true);
    }



    /// <summary>
    /// 有効化時にフィーバー状態を初期化する
    /// </summary>
    void OnEnable()
    {
        //フィーバタイムで生成されるものが残らないように
        RemoveFeverEffect();

        feverPtcStart.SetActive(false);
        feverPtcEnd.SetActive(false);
        // Zero emission stops new fever particles, and Clear removes those already alive.
        feverParticle.emissionRate = 0f;
        feverParticle.Clear();

        
        // A crossfade of duration 0 on layer 0 switches to "idle" at once.
        anim.CrossFade("idle", 0f, 0);
    }

    void OnDisable()
    {
        anim.CrossFade("idle", 0f, 0);
    }

}
