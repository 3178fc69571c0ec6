// Stand-in for Ultimate FPS's player event handlers (vp_PlayerEventHandler, vp_FPPlayerEventHandler) and vp_LocalPlayer.
using UnityEngine;

public class vp_PlayerEventHandler : vp_EventHandler
{
    public vp_Value<float> Health = new vp_Value<float>();
    public vp_Value<float> MaxHealth = new vp_Value<float>();
    public vp_Activity Dead = new vp_Activity();
    public vp_Attempt<string> SetWeaponByName = new vp_Attempt<string>();
    public vp_Message Unwield = new vp_Message();
    public vp_Attempt DepleteAmmo = new vp_Attempt();
}

public class vp_FPPlayerEventHandler : vp_PlayerEventHandler
{
    public vp_Attempt<float> PayByHealth = new vp_Attempt<float>();
    public vp_Attempt<float> CanPayByHealth = new vp_Attempt<float>();
    public vp_Attempt<float> EarnHealth = new vp_Attempt<float>();
    public vp_Attempt<float> CanEarnHealth = new vp_Attempt<float>();
    public vp_Activity Cloak = new vp_Activity();
    public vp_Value<bool> PauseWrapper = new vp_Value<bool>();
    public vp_Activity<Vector3> CameraEarthQuake = new vp_Activity<Vector3>();
    public vp_Value<GameObject> TargetedGameObject = new vp_Value<GameObject>();
}

public static class vp_LocalPlayer
{
    // The scene's (active) player event handler.
    public static vp_FPPlayerEventHandler EventHandler
    {
        get { return Object.FindObjectOfType<vp_FPPlayerEventHandler>(); }
    }
}
