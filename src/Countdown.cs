/*
 * Runs an on-screen countdown. Start schedules a timer that posts message 23 when it expires. Each
 * frame while that timer is active, Update shows the remaining time, keeps the looping audio
 * source playing and plays a blip whenever the seconds value it reads changes. CancelCountdown
 * stops the sound, the timer and the label together.
 */
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.UI;

internal class Countdown : MonoBehaviour
{
    public float countdownTime = 300f;  // 5min
    private vp_Timer.Handle m_Timer = new vp_Timer.Handle();
    private int m_LastSecond = 0;
    [SerializeField] private Text label;
    AudioSource audioSource;

    public AudioClip m_BlipSound = null;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartCountdown(countdownTime);
        label.enabled = true;
    }

    void Update()
    {
        if (m_Timer.Active)
        {
            label.text = vp_TimeUtility.TimeToString(m_Timer.DurationLeft, false, true, true, false, true, false, ':');
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }

            if (m_LastSecond != vp_TimeUtility.TimeToUnits(m_Timer.Duration).seconds)
            {
                audioSource.PlayOneShot(m_BlipSound);
                m_LastSecond = vp_TimeUtility.TimeToUnits(m_Timer.Duration).seconds;
            }
        }
    }

    private void StartCountdown(float time)
    {
        // vp_Timer.In runs the delegate after time seconds and binds it to m_Timer, which Update
        // polls for Active and DurationLeft and which CancelCountdown cancels before the delegate
        // can fire.
        vp_Timer.In(time,
            delegate ()
            {
                MessageKit.post(23);
            }, this.m_Timer);
    }

    public void CancelCountdown()
    {
        audioSource.Stop();
        m_Timer.Cancel();
        label.enabled = false;
    }
}
