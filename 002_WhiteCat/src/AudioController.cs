/*
 * Central sound player. On Start it reads the SoundList table and loads each clip asynchronously
 * into a dictionary keyed by sound id name plus role number. Play later sends each request to the
 * background, UI or player AudioSource, chosen by substrings of the id name. The player source and
 * a pool of six spare sources only exist after SetAudioSource has been given the player object.
 * SoundOff, IsPlayBackAudio and IsPlayPlayerAudio gate playback, and GetAudioSource lends pooled
 * sources that return to the queue on a 0.2 second timer.
 */
using GameCommon;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it is null for any caller that runs before this
    /// component's Start.
    /// </summary>
    public static AudioController Instance { get; private set; }

    /// <summary>
    /// The key is the SoundID name followed by the role number, e.g. an id named Run with role -1
    /// gives "Run-1". A clip is absent until its asynchronous load callback has run.
    /// </summary>
    Dictionary<string, AudioClip> _audioDict = new Dictionary<string, AudioClip>();

    bool _SoundOff = false;
    public bool SoundOff
    {
        get
        {
            return _SoundOff;
        }
        set
        {
            _SoundOff = value;
            // Turning sound off silences every source through the global listener volume and also
            // mutes the AudioSource on this object.
            AudioListener.volume = _SoundOff ? 0 : 100;
            if (this.audio)
            {
                this.audio.mute = _SoundOff;
            }
        }
    }

    public AudioSource BackgroundAS;
    public AudioSource PlayerAS;
    public AudioSource UIAudio;
    List<SoundData> sounds = new List<SoundData>();
    public Queue<AudioSource> ASPools = new Queue<AudioSource>(); 

    private void Start()
    {
        Instance = this;
        // The AudioSource that this component requires on its object also serves as the background
        // music channel.
        BackgroundAS = this.audio;
        GameObject ui = GameObject.Find("2DUICamera");
        if (ui != null)
        {
            if (ui.GetComponent("AudioSource") != null)
            {
                UIAudio = ui.GetComponent<AudioSource>();
            }
            else
                UIAudio = ui.AddComponent<AudioSource>();
        }

        // A sound whose load has not finished is missing from the dictionary, so Play and
        // PlayByKeyName silently do nothing for it.
        sounds = DataFileManager.Instance.GetData<SoundData>("SoundList");
        foreach (SoundData data in sounds)
        {
            OnLoadAudio(data.SoundID, data.RoleID, data.ResName);
        }
    }
    void OnLoadAudio(SoundID id, int role, string name)
    {
        AudioAssetManager.Instance.GetAsset(name, (obj) =>
        {
            _audioDict[id.ToString() + role] = obj as AudioClip;
        }, false);
    }
    public bool IsPlayBackAudio = true;
    public bool IsPlayPlayerAudio = true;
    public void Play(SoundID id, int roleID, bool loop = false)
    {
        AudioSource audio = BackgroundAS;
        // Routing goes by substring of the enum name: UI_ or Jump2 uses the UI source, Background
        // uses the background source, and anything else uses the player source, which stays null
        // until SetAudioSource runs.
        if (id.ToString().Contains("UI_"))
        {
            audio = UIAudio;
        }
        else if (id.ToString().Contains("Background"))
        {
            audio = BackgroundAS;
        }
        else if (id.ToString().Contains("Jump2"))
        {
            audio = UIAudio;
        }
        else
        {
            audio = PlayerAS;
        }
        if (audio == BackgroundAS)
        {
            if (IsPlayBackAudio)
            {
                if (SoundOff || audio == null || !_audioDict.ContainsKey(id.ToString() + roleID))
                    return;

                audio.clip = _audioDict[id.ToString() + roleID];
                audio.loop = loop;
                // Play is only called while the background source is idle. The other channels
                // below use PlayOneShot instead, so their sounds can overlap.
                if (audio.clip != null && !audio.isPlaying)
                {
                    audio.Play();
                }

            }
            else
            {

            }
        }
        else
        {
            if (IsPlayPlayerAudio)
            {
                if (SoundOff || audio == null || !_audioDict.ContainsKey(id.ToString() + roleID))
                    return;

                audio.clip = _audioDict[id.ToString() + roleID];
                audio.loop = loop;
                if (audio.clip != null )
                {
                    // PlayOneShot layers the clip over whatever the source is already playing, and
                    // the loop flag set above does not affect one-shot playback.
                    audio.PlayOneShot(audio.clip);
                }
            }
        }
    }

    public void Play(SoundID id, bool loop = false)
    {     
        // Role -1 marks sounds not tied to a role, matching the "-1" suffix that PlayByKeyName
        // builds.
        Play(id, -1, loop);
    }
    public void PlayByKeyName(string keyName, bool loop = false)
    {
        AudioSource audio = PlayerAS;
        if (IsPlayPlayerAudio)
        {
            StringBuilder sb = new StringBuilder();
            // Builds the same key that Play(id) uses for role -1, so keyName must be the exact
            // SoundID name. The sound always goes to the player source, whatever the name.
            sb.Append(keyName).Append("-1");
            if (SoundOff || audio == null || !_audioDict.ContainsKey(sb.ToString()))
                return;

            audio.clip = _audioDict[sb.ToString()];
            audio.loop = loop;
            if (audio.clip != null )
            {
                audio.PlayOneShot(audio.clip);
            }
        }
    }
    
    public void Stop(bool isBack = false)
    {
        // Nothing is stopped while sound is off or the background source is missing, even when
        // only UI and player audio were meant.
        if (SoundOff || BackgroundAS == null)
            return;

        if (isBack)
        {
            BackgroundAS.Stop();
        }
        else
        {
            if (UIAudio != null)
                UIAudio.Stop();
            if (PlayerAS != null)
                PlayerAS.Stop();
            else
                return;
        }       
    }

    public void SetAudioSource(GameObject playerObj)
    {
        if (!this.BackgroundAS)
        {
            this.BackgroundAS = this.audio;
        }
        playerObj.AddComponent<AudioListener>();
        this.PlayerAS = playerObj.AddComponent<AudioSource>();
        // The six pooled sources are created on the first call only. Later calls still add a
        // listener and a player source to the given object but reuse the existing pool.
        if (ASPools.Count == 0)
        {
            for (int i = 0; i < 6; i++)
            {
                GameObject go = new GameObject("AS");
                DontDestroyOnLoad(go);
                AudioSource audio = go.AddComponent<AudioSource>();
                audio.playOnAwake = false;
                audio.gameObject.SetActive(false);
                ASPools.Enqueue(audio);
            }
        }
    }
    public AudioSource GetAudioSource()
    {
        // Returns null once all six sources are lent out, or before SetAudioSource has built the
        // pool.
        if (ASPools.Count > 0)
        {
            AudioSource node = ASPools.Dequeue();
            RecyclePool(node);
            return node;
        }
        return null;
    }

    void RecyclePool(AudioSource go)
    {
        go.gameObject.SetActive(true);
        // The source stays active for 0.2 seconds, then its object is deactivated and requeued.
        // Deactivating the object stops any sound still playing on it.
        CustomerUpdateMono.Instance.SetTimer(0.2f, () =>
        {
            go.gameObject.SetActive(false);
            ASPools.Enqueue(go);
        });
    }

    public bool AudioIsPlay()
    {
        return this.audio.isPlaying;
    }
    public bool UIAudioIsPlay()
    {
        return UIAudio.audio.isPlaying;
    }
}
