/*
 * Swaps which of two Cinemachine virtual cameras is live each time EventBroker raises its
 * switch-camera event, by trading their priorities so the higher one takes over.
 */
using Cinemachine;
using UnityEngine;

public class CameraViewController : MonoBehaviour
{
    [SerializeField]
    private CinemachineVirtualCamera vCamZoomIn,vCamZoomOut;
    bool isZoomedIn;
    
 
    // Start is called before the first frame update
    void Start()
    {
        isZoomedIn = true;

        EventBroker.OnSwitchCamera += changeCamerasByPriority;
    }

    void changeCamerasByPriority()
    {
        // Starting zoomed in, the first event gives the zoom-out camera priority 1 and the zoom-in
        // camera 0, and the next event reverses that.
        if(isZoomedIn)
        {
            vCamZoomIn.Priority = 0;
            vCamZoomOut.Priority = 1;
        }
        else
        {
            vCamZoomIn.Priority = 1;
            vCamZoomOut.Priority = 0;
        }

        isZoomedIn = !isZoomedIn;
    }

    private void OnDisable()
    {
        EventBroker.OnSwitchCamera -= changeCamerasByPriority;
    }
}
