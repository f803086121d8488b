/*
 * Plays one sound at a world position, chosen by a numeric code. The method moves the chosen sound
 * object's transform to pos, then schedules that object's AudioSource on the audio DSP clock.
 * Codes 0, 1 and 2 pick at random among two, three and two variants. Codes 3, 4 and 5 each have a
 * single sound. Any other value plays nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundScript : MonoBehaviour
{
    /// <summary>
    /// Each sound field must hold an object with an AudioSource component, because its source is
    /// looked up only when the sound is requested.
    /// </summary>
    public Transform ParrySound1;

    public Transform ParrySound2;

    public Transform SwordHitSound1;

    public Transform SwordHitSound2;

    public Transform SwordHitSound3;

    public Transform DodgeSound1;

    public Transform DodgeSound2;

    public Transform ArrowShotSound;

    public Transform ArrowHitSound;

    public Transform GruntSound;

    public virtual void RequestSound(int val, Vector3 pos)
    {
        // t only selects a variant; the initial 1 is overwritten in every branch that reads it.
        var t = 1;
        if (val == 0)
        {
            // The integer Range excludes its maximum, so t is 1 or 2 and each parry variant has an
            // even chance.
            t = UnityEngine.Random.Range(1, 3);
            if (t == 1)
            {
                this.ParrySound1.position = pos;
                // The start time is dspTime plus 0.1, i.e. 0.1 s after the current audio clock
                // reading.
                this.ParrySound1.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
            }
            if (t == 2)
            {
                this.ParrySound2.position = pos;
                this.ParrySound2.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
            }
        }
        if (val == 1)
        {
            // The upper bound 4 yields 1, 2 or 3, one for each sword-hit variant.
            t = UnityEngine.Random.Range(1, 4);
            if (t == 1)
            {
                this.SwordHitSound1.position = pos;
                this.SwordHitSound1.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
            }
            if (t == 2)
            {
                this.SwordHitSound2.position = pos;
                this.SwordHitSound2.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
            }
            if (t == 3)
            {
                this.SwordHitSound3.position = pos;
                this.SwordHitSound3.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
            }
        }
        if (val == 2)
        {
            t = UnityEngine.Random.Range(1, 3);
            if (t == 1)
            {
                this.DodgeSound1.position = pos;
                this.DodgeSound1.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
            }
            if (t == 2)
            {
                this.DodgeSound2.position = pos;
                this.DodgeSound2.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
            }
        }
        if (val == 3)
        {
            this.ArrowShotSound.position = pos;
            // The arrow shot has no added delay, unlike the other codes.
            this.ArrowShotSound.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime);
        }
        if (val == 4)
        {
            this.ArrowHitSound.position = pos;
            this.ArrowHitSound.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.1f);
        }
        if (val == 5)
        {
            this.GruntSound.position = pos;
            // The grunt waits 0.05 s, half the delay of the other delayed sounds.
            this.GruntSound.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + 0.05f);
        }
    }
}
