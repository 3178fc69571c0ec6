// Stand-in for Ultimate FPS's vp_WeaponHandler: which of the player's weapons is wielded.
using System.Collections.Generic;
using UnityEngine;

public class vp_WeaponHandler : MonoBehaviour
{
    public List<string> WeaponNames = new List<string>();

    // The wielded weapon's name; null while none is wielded.
    public string CurrentWeaponName;

    private vp_PlayerEventHandler m_Player;

    protected virtual void Awake()
    {
        m_Player = GetComponent<vp_PlayerEventHandler>();
    }

    protected virtual void OnEnable()
    {
        if (m_Player != null)
        {
            m_Player.Register(this);
        }
    }

    protected virtual void OnDisable()
    {
        if (m_Player != null)
        {
            m_Player.Unregister(this);
        }
    }

    protected virtual bool OnAttempt_SetWeaponByName(string name)
    {
        if (!WeaponNames.Contains(name))
        {
            return false;
        }
        CurrentWeaponName = name;
        return true;
    }

    protected virtual void OnMessage_Unwield()
    {
        CurrentWeaponName = null;
    }
}
