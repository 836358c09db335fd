/*
 * Keeps one event camera active at a time. Enabling registers this object in MainFsm, sends
 * DetachCam to the one it replaces and hides the main camera. Disabling shows the main camera and
 * clears the registration only if it still points here.
 */
using UnityEngine;
using PathologicalGames;

public class CamEvent : MonoBehaviour
{
    private GameObject playerModel;
    private GameObject gameAnchor;

    void OnEnable()
    {
        GameObject previousEventCam = MainFsm.eventCamControlObj;
        MainFsm.eventCamControlObj = this.gameObject;

        if (previousEventCam != null)
        {
            previousEventCam.SendMessage("DetachCam", SendMessageOptions.DontRequireReceiver);
        }
        MainFsm.mainCam.gameObject.SetActive(false);

    }

    void OnDisable()
    {
        MainFsm.mainCam.gameObject.SetActive(true);

        if (MainFsm.eventCamControlObj == this.gameObject)
        {
            MainFsm.eventCamControlObj = null;
        }
    }

    public void DetachCam()
    {
        PoolManager.Pools["effect"].Despawn(transform);
    }
}
