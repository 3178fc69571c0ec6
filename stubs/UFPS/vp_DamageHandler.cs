// Stand-in for Ultimate FPS's damage handling (vp_DamageInfo, vp_DamageHandler, vp_FPPlayerDamageHandler).
using UnityEngine;

public class vp_DamageInfo
{
    public enum DamageType
    {
        Unknown,
        Bullet
    }

    public float Damage;
    public Transform Source;
    public DamageType Type;

    public vp_DamageInfo(float damage, Transform source, DamageType type)
    {
        Damage = damage;
        Source = source;
        Type = type;
    }
}

public class vp_DamageHandler : MonoBehaviour
{
    public float MaxHealth = 1f;
    public float CurrentHealth;

    protected virtual void Awake()
    {
        CurrentHealth = MaxHealth;
    }

    // Takes the damage while enabled, active and alive; at or below 0 health the object dies.
    public virtual void Damage(vp_DamageInfo damageInfo)
    {
        if (!enabled || !gameObject.activeInHierarchy || !IsAlive)
        {
            return;
        }
        CurrentHealth -= damageInfo.Damage;
        if (CurrentHealth <= 0f)
        {
            Die();
        }
    }

    protected virtual bool IsAlive
    {
        get { return CurrentHealth > 0f; }
    }

    public void Damage(float damage)
    {
        Damage(new vp_DamageInfo(damage, null, vp_DamageInfo.DamageType.Unknown));
    }

    public virtual void Die()
    {
        gameObject.SetActive(false);
    }
}

// The player's health lives here and is reached through the player handler's Health and MaxHealth.
public class vp_FPPlayerDamageHandler : vp_DamageHandler
{
    private vp_FPPlayerEventHandler m_Player;

    protected virtual float OnValue_Health
    {
        get { return CurrentHealth; }
        set { CurrentHealth = value; }
    }

    protected virtual float OnValue_MaxHealth
    {
        get { return MaxHealth; }
        set { MaxHealth = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_Player = GetComponent<vp_FPPlayerEventHandler>();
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

    // No damage while dead; otherwise health may fall from any value, 0 included, to death.
    protected override bool IsAlive
    {
        get { return !m_Player.Dead.Active; }
    }

    // The player does not disappear: the Dead activity starts.
    public override void Die()
    {
        m_Player.Dead.Start();
    }
}
