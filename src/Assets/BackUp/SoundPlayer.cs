/*
 * Registers each name from StartGame.soundList and plays those sounds on demand, loading each clip
 * from Resources under "sound/" on first use and caching it in the dictionary. playSE plays
 * one-shot effects through a single AudioSource that is created on first call and reused. playSD
 * instead adds a fresh AudioSource to a given or new GameObject, can loop, and returns that
 * object. Volume settings run 0 to 100 and are scaled to 0 to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer
{
    GameObject soundPlayerObj = null;
    AudioSource audioSource = null;

    class AudioClipInfo
    {
        public string resourceName;
        public string name;
        public AudioClip clip;
        public AudioClipInfo(string resourceName, string name)
        {
            this.resourceName = resourceName;
            this.name = name;
        }
    }

    /// <summary>
    /// The name is both key and resource path, so a duplicate name in soundList makes the
    /// constructor's Add throw.
    /// </summary>
    Dictionary<string, AudioClipInfo> audioClips = new Dictionary<string, AudioClipInfo>();
    public SoundPlayer()
    {
        // Add music information

        // ファイルから作る場合
        foreach (string name in StartGame.soundList)
        {
            audioClips.Add(name, new AudioClipInfo(name, name));
        }
    }

    //
    // 指定されたIDのＳＥを再生
    //
    public bool playSE(string seName, int vol = -1)
    {

        Sys.dLog(" se= " + seName);

        // 登録されている場合のみ利用可能
        if (! audioClips.ContainsKey(seName))
        {
            return false;
        }

        Sys.dLog("2 se= " + seName);

        // load the clip
        // AudioClipを取得
        AudioClipInfo clipInfo = audioClips[seName];
        // Resources.Load returns null when nothing is found, so a missing clip stays uncached and
        // is tried again next call.
        if (clipInfo.clip == null)// キャッシュがない場合は
        {
            clipInfo.clip = (AudioClip)Resources.Load("sound/" + clipInfo.resourceName); // Resourcesフォルダからロードする
        }

        if (soundPlayerObj == null)
        {
            //--ゲームオブジェクト作成
            // SoundPlayerメソッドを利用するたびにゲームオブジェクトを作っていては負担になるのでキャッシュに入れておく
            soundPlayerObj = new GameObject("SoundPlayer");
            audioSource = soundPlayerObj.AddComponent<AudioSource>();
        }

        // -1 selects the global setting: seMode 80 gives volume 0.8, while an explicit vol of 50
        // gives 0.5.
        if (vol == -1)
        {
            audioSource.volume = StartGame.seMode / 100.0f; // 音量
        }
        else
        {
            audioSource.volume = vol / 100.0f; // 音量
        }

        //--サウンド再生
        audioSource.PlayOneShot(clipInfo.clip);

        return true;
    }

    //
    // 音楽ファイルを登録してサウンド作成　
    //
    public GameObject playSD(string seName, bool loop, GameObject soundPlayerObj)
    {
        // 登録されている場合のみ利用可能
        if (!audioClips.ContainsKey(seName))
        {
            return null;
        }

        Sys.dLog("2 se= " + seName);

        // load the clip
        // AudioClipを取得
        AudioClipInfo clipInfo = audioClips[seName];
        if (clipInfo.clip == null)// キャッシュがない場合は
        {
            clipInfo.clip = (AudioClip)Resources.Load("sound/" + clipInfo.resourceName); // Resourcesフォルダからロードする
        }

        // This parameter shadows the field, so an object created here is not kept by the player.
        if (soundPlayerObj == null)
        {
            //--ゲームオブジェクト作成
            soundPlayerObj = new GameObject("SoundPlayer");
        }
        // Every call adds another AudioSource, so reusing one object stacks sources that play
        // together.
        AudioSource source_ = soundPlayerObj.AddComponent<AudioSource>();

        source_.volume = StartGame.soundMode / 100.0f; // 音量
        if (loop) source_.loop = true;

        source_.clip = clipInfo.clip;
        source_.Play();

        return soundPlayerObj;

    }
}
