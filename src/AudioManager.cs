/*
 * Plays short sound effects and one music track, loading each clip on demand from an asset bundle
 * under Resource.R_DIR. Requests for clips not yet cached go into loadList, and Update starts at
 * most one Load coroutine at a time, which caches the clip and, if asked, starts it on the
 * reserved source. Sound effects share a pool of 32 AudioSources: sourceOccupy reserves a source
 * while its clip loads, and soundItems stops sources after a given time. Music is a per-frame
 * state machine in UpdateMusic, selected by PlayMusic(EMUSIC_TYPE), fed by SetSceneMusics and
 * faded by MusicFadeUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Size of the sound-effect pool; PlaySound returns -1 once every one of these is busy or
    /// reserved.
    /// </summary>
    public const int MAX_AUDIOSOURCE_COUNT = 32;

    /// <summary>
    /// Arguments for one Load call, kept in loadList until Update can start it.
    /// </summary>
    private class LoadItem
    {
        public LoadItem(string name, EAUDIO_TYPE audioType, bool autoPlay, float volume, float start = 0, int source = 0, float remain = 0)
        {
            this.name = name;
            this.audioType = audioType;
            this.autoPlay = autoPlay;
            this.volume = volume;
            this.start = start;
            this.source = source;
            this.remain = remain;
        }
        public string name;
        public EAUDIO_TYPE audioType;
        public bool autoPlay;
        public float volume = 1f;
        public float start;
        public int source;
        public float remain;
    }

    /// <summary>
    /// One entry read by LoadMaterialSound and stored in materialSound under its materialType.
    /// </summary>
    public class MaterialSound
    {
        public byte materialType = 1;
        public string soundName = string.Empty;
        public float soundDuration = -1f;
    }

    /// <summary>
    /// Cached clip for one name; lastPlay holds the time the last play is expected to end, or the
    /// negative remain value for open-ended loops.
    /// </summary>
    public class AudioInfo
    {
        public AudioClip audioClip;
        public AssetBundle assetBundle;
        public string name = string.Empty;
        public float lastPlay;
    }

    /// <summary>
    /// loopTimes drives UpdateMusic: negative loops forever, a positive value counts remaining
    /// plays, and 0 means done, which starts the fade-out and lets the next scene track be chosen.
    /// starting stays true until the fade-in reaches full volume.
    /// </summary>
    private class MusicItem
    {
        public string name = string.Empty;
        public int loopTimes = 1;
        public bool starting = true;
        public float startTime = 0f;
        public float fadeIn = 0f;
        public float fadeOut = 0f;
        public MusicItem(string name, int loopTimes, float startTime = 0f, float fadeIn = 0f, float fadeOut = 0f)
        {
            this.name = name;
            this.loopTimes = loopTimes;
            this.startTime = startTime;
            this.fadeIn = fadeIn;
            this.fadeOut = fadeOut;
        }
        /// <summary>
        /// Used for scene tracks, so counting down loopTimes leaves the entry in bgMusicList
        /// untouched.
        /// </summary>
        public MusicItem(MusicItem source)
        {
            this.name = source.name;
            this.loopTimes = source.loopTimes;
            this.fadeIn = source.fadeIn;
            this.fadeOut = source.fadeOut;
        }
    }

    /// <summary>
    /// Timed stop for a pool source: UpdateSound counts remain down and stops the source once it
    /// drops below zero.
    /// </summary>
    private class SoundPlayEvent
    {
        public int source = -1;
        public float remain = -1;
        public SoundPlayEvent(int sourceIndex, float remainTime)
        {
            source = sourceIndex;
            remain = remainTime;
        }
    }

    /// <summary>
    /// Changed only by PlayMusic(EMUSIC_TYPE) and SetSceneMusics; UpdateMusic acts on it.
    /// </summary>
    private EMUSIC_TYPE currentMusicMode;
    public AudioSource musicSource;
    /// <summary>
    /// Gap between scene tracks: each music start resets stopMusicTime to this, and UpdateMusic
    /// counts it down before choosing the next track.
    /// </summary>
    private float sceneMusicDelay = 0;
    private float playMusicTime = 0;
    private float stopMusicTime = 0;
    /// <summary>
    /// True from a music play request until the clip plays or its load ends; PlayMusic(string)
    /// drops calls while it is set.
    /// </summary>
    private bool isSwitching = false;
    private MusicItem currMusic = null;
    /// <summary>
    /// Lets UpdateMusic run once for modes other than scene, which is checked every frame.
    /// </summary>
    private bool musicDirty = false;

    private Queue<LoadItem> loadList = new Queue<LoadItem>();
    /// <summary>
    /// True while a Load coroutine runs, so Update starts no second one.
    /// </summary>
    private bool isLoading = false;
    private List<MusicItem> bgMusicList = new List<MusicItem>();
    /// <summary>
    /// Scene tracks not yet played in the current cycle; refilled from bgMusicList when empty.
    /// </summary>
    private List<MusicItem> bgMusicChoose = new List<MusicItem>();
    private List<MusicItem> spMusicList = new List<MusicItem>();
    private List<MusicItem> spMusicChoose = new List<MusicItem>();
    AudioSource[] soundSources = new AudioSource[MAX_AUDIOSOURCE_COUNT];
    /// <summary>
    /// Marks a source handed out for a clip still loading; such a source isn't playing yet and
    /// would otherwise be picked again.
    /// </summary>
    bool[] sourceOccupy = new bool[MAX_AUDIOSOURCE_COUNT];
    /// <summary>
    /// Static, so shared by every AudioManager; filled by LoadMaterialSound.
    /// </summary>
    public static Dictionary<byte, MaterialSound> materialSound = new Dictionary<byte, MaterialSound>();

    public static void LoadMaterialSound(Message msg)
    {
        // Reads a count, then per entry a byte, a string and a float in that order; a repeated
        // materialType is still read so later entries stay aligned, but the first one kept wins.
        short number = msg.GetShort();
        for (int i = 0; i < number; i++)
        {
            MaterialSound sound = new MaterialSound();
            sound.materialType = msg.GetByte();
            sound.soundName = msg.GetString();
            sound.soundDuration = msg.GetFloat();

            if (!materialSound.ContainsKey(sound.materialType))
            {
                materialSound.Add(sound.materialType, sound);
            }
        }
    }
	
	

    public static void LoadMaterialSoundFromDat()
    {
    }

    private float musicVol = 1f;
    public float musicVolume
    {
        get { return musicVol; }
        // Writes straight to musicSource, so this must not be set before Awake has created it.
        set
        {
            musicVol = value;
            this.musicSource.volume = this.musicVol;
        }
    }
    private float soundVol = 1f;
    public float soundVolume
    {
        get { return soundVol; }
        set
        {
            soundVol = value;
            // Applies the level to every AudioSource in the scene except the music source, not
            // only this manager's pool.
            AudioSource[] sources = GameObject.FindObjectsOfType<AudioSource>();
            foreach (AudioSource s in sources)
            {
                if (s != this.musicSource)
                {
                    s.volume = this.soundVol;
                }
            }
        }
    }
    private EMUSIC_PLAY_MODE musicPlayMode = EMUSIC_PLAY_MODE.EMUSIC_PLAY_RANDOM;
    /// <summary>
    /// Sources with a timed stop pending; removeList collects finished ones so soundItems isn't
    /// changed while being enumerated.
    /// </summary>
    private List<SoundPlayEvent> soundItems = new List<SoundPlayEvent>();
    private List<SoundPlayEvent> removeList = new List<SoundPlayEvent>();
    Dictionary<string, AudioInfo> soundDictionary = new Dictionary<string, AudioInfo>();
    Dictionary<string, AudioInfo> musicDictionary = new Dictionary<string, AudioInfo>();
    /// <summary>
    /// Names whose load failed; later plays of them return -1 at once, and scene tracks with these
    /// names are skipped.
    /// </summary>
    List<string> loadFailedList = new List<string>();

    // The sources exist as soon as the manager does: a window opened while Control.LoadStart
    // still runs (Config.InitSystem's install prompt) plays its sound in that same frame.
    void Awake()
    {
        for (int i = 0; i < soundSources.Length; ++i)
        {
            soundSources[i] = gameObject.AddComponent<AudioSource>();
        }
        musicSource = gameObject.AddComponent<AudioSource>();
		
        LoadSoundValue();
        LoadMaterialSoundFromDat();
    }

    /// <summary>
    /// Music volume goes through the property so musicSource changes now; sound volume only sets
    /// the stored level, which later PlaySound calls copy onto their source.
    /// </summary>
    public void LoadSoundValue()
    {
        bool music_open = Config.GetIsMusic();
        bool sound_open = Config.GetIsSoundEffect();

        if (music_open)
        {
            musicVolume = 1f;
        }
        else
        {
            musicVolume = 0f;
        }

        if (sound_open)
        {
            soundVol = 1f;
        }
        else
        {
            soundVol = 0f;
        }
    }

    /// <summary>
    /// Order per frame: timed sound stops, music state, fade, then at most one new load, so a track
    /// requested by UpdateMusic can start loading in the same frame.
    /// </summary>
    void Update()
    {
        UpdateSound();
        UpdateMusic();
        MusicFadeUpdate();
        if (!isLoading && loadList.Count > 0)
        {
            LoadItem item = loadList.Dequeue();
            isLoading = true;
            StartCoroutine(Load(item.name, item.audioType, item.autoPlay, item.volume, item.start, item.source, item.remain));
        }
    }

    void UpdateSound()
    {
        if (soundItems.Count < 1) return;
        foreach (SoundPlayEvent itr in soundItems)
        {
            itr.remain -= Time.deltaTime;
            if (itr.remain < 0)
            {
                StopSound(itr.source);
                removeList.Add(itr);
            }
        }
        foreach (SoundPlayEvent itr in removeList)
        {
            soundItems.Remove(itr);
        }
        removeList.Clear();
    }

    void UpdateMusic()
    {
        // Scene mode runs every frame to chain tracks; other modes run only while musicDirty is
        // set.
        if (!musicDirty && currentMusicMode != EMUSIC_TYPE.EMUSIC_SCENE) return;
        switch (currentMusicMode)
        {
            case EMUSIC_TYPE.EMUSIC_SCENE:
                if (!musicSource.isPlaying && !isSwitching)
                {
                    // No track yet, or the current one has used up its plays: wait out
                    // stopMusicTime, then take the next track from bgMusicChoose.
                    if (currMusic == null || currMusic.loopTimes == 0)
                    {
                        stopMusicTime -= Time.deltaTime;
                        if (stopMusicTime <= 0)
                        {
                            if (bgMusicList.Count > 0)
                            {
                                if (bgMusicChoose.Count < 1)
                                {
                                    // Starts a new cycle, so every track in bgMusicList is played
                                    // once before any repeats.
                                    bgMusicChoose = new List<MusicItem>(bgMusicList);
                                }
                                int id = 0;
                                if (musicPlayMode == EMUSIC_PLAY_MODE.EMUSIC_PLAY_ODER)
                                {
                                    id = UnityEngine.Random.Range(0, bgMusicChoose.Count);
                                }
                                currMusic = new MusicItem(bgMusicChoose[id]);
                                bgMusicChoose.RemoveAt(id);
                                // A track that failed to load gets loopTimes 0, so the next frame
                                // moves straight on to another.
                                if (loadFailedList.Contains(currMusic.name))
                                {
                                    currMusic.loopTimes = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!loadFailedList.Contains(currMusic.name))
                        {
                            // Example: entry town:3 gives loopTimes 3 and is played again each
                            // time the source falls silent, counting down to 0; a negative count
                            // plays once with looping on and is never counted down.
                            if (currMusic.loopTimes < 0)
                            {
                                PlayMusic(currMusic.name, true, 0f, 0f);
                            }
                            else
                            {
                                PlayMusic(currMusic.name, false, 0f, 0f);
                                currMusic.loopTimes--;
                            }
                        }
                        else
                        {
                            currMusic.loopTimes = 0;
                        }
                    }
                }
                break;
            case EMUSIC_TYPE.EMUSIC_FINISH:
                if (musicDirty)
                {
                    // Plays this fixed track once at the current music volume.
                    currMusic = new MusicItem("yx_ui_tongguan", 1);
                    PlayMusic(currMusic.name, false, 0f, musicVol);
                }
                else if (Time.time - playMusicTime > 1F && !musicSource.isPlaying)
                {
                    PlayMusic(EMUSIC_TYPE.EMUSIC_SCENE);
                }
                break;
            case EMUSIC_TYPE.EMUSIC_BOSS:
                // While a load is pending, musicDirty stays set so this runs again next frame.
                if (isSwitching) return;
                // Picks a random special track and loops it; with no special tracks the music
                // stays stopped.
                if (musicDirty || !musicSource.isPlaying)
                {
                    if (spMusicList.Count > 0)
                    {
                        currMusic = spMusicList[UnityEngine.Random.Range(0, spMusicList.Count)];
                        PlayMusic(currMusic.name, true, 0f, 0f);
                    }
                    else
                    {
                        currMusic = null;
                    }
                }
                break;
            case EMUSIC_TYPE.EMUSIC_LOGIN:
                // While a load is pending, musicDirty stays set so this runs again next frame.
                if (isSwitching) return;
                if (!musicSource.isPlaying)
                {
                    // Login music loops forever with 10-second fades.
                    currMusic = new MusicItem("yy_feijian", -1, 0, 10, 10);
                    PlayMusic(currMusic.name, true, 0f, 0f);
                }
                break;
            case EMUSIC_TYPE.EMUSIC_ROLE:
                break;
            case EMUSIC_TYPE.EMUSIC_STOP:
                currMusic = null;
                StopMusic();
                break;
        }
        // Reached on every path except the boss and login early returns, which keep the flag for
        // the next frame.
        musicDirty = false;
    }

    void MusicFadeUpdate()
    {
        // Each frame while the track plays: fade in over the first fadeIn seconds, fade out over
        // the last fadeOut seconds once loopTimes is 0, otherwise full volume.
        if (currMusic == null)
            return;
        if (!musicSource.isPlaying)
            return;
        float volume = 1f;
        if (currMusic.starting)
        {
            // Example: fadeIn 10 at 4 seconds of playback gives 0.4, scaled by musicVolume below;
            // once past 10 seconds starting turns false for good.
            volume = musicSource.time / currMusic.fadeIn;
            if (volume > 1f)
            {
                volume = 1f;
                currMusic.starting = false;
            }
        }
        else if (currMusic.loopTimes == 0)
        {
            // Example: a 120-second clip at 115 seconds with fadeOut 10 gives 0.5.
            float dt = musicSource.clip.length - musicSource.time;
            volume = dt / currMusic.fadeOut;
            if (volume > 1f)
            {
                volume = 1f;
            }
        }
        // Overrides the volume PlayMusic set, which is why scene and boss starts can begin at 0
        // and be raised here.
        musicSource.volume = volume * musicVolume;
    }

    /// <summary>
    /// Replaces the scene track lists from strings of the form name or name:count; a missing or
    /// non-numeric count keeps the default, 2 plays for background and -1 (loop forever) for
    /// special tracks, and empty names are skipped.
    /// </summary>
    public void SetSceneMusics(string[] bgMusics, string[] spMusics, EMUSIC_PLAY_MODE playMode = EMUSIC_PLAY_MODE.EMUSIC_PLAY_RANDOM, float playDelay = 0f)
    {
        StopMusic();
        bgMusicList.Clear();
        spMusicList.Clear();
        bgMusicChoose.Clear();
        spMusicChoose.Clear();
        if (bgMusics != null)
        {
            foreach (string bg in bgMusics)
            {
                string[] info = bg.Split(new char[] { ':' });
                int loop = 2; //default value
                if (info == null || info.Length < 1 || info[0].Length < 1) continue;
                if (info.Length > 1)
                {
                    try
                    {
                        loop = int.Parse(info[1]);
                    }
                    catch (System.FormatException)
                    {
                    }
                }
                MusicItem mi = new MusicItem(info[0], loop, 0f, 10f, 10f);
                bgMusicList.Add(mi);
                bgMusicChoose.Add(mi);
            }
        }
        if (spMusics != null)
        {
            foreach (string sp in spMusics)
            {
                string[] info = sp.Split(new char[] { ':' });
                int loop = -1; //default value
                if (info == null || info.Length < 1 || info[0].Length < 1) continue;
                if (info.Length > 1)
                {
                    try
                    {
                        loop = int.Parse(info[1]);
                    }
                    catch (System.FormatException)
                    {
                    }
                }
                MusicItem mi = new MusicItem(info[0], loop, 0f, 10f, 10f);
                spMusicList.Add(mi);
                spMusicChoose.Add(mi);
            }
        }
        // Leaves music stopped, and makes a following PlayMusic(EMUSIC_SCENE) differ from the
        // current mode so it isn't ignored.
        currentMusicMode = EMUSIC_TYPE.EMUSIC_STOP;
        musicPlayMode = playMode;
        sceneMusicDelay = playDelay;
        currMusic = null;
    }

    /// <summary>
    /// A request for the mode already active does nothing; otherwise the track stops and
    /// UpdateMusic picks up the new mode on its next run.
    /// </summary>
    public void PlayMusic(EMUSIC_TYPE musicType)
    {
        if (currentMusicMode == musicType) return;
        // Zero so the first scene track is chosen without waiting.
        stopMusicTime = 0f;
        StopMusic();
        musicDirty = true;
        currentMusicMode = musicType;
        if (musicSource)
        {
            if ((currentMusicMode == EMUSIC_TYPE.EMUSIC_SCENE) || (currentMusicMode == EMUSIC_TYPE.EMUSIC_BOSS))
            {
                // Scene and boss tracks start silent and are raised by MusicFadeUpdate.
                musicSource.volume = 0f;
            }
            else
            {
                musicSource.volume = musicVolume;
            }
        }
    }

    /// <summary>
    /// Leaving the area (false) changes nothing; boss music keeps playing until another mode is
    /// requested.
    /// </summary>
    public void OnEnterBossArea(bool is_in)
    {
        if (is_in)
        {
            PlayMusic(EMUSIC_TYPE.EMUSIC_BOSS);
        }
    }

    public int PlaySound(string name, float start = 0, float remain = 0)
    {
        return PlaySound(name, false, start, remain);
    }
    /// <summary>
    /// Returns the pool index used, or -1 when the name is empty, start lies beyond a positive
    /// remain, the name failed before, or no source is free. remain 0 plays the clip once, a
    /// positive remain stops it after that many seconds and loops it if the clip is shorter, and a
    /// negative remain loops with no stop.
    /// </summary>
    int PlaySound(string name, bool loop, float start = 0, float remain = 0)
    {
        if (name == null || name.Length < 1) return -1;
        if (remain > 0f && start > remain) return -1;
        if (loadFailedList.Contains(name)) return -1;
        int index = GetAudioSourceIndex();
        if (index == -1)
            return -1;
        // Reserved first; for a cached clip the reservation ends right after Play, when isPlaying
        // guards the source instead, while for an uncached one it lasts until Load finishes.
        sourceOccupy[index] = true;
        if (soundDictionary.ContainsKey(name))
        {
            soundSources[index].volume = soundVolume;
            soundSources[index].clip = soundDictionary[name].audioClip;
            soundSources[index].loop = remain > soundSources[index].clip.length || remain < 0;
            soundSources[index].Play();
            soundSources[index].time = start;
            sourceOccupy[index] = false;
            if (remain == 0)
            {
                soundDictionary[name].lastPlay = Time.time + soundSources[index].clip.length;
            }
            else if (remain > 0)
            {
                soundDictionary[name].lastPlay = Time.time + remain;
                soundItems.Add(new SoundPlayEvent(index, remain));
            }
            else
            {
                soundDictionary[name].lastPlay = remain;
            }
        }
        else
        {
            // The caller still gets the index, though the sound starts only when the queued load
            // completes.
            LoadSound(name, EAUDIO_TYPE.EAUDIO_SOUND, true, soundVolume, start, index, remain);
        }
        return index;
    }

    /// <summary>
    /// First source in the pool that is neither playing nor reserved, or -1.
    /// </summary>
    int GetAudioSourceIndex()
    {
        int index = -1;
        for (int i = 0; i < MAX_AUDIOSOURCE_COUNT; ++i)
        {
            if (!soundSources[i].isPlaying && !sourceOccupy[i])
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Same remain rules for a clip the caller already holds, without caching, failed-name checks
    /// or lastPlay bookkeeping.
    /// </summary>
    public int PlaySound(AudioClip clip, float start = 0, float remain = 0)
    {
        if (clip == null) return -1;
        int index = GetAudioSourceIndex();
        if (index == -1)
            return -1;
        soundSources[index].volume = soundVolume;
        soundSources[index].clip = clip;
        soundSources[index].loop = remain > soundSources[index].clip.length || remain < 0;
        soundSources[index].Play();
        soundSources[index].time = start;
        sourceOccupy[index] = false;
        if (remain > 0)
        {
            soundItems.Add(new SoundPlayEvent(index, remain));
        }
        return index;
    }

    public void StopSound(int source)
    {
        // Out-of-range indices, including the -1 PlaySound returns on failure, are ignored.
        if (source < 0 || source >= MAX_AUDIOSOURCE_COUNT) return;

         soundSources[source].Stop();
    }

    /// <summary>
    /// Starts a named track on musicSource or queues its load; isSwitching stays set until the clip
    /// plays or the load ends. loop reaches Load as remain -1 or 0.
    /// </summary>
    private void PlayMusic(string name, bool loop, float start, float volume)
    {
        if (name == null || name.Length < 1) return;
        if (isSwitching) return;
        isSwitching = true;
        StopMusic();

        if (musicDictionary.ContainsKey(name))
        {
            musicSource.volume = volume;
            musicSource.clip = musicDictionary[name].audioClip;
            musicSource.loop = loop;
            musicSource.Play();
            musicSource.time = start;
            // Restarts the gap UpdateMusic waits out after this track ends.
            stopMusicTime = sceneMusicDelay;
            isSwitching = false;
        }
        else
        {
            LoadSound(name, EAUDIO_TYPE.EAUDIO_MUSIC, true, volume, start, 0, loop ? -1f : 0f);
        }

        playMusicTime = Time.time;
    }

    /// <summary>
    /// Playback position of musicSource in seconds, or 0 when it has no clip.
    /// </summary>
    public float CurrentMusicTime()
    {
        if (musicSource && musicSource.clip)
            return musicSource.time;
        else
            return 0;
    }

    /// <summary>
    /// Destroys every cached music clip and empties musicDictionary, so a track is loaded again the
    /// next time it is played.
    /// </summary>
    private void StopMusic()
    {
        musicSource.Stop();
        musicSource.clip = null;
        Dictionary<string, AudioInfo>.ValueCollection.Enumerator itr = musicDictionary.Values.GetEnumerator();
        while (itr.MoveNext())
        {
            Destroy(itr.Current.audioClip);
        }
        musicDictionary.Clear();
    }

    /// <summary>
    /// Matches sources by clip name, which Load sets to the cache key, stops them, and drops the
    /// cache entry so the next play reloads it.
    /// </summary>
    public void UnLoadSound(string name)
    {
        if (name == null || name.Length < 1) return;
        foreach (var itr in soundSources)
        {
            if (itr.clip && itr.clip.name == name)
            {
                itr.Stop();
                itr.clip = null;
            }
 
        }
        if (soundDictionary.ContainsKey(name))
        {
                    soundDictionary[name].audioClip = null;
                    soundDictionary.Remove(name);
        }
    }

    /// <summary>
    /// Drops pending loads and every clip reference on the sources and in both caches; clips are
    /// not destroyed here.
    /// </summary>
    public void ClearAllAudio()
    {
        loadList.Clear();
        foreach (AudioSource itr in soundSources)
        {
            itr.Stop();
            itr.clip = null;
        }
        musicSource.Stop();
        musicSource.clip = null;
        
        {
            Dictionary<string, AudioInfo>.ValueCollection.Enumerator itr = soundDictionary.Values.GetEnumerator();
            while (itr.MoveNext())
            {
                itr.Current.audioClip = null;
            }
            soundDictionary.Clear();
        }
        {
            Dictionary<string, AudioInfo>.ValueCollection.Enumerator itr = musicDictionary.Values.GetEnumerator();
            while (itr.MoveNext())
            {
                itr.Current.audioClip = null;
            }
            musicDictionary.Clear();
        }
    }

    void OnApplicationQuit()
    {
        ClearAllAudio();
    }

    /// <summary>
    /// Only queues the request; Update starts the load, and the source index stays reserved until
    /// Load ends.
    /// </summary>
    private void LoadSound(string name, EAUDIO_TYPE audioType, bool autoPlay, float volume, float start = 0, int source = 0, float remain = 0)
    {
        loadList.Enqueue(new LoadItem(name, audioType, autoPlay, volume, start, source, remain));
    }

    /// <summary>
    /// Fetches Resource.R_DIR + au/ + name as an asset bundle unless already cached, keeps its main
    /// asset as the clip, and if autoPlay starts it on soundSources[source] or musicSource with the
    /// same remain rules as PlaySound.
    /// </summary>
    private IEnumerator Load(string name, EAUDIO_TYPE audioType, bool autoPlay, float volume, float start, int source = 0, float remain = 0)
    {
        Dictionary<string, AudioInfo> audioDictionarys = null;
        switch (audioType)
        {
            case EAUDIO_TYPE.EAUDIO_SOUND:
                audioDictionarys = soundDictionary;
                break;
            case EAUDIO_TYPE.EAUDIO_MUSIC:
                audioDictionarys = musicDictionary;
                break;
        }

        bool loadFailed = false;
        if (!audioDictionarys.ContainsKey(name))
        {
            string fileUrl = Resource.R_DIR + "au/" + name;
            WWW www = new WWW(fileUrl);
            // Suspends until the download ends; isLoading keeps other loads waiting meanwhile.
            yield return www;
            if (www.error != null)
            {
                // Recorded so later requests for this name return at once instead of loading
                // again.
                loadFailedList.Add(name);
                loadFailed = true;
            }
            else
            {
                try
                {
                    AssetBundle ab = www.assetBundle;
                    AudioInfo audioInfo = new AudioInfo();
                    audioInfo.assetBundle = ab;
                    audioInfo.audioClip = ab.mainAsset as AudioClip;
                    audioInfo.name = name;
                    // The clip is named after the key so UnLoadSound can find sources playing it.
                    audioInfo.audioClip.name = audioInfo.name;
                    audioDictionarys.Add(name, audioInfo);
                    // Unload(false) frees the bundle but keeps the clip already taken from it.
                    audioInfo.assetBundle.Unload(false);
                }
                catch (System.Exception e)
                {
                    Debuger.LogError(e.Message);
                    loadFailedList.Add(name);
                    loadFailed = true;
                }
            }
        }
        if (!loadFailed && autoPlay)
        {
            AudioInfo audioInfo = audioDictionarys[name];
            if (audioType == EAUDIO_TYPE.EAUDIO_SOUND)
            {
                soundSources[source].volume = volume;
                soundSources[source].clip = audioInfo.audioClip;
                soundSources[source].loop = remain > soundSources[source].clip.length || remain < 0;
                soundSources[source].Play();
                soundSources[source].time = start;
                if (remain == 0)
                {
                    audioInfo.lastPlay = Time.time + soundSources[source].clip.length;
                }
                else if (remain > 0)
                {
                    soundItems.Add(new SoundPlayEvent(source, remain));
                    audioInfo.lastPlay = Time.time + remain;
                }
                else
                {
                    audioInfo.lastPlay = remain;
                }
            }
            else
            {
                musicSource.volume = volume;
                musicSource.clip = musicDictionary[name].audioClip;
                musicSource.loop = remain > musicSource.clip.length || remain < 0;
                musicSource.Play();
                musicSource.time = start;
                stopMusicTime = sceneMusicDelay;
            }
        }
        // Cleared on success and on failure, so music changes, the reserved source and queued
        // loads are released.
        isSwitching = false;
        sourceOccupy[source] = false;
        isLoading = false;
    }
	
	
	
	
}
