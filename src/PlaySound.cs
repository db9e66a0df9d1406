/*
 * Plays a random clip from Sound through an AudioSource added to the scene's AudioListener object
 * rather than to this object. Looping, long or pitch-stepping sounds get a private source in pAS.
 * All other sounds share one static source AS, which is counted by Count and released when the
 * last counted instance is destroyed. Start subscribes to a SoundGroup for volume and runs setup
 * in OnEnable, which plays after StartDelay or once the object is on screen. Update pauses and
 * resumes the private source with Time.timeScale.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaySound : MonoBehaviour
{
    [Range(0,2)]
	public float Volume = 1;
    public AudioClip[] Sound;
	public bool Loop;
	public bool LongSound;

    public float RandomPitch;
	public float AdditivPitch;
    public float AdditivTime = 3;

    public bool PlayOnScreen ;

    public bool PlayOnStart = true;
    public bool PlayOneTime ;

    public bool NoPause;
	public bool BreakOnDestroy;

	public float StartDelay;
	public float StartPlayTime;
    public string GroupName = String.Empty;

    private SoundGroup Group;

    /// <summary>
    /// Shared by every instance without a private source; each Play reassigns its clip, volume and
    /// start time, so the last caller wins.
    /// </summary>
    private static AudioSource AS;
    private static int Count;

	/// <summary>
	/// Lives on the listener object, not on this one, so it can keep playing after this component
	/// is destroyed.
	/// </summary>
	internal AudioSource pAS;

    /// <summary>
    /// False until Start runs, so Unity's OnEnable before Start does nothing; Start then calls
    /// OnEnable itself.
    /// </summary>
    private bool isStarting;
    private bool Pause;
    private bool Counted;

    /// <summary>
    /// Keyed by game object name, so all instances with the same name share one pitch-step counter.
    /// </summary>
    private static Dictionary<string, SPitch> AdditivPitchCount;

    /// <summary>
    /// Static, so the listener lookup is shared and repeated only when the object is missing or
    /// inactive.
    /// </summary>
    private static GameObject Lisner;

    /// <summary>
    /// Counts quick repeats: each read of PitchCount raises the step, resets it to 0 if more than
    /// timer seconds passed since the last read, and records the time.
    /// </summary>
    class SPitch
    { 
        private float StartTime;
        private float timer;
        private int _pitch;

		public SPitch(float tm) 
        { 
            timer = tm;
            _pitch = 0;

            StartTime = Time.time;
        }

        public int PitchCount
        { 
            get
            { 
                _pitch++;

                // With timer 3, reads at 0, 1 and 2 seconds return 1, 2 and 3; a read at 6 seconds
                // returns 0.
                if (Time.time - StartTime > timer)
                {
                    _pitch = 0;
                }
                StartTime = Time.time;

                return _pitch;
            }
        }
    }

	public void Start () 
    {
        if (GroupName == string.Empty) {
            GroupName = "SFX";
        }

        Group = SoundGroup.GetGroup(GroupName);
        if (Group != null) {
            // Subscribed once here and removed in OnDestroy, so group volume changes reach
            // SetVolume.
            Group.VolumeChange += SetVolume;
        }
        isStarting = true;
        OnEnable();
	}

    private void Update()
    {
        if (pAS && !NoPause)
        {
            // The Pause flag makes Pause and UnPause fire once per timeScale change, not every
            // frame.
            if (Time.timeScale == 0 && !Pause)
            {
                pAS.Pause();
                Pause = true;
            }

            if (Time.timeScale != 0 && Pause)
            {
                pAS.UnPause();
                Pause = false;
            }
        }
    }

    /// <summary>
    /// vol is the group volume; with no private source this rewrites the shared AS for every
    /// instance using it.
    /// </summary>
    public void SetVolume(float vol) {
        if (pAS) {
            pAS.volume = Volume * vol;
        } else { 
            AS.volume = Volume * vol;
        }
    }

    /// <summary>
    /// Only looping sounds stop on disable; one-shots play on.
    /// </summary>
    public void OnDisable() {
        if (Loop) {
            Stop();
        }
    }

    void OnEnable()
    {
        if (!isStarting) {
            return;
        }

        if (!Lisner || !Lisner.activeSelf) {
            var item = FindObjectOfType<AudioListener>();
            // With no AudioListener in the scene the component removes itself.
            if (!item) { Destroy(this); return;
            } else {
                Lisner = item.gameObject;
            }

            
        	if (!Lisner) {
            	Lisner = Camera.main.gameObject.AddComponent<AudioListener>().gameObject;
        	}
        }

        // Without clips there is nothing to play, so the component removes itself.
        if (Sound == null || Sound.Length == 0) {
            Destroy(this);
            return;    
        }
        
        if (AdditivPitch != 0)
        {
            if (AdditivPitchCount == null) {
                AdditivPitchCount = new Dictionary<string, SPitch>();
            }
            // The first instance with a given name creates the counter with its own AdditivTime,
            // and later ones reuse it.
            if (!AdditivPitchCount.ContainsKey(name)) {
                AdditivPitchCount.Add(name, new SPitch(AdditivTime));
            }
        }

        if (Sound.Length > 0 && isStarting)
        {

            // Loops, long sounds and pitch steps get a private source; everything else goes
            // through the shared AS.
            if (Loop || LongSound || AdditivPitch!=0)
            {
                if (!pAS) {
                    pAS = Lisner.AddComponent<AudioSource>();
                }
                pAS.clip = Sound[UnityEngine.Random.Range(0, Sound.Length)];

                if (!pAS.clip) {
                    Debug.LogError(gameObject.name + " No Sound clip");
                }

    			pAS.loop = Loop;
			    pAS.volume = Volume;
                if (Group) {
                    pAS.volume *= Group.Volume;
                }
                // RandomPitch 0.2 gives a pitch from 1 to 1.2.
                pAS.pitch = 1 + UnityEngine.Random.Range(0, RandomPitch);
				pAS.playOnAwake = PlayOnStart; 
                
            }
            else
            {
                // Counted once, on the first enable, and uncounted once on destroy.
                if (!Counted) {
                    Count++;
                    Counted = true;
                }
                if (AS == null)
                {
                AS = Lisner.AddComponent<AudioSource>();
                }

                AS.clip = Sound[UnityEngine.Random.Range(0, Sound.Length)];
			    AS.volume = Volume;
                if (Group) {
                    AS.volume *= Group.Volume;
                }
                AS.pitch = 1 + UnityEngine.Random.Range(0, RandomPitch);
				AS.playOnAwake = PlayOnStart; 
                
            }   
            
        } 
        
        // Each enable after Start schedules playback again, so re-enabling the object replays the
        // sound.
        if (PlayOnStart) {
			StartCoroutine(DelayedStart());
        }

		if (PlayOnScreen) {
			StartCoroutine(ScreenPlay());
		}
	}

    IEnumerator DelayedStart()
    {
        if (StartDelay > 0)
        {
            yield return new WaitForSeconds(StartDelay);
        }
        this.Play();
    }

	/// <summary>
	/// Waits for CameraSlider.Instance, then plays once when this position enters its rect, without
	/// restarting a clip already playing, and stops once it leaves.
	/// </summary>
	IEnumerator ScreenPlay()
    {
		bool wait = true;
		while(!CameraSlider.Instance) {
			yield return null;
		}
		while(wait) {
			if (CameraSlider.Instance.InRect(transform.position)) {
				Play(false);
				wait = false;
			}
			yield return null;
		}

		wait = true;
		while(wait) {
			if (!CameraSlider.Instance.InRect(transform.position)) {
				Stop();
				wait = false;
			}
			yield return null;
		}
	}

    public void Play()
    {
        Play(true);
    }
	public void Play(bool RestartPlay)
    {

        // Before Start, OnEnable returns at once because isStarting is still false, so no source
        // is built.
        if (!pAS && !AS)
        {
            OnEnable();
        }

        // A group found here only scales volume; it is not subscribed to VolumeChange.
        if (!Group) {
            Group = SoundGroup.GetGroup("SFX");
        }

        float pitch = 0;
        if (AdditivPitch != 0)
        {
            if (AdditivPitchCount != null) {
                // One step higher for each quick repeat, back to the base pitch after a gap.
                pitch = AdditivPitchCount[name].PitchCount * AdditivPitch;
            }
        }

        if (pAS != null)
        {
            // With RestartPlay false, a clip that is already playing is left alone.
            if (RestartPlay || !pAS.isPlaying)
            {
                pAS.pitch = 1 + UnityEngine.Random.Range(0, RandomPitch) + pitch;
				pAS.clip = Sound[UnityEngine.Random.Range(0, Sound.Length)];
				pAS.loop = Loop;
				pAS.volume = Volume;
				// Playback starts StartPlayTime seconds into the clip.
				pAS.time = StartPlayTime;
                if (Group)
                {
                    pAS.volume *= Group.Volume;
                }
				pAS.Play();

                // A clip started while timeScale is 0 is paused at once, and Update resumes it.
                if (Time.timeScale == 0 && !Pause && !NoPause)
                {
                    pAS.Pause();
                    Pause = true;
                }
            }

            // Removes this component after the first play; OnDestroy then lets the private source
            // finish its clip unless BreakOnDestroy is set.
            if (PlayOneTime) {
                Destroy(this);
            }
        }
        else if (AS != null)
        {
            if (RestartPlay || !AS.isPlaying)
            {
                AS.pitch += pitch;
				AS.clip = Sound[UnityEngine.Random.Range(0, Sound.Length)];
				AS.loop = Loop;
				AS.volume = Volume;
				AS.time = StartPlayTime;
                if (Group)
                {
                    AS.volume *= Group.Volume;
                }
				AS.Play();
            }
        }
    }

    /// <summary>
    /// Halves the global sfx and music volumes while pAS plays, then doubles them, which restores
    /// them only if nothing else changed them in between.
    /// </summary>
    IEnumerator FadeSound() {
        GameEnvironment.Sfx.Volume *= 0.5f;
        GameEnvironment.Music.Volume *= 0.5f;
        while (pAS.isPlaying) {
            yield return null;
        }
        
        GameEnvironment.Sfx.Volume *= 2.0f;
        GameEnvironment.Music.Volume *= 2.0f;
    }

    public void Stop()
    {
        float pitch = 0;

        if (pAS != null)
        {
            pAS.pitch += pitch;
            pAS.Stop();
        }
        else if (AS != null)
        {
            AS.pitch += pitch;
            AS.Stop();
        }
    }

    /// <summary>
    /// A private source goes at once with BreakOnDestroy and otherwise after one clip length; the
    /// shared source goes only when Count reaches zero.
    /// </summary>
    void OnDestroy() {
        if (pAS) {
            if (BreakOnDestroy)
            {
                Destroy(pAS);
            }
            else
            {
                if (!pAS.clip) {
					Debug.Log(name);

					Destroy(pAS);
				}
				else
					Destroy(pAS, pAS.clip.length);
			}
        } else if (Counted) { 
            Count--;
            if (Count == 0 && AS) {
                Destroy(AS, AS.clip.length);
                // Clearing the static field makes the next instance add a fresh source.
                AS = null;
            }
        }
        if (Group != null) {
            Group.VolumeChange -= SetVolume;
        }
    }
}
