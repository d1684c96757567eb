/*
 * A singleton cache of audio clips, loaded through AssetLoader's queued path from the audio
 * folder. PreLoadAsset requests every clip in the sound list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

public class AudioAssetManager : AssetBufferBase
{
    public static AudioAssetManager Instance { get; private set; }

    public AudioAssetManager() { }

    static AudioAssetManager() 
    {
        Instance = new AudioAssetManager();
    }

    protected override void LoadAsset(string name, System.Action<UnityEngine.Object> callback = null, bool isUrgent = false, bool insertTop = false)
    {
        // isUrgent and insertTop are ignored, so every clip waits its turn in the shared queue.
        AssetLoader.Instance.LoadAssetAsy(name, AssetLoader.AudioPath,(o)=>
        {
            if(callback != null) callback(o);
        });
    }

    public IEnumerator PreLoadAsset() 
    {
        List<SoundData> sounds = DataFileManager.Instance.GetData<SoundData>("SoundList");
        foreach (SoundData sound in sounds)
        {
            GetAsset(sound.ResName);
        }
        // The wait is a fixed 0.1 seconds per sound, not a check that loads finished; 30 sounds
        // give 3 seconds.
        yield return new WaitForSeconds(0.1f * sounds.Count);
    }
}
