/*
 * Tints the scene through two global shader values, a falloff color and a falloff factor, and
 * paints the main camera's background with the same color. Each frame the manager starts from the
 * normal color and factor, then blends in the cloak, hit and fadeout effects in that order, so
 * later effects sit on top of earlier ones. Cloak changes arrive through the player event handler,
 * while hits and respawn fades arrive as MessageKit events. Each effect advances its own progress
 * and maps it to a blend weight _t.
 */
using UnityEngine;

public class FalloffManager : CustomSingleton<FalloffManager> {
  HitEffect hitEffect;
  CloakEffect cloakEffect;
  FadeoutEffect fadeoutEffect;

  public bool turnOffFalloff = false;
  public bool turnOffLightmap = false;

  UnityEngine.Camera mainCamera;
  vp_FPPlayerEventHandler playerHandler;

  /// <summary>
  /// Start scales each effect's target factor from this value. With 0.1, a hit peaks at 0.12, the
  /// cloak at 0.15 and the fadeout at 0.3.
  /// </summary>
  [Range(0, 1.2f)] public float normalFalloffFactor = 0.1f;
  public Color normalFalloffColor = new Color(29 / 255f, 34 / 255f, 45 / 255f);
  Color cloakFalloffColor = new Color(50 / 255f, 80 / 255f, 150 / 255f);
  Color hitFalloffColor = new Color(200 / 255f, 100 / 255f, 100 / 255f);

  void Awake() {
    // Fetched in Awake so it is ready when OnEnable, which Unity calls next, registers with it.
    playerHandler = PlayerManager.Instance.playerHandler;
  }

  void Start() {
    mainCamera = UnityEngine.Camera.main;
    hitEffect = new HitEffect(hitFalloffColor, 12, normalFalloffFactor * 1.2f);
    cloakEffect = new CloakEffect(cloakFalloffColor, 1.0f, normalFalloffFactor * 1.5f);
    fadeoutEffect = new FadeoutEffect(Color.black, 0.2f, normalFalloffFactor * 3f);
    SetNormalFalloff();
  }

  protected virtual void OnEnable() {
    if (playerHandler != null) {
      playerHandler.Register(this);
    }
    Prime31.MessageKit.MessageKit<float>.addObserver((int)EventID.HIT_THIRD_PERSON, this.StartHitEffect);
    Prime31.MessageKit.MessageKit.addObserver((int)EventID.RESPAWN_FADE_OUT, this.StartFadeoutEffect);
  }

  protected virtual void OnDisable() {
    if (playerHandler != null) {
      playerHandler.Unregister(this);
    }
    Prime31.MessageKit.MessageKit<float>.removeObserver((int)EventID.HIT_THIRD_PERSON, this.StartHitEffect);
    Prime31.MessageKit.MessageKit.removeObserver((int)EventID.RESPAWN_FADE_OUT, this.StartFadeoutEffect);
  }

  protected virtual void OnStart_Cloak() {
    cloakEffect.Start(true);
  }

  protected virtual void OnStop_Cloak() {
    cloakEffect.Start(false);
  }

  /// <summary>
  /// A hit that lands while a flash is running is ignored rather than restarting the flash.
  /// </summary>
  void StartHitEffect(float _not_used_for_now) {
    if (!hitEffect.Active) {
      hitEffect.Start();
    }
  }

  void StartFadeoutEffect() {
    fadeoutEffect.Start();
  }

  /// <summary>
  /// Blending uses each effect's _t from the previous frame, because the effects advance only
  /// afterwards.
  /// </summary>
  void Update() {
    var newColor = normalFalloffColor;
    newColor = cloakEffect.ApplyColor(newColor);
    newColor = hitEffect.ApplyColor(newColor);
    newColor = fadeoutEffect.ApplyColor(newColor);
    SetFalloffColor(newColor);

    var newFactor = normalFalloffFactor;
    newFactor = cloakEffect.ApplyFactor(newFactor);
    newFactor = hitEffect.ApplyFactor(newFactor);
    newFactor = fadeoutEffect.ApplyFactor(newFactor);
    SetFalloffFactor(newFactor);

    hitEffect.Update(Time.deltaTime);
    cloakEffect.Update(Time.deltaTime);
    fadeoutEffect.Update(Time.deltaTime);
  }

  public void SetNormalFalloff() {
    SetFalloffColor(normalFalloffColor);
    SetFalloffFactor(normalFalloffFactor);
  }

  public void SetFalloffColor(Color color) {
    Shader.SetGlobalColor("_FalloffColor", color);
    mainCamera.backgroundColor = color;
  }

  public void SetFalloffFactor(float factor) {
    Shader.SetGlobalFloat("_FalloffFactor", factor);
  }
}

public abstract class FalloffEffect {
  protected float _progress;
  /// <summary>
  /// Blend weight used by ApplyColor and ApplyFactor. Lerp clamps it to 0..1, and it keeps its last
  /// value after the effect goes inactive.
  /// </summary>
  protected float _t;
  protected float _speed;
  protected bool _active;
  protected Color _effectColor;
  protected float _effectFalloffFactor;

  protected abstract void UpdateEffect();

  public FalloffEffect(Color effectColor, float speed, float effectFalloffFactor) {
    _effectColor = effectColor;
    _speed = speed;
    _effectFalloffFactor = effectFalloffFactor;
  }

  public bool Active {
    get { return _active; }
  }

  public virtual void Start() {
    _active = true;
    _progress = 0;
  }

  public void Update(float dt) {
    if (!_active)
      return;

    // Speed is progress per second. At 12 the hit covers its range of 2 in about 0.17 s, and at
    // 0.2 the fadeout takes 5 s to reach 1.
    _progress += _speed * dt;
    UpdateEffect();
  }

  public Color ApplyColor(Color prev) {
    return Color.Lerp(prev, _effectColor, _t);
  }

  public float ApplyFactor(float prev) {
    return Mathf.Lerp(prev, _effectFalloffFactor, _t);
  }
}

public class HitEffect : FalloffEffect {
  public HitEffect(Color effectColor, float speed, float effectFalloffFactor)
      : base(effectColor, speed, effectFalloffFactor) {
  }

  public override void Start() {
    base.Start();
  }

  protected override void UpdateEffect() {
    if (_progress >= 2.0f) {
      _active = false;
      _progress = 2.0f;
    }
    // PingPong rises then falls, so progress 0.5 and 1.5 both give 0.5, and the clamp at 2 brings
    // _t back to 0.
    _t = Mathf.PingPong(_progress, 1);
  }
}

public class CloakEffect : FalloffEffect {
  bool _turningOn;

  public CloakEffect(Color effectColor, float speed, float effectFalloffFactor)
      : base(effectColor, speed, effectFalloffFactor) {
  }

  public void Start(bool turningOn) {
    base.Start();
    _turningOn = turningOn;
  }

  protected override void UpdateEffect() {
    // Turning off counts _t down from 1, so the tint fades out over the same second it took to
    // fade in. After turning on, _t stays at 1 and holds the tint.
    _t = _turningOn ? _progress : (1 - _progress);
    if (_progress >= 1.0f) {
      _active = false;
    }
  }
}

public class FadeoutEffect : FalloffEffect {
  public FadeoutEffect(Color effectColor, float speed, float effectFalloffFactor)
      : base(effectColor, speed, effectFalloffFactor) {
  }

  protected override void UpdateEffect() {
    if (_progress >= 1.0f) {
      _active = false;
      _progress = 1.0f;
    }
    // Clamped at 1, so the fade stays fully black after it finishes, until a new Start and the
    // next Update lower it.
    _t = _progress;
  }
}
