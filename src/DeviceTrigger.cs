using UnityEngine;

/// <summary>
/// Base of a device that a switch starts. runDevice is set while it should run; the device sets
/// triggered once its work is done.
/// </summary>
public class DeviceTrigger : MonoBehaviour
{
    public bool runDevice;
    public bool triggered;

    public void StartDevice()
    {
        runDevice = true;
    }
}
