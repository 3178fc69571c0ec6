// Stand-in for Ultimate FPS's vp_FXBullet: a hitscan bullet that hits what lies ahead of it on Start.
using UnityEngine;

public class vp_FXBullet : MonoBehaviour
{
    public float Range = 100f;
    public LayerMask HitMask = Physics.DefaultRaycastLayers;
    public float Damage = 1f;

    protected Transform m_Transform;
    protected RaycastHit m_Hit;

    protected virtual void Awake()
    {
        m_Transform = transform;
    }

    // A bullet that misses goes away at once.
    protected virtual void Start()
    {
        if (!TryHit())
        {
            TryDestroy();
        }
    }

    protected virtual bool TryHit()
    {
        if (!Physics.Raycast(m_Transform.position, m_Transform.forward, out m_Hit, Range, HitMask))
        {
            return false;
        }
        DoHit();
        return true;
    }

    protected virtual void DoHit()
    {
        TryPlaySound();
        vp_DamageHandler target = m_Hit.collider.GetComponent<vp_DamageHandler>();
        if (target != null)
        {
            target.Damage(new vp_DamageInfo(Damage, m_Transform, vp_DamageInfo.DamageType.Bullet));
        }
        TryDestroy();
    }

    // Plays the bullet's impact sound, if it has an AudioSource.
    protected void TryPlaySound()
    {
        AudioSource audio = GetComponent<AudioSource>();
        if (audio != null)
        {
            audio.Play();
        }
    }

    protected void TryDestroy()
    {
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
}
