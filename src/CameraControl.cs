/*
 * Scene camera rig, published through Instance in Awake. MoveTo places the position anchor
 * relative to a player and aims the rotation anchor at the goal look-at point. ShakeCamera plays a
 * clip on the spring anchor, and Select applies one preset index to both the position and the
 * rotation selector.
 */
using UnityEngine;

/// <summary>
/// カメラ制御
/// </summary>
public class CameraControl : DCObject
{

    /// <summary>
    /// 配置場所
    /// </summary>
    public Transform camPosAnchor;

    /// <summary>
    /// 回転
    /// </summary>
    public Transform camRotAnchor;

    /// <summary>
    /// SpringPosition制御
    /// </summary>
    public Transform camSpringAnchor;


    public DCSelectPosition CameraPosSelect;
    public DCSelectRotate CameraRotSelect;

    public static CameraControl Instance;

    void Awake()
    {
        Instance = this;
    }

    void RotateToTarget(Transform source, Transform target)
    {
        Quaternion qDir;

        // The angle's sign depends on whether the target lies at a greater x than the source.
        if (source.position.x < target.position.x)
            qDir = Quaternion.AngleAxis(Vector3.Angle(Vector3.forward, (Vector2)(target.position - source.position)), Vector3.back);
        else
            qDir = Quaternion.AngleAxis(-Vector3.Angle(Vector3.forward, (Vector2)(target.position - source.position)), Vector3.back);


        Vector3 facedir = (Quaternion.Inverse(source.rotation) * qDir).eulerAngles;

        // カメラの向きを目標物の方向へ真上に立たせるための回転値
        Quaternion sample = Quaternion.AngleAxis(-facedir.z, Vector3.back);

        source.localRotation = sample;
    }

    /// <summary>
    /// offset is in the player's local space. (0, 2, -3) places the anchor 2 units above and 3
    /// behind the player along the player's own axes.
    /// </summary>
    public void MoveTo(Transform player, Vector3 offset)
    {
        camPosAnchor.position = player.TransformPoint(offset);
        camRotAnchor.LookAt(PositionData.Instance.goalLookAtPos, new Vector3(0, 1000f, 0));
    }

    public void ShakeCamera()
    {
        camSpringAnchor.animation.Play("cameraShake");
    }

    public void Select(int num, bool isAnimated = false)
    {
        CameraPosSelect.Select(num, isAnimated);
        CameraRotSelect.Select(num, isAnimated);
    }



    /// <summary>
    /// While this control is enabled, only the main camera's AudioListener is on, and disabling
    /// switches back to the UI camera's. A missing DataClass.Instance or missing camera skips that
    /// step.
    /// </summary>
    void OnEnable()
    {
        if (DataClass.Instance == null) return;

        if (DataClass.Instance.uiCam != null)
        DataClass.Instance.uiCam.GetComponent<AudioListener>().enabled = false;

        if (DataClass.Instance.mainCam != null)
        DataClass.Instance.mainCam.GetComponent<AudioListener>().enabled = true;
    }

    void OnDisable()
    {
        if (DataClass.Instance == null) return;

        if (DataClass.Instance.uiCam != null)
        DataClass.Instance.uiCam.GetComponent<AudioListener>().enabled = true;

        if (DataClass.Instance.mainCam != null)
        DataClass.Instance.mainCam.GetComponent<AudioListener>().enabled = false;
    }

    /// <summary>
    /// Only "prepare" does anything: it jumps both selectors to preset 0 without animation. Other
    /// states and non-string arguments are ignored.
    /// </summary>
    public override void Startup(object arg)
    {
        base.Startup();

        string stateName = arg as string;
        switch (stateName)
        {
            case "prepare":
                Select(0);
                break;
        }
    }
}
