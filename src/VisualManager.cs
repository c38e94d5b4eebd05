/*
 * Schedules and runs short-lived presentation effects: particle visuals, positional sounds, camera
 * shake, and temporarily hidden bones. Each Play method first drops requests too far from the
 * local player, then queues a helper carrying a start delay in one of four linked lists. Visual
 * and sound helpers also start an asset load whose callback fills in the helper. Update ticks the
 * visual, sound and hide lists, and LateUpdate advances the shake separately. Each helper waits
 * out its delay, plays until its lifetime runs out, then frees what it created and is unlinked
 * during the same walk. The constructor publishes the most recently built manager through
 * Instance.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// Groups the optional visual, sound and shake for one trigger; any member may be null. The default
/// sound chance of 1.1 exceeds the largest Random.value of 1, so the sound always plays unless a
/// lower value is set.
/// </summary>
public class EffectBundle
{
    public VisualEffect visual;
    public SoundEffect sound;
    public ShockEffect shock;
    //声音概率
    public float fSoundProbability = 1.1f;
}

/// <summary>
/// Tracks one visual from request to destruction. prefab and asset_loaded are filled by
/// VisualAssetEvent. entity exists only after the start delay ends with the prefab ready.
/// </summary>
public class VisualHelper
{
    public VisualEffect source;

    //挂接点
    public Transform root;
    public bool binding;

    //资源句柄
    public bool asset_loaded;
    public UnityEngine.Object prefab;

    //对象句柄
    public GameObject entity;

    //视觉间隔时间
    public float leave_start_time;
    public bool is_playing;
    public Vector3 pos;

    public float extra_scale = 1;

    /// <summary>
    /// -1 means the start delay has not yet elapsed. After that it holds the Time.time from which
    /// binding_time and valid_time are measured.
    /// </summary>
    public float instance_time = -1;
}

/// <summary>
/// Tracks one sound. audio_source is a component added to the target object, and clip arrives
/// through SoundAssetEvent.
/// </summary>
public class SoundHelper
{
    public AudioSource audio_source;
    public SoundEffect sfx;

    //资源句柄
    public bool asset_loaded;
    public AudioClip clip;

    //声音倒数
    public float leave_start_time;
    public bool is_playing;
    public float leave_dead_time = 1;
}

/// <summary>
/// Tracks one camera shake. The angle is redrawn each cycle, and change_time marks when the current
/// cycle began.
/// </summary>
public class ShockHelper
{
    public ShockEffect source;

    //震幅控制
    public float leave_start_time;
    public float shock_angle;
    public float cycle_time;
    public float change_time;
    public bool is_playing;
    public float leave_dead_time = 1;
}

/// <summary>
/// Tracks one bone hidden for a while: first a countdown to hide it, then a countdown to show it
/// again.
/// </summary>
public class HideHelper
{
    public GameObject bone;

    public float leave_start_time;
    public bool is_playing;
    public float leave_end_time = 1;
}

public class VisualManager
{
    /// <summary>
    /// These are squared distances, compared with sqrMagnitude to avoid a square root: 2500 is 50
    /// units for visuals, and 324 is 18 units for sound and shake.
    /// </summary>
    public const float VisualDistanceLimitSqr = 2500;
    public const float SoundDistanceLimitSqr = 324;
    public const float ShockDistanceLimitSqr = 324;

    private static VisualManager instance = null;
    public static VisualManager Instance { get { return instance; } }

    private LinkedList<VisualHelper> effects = new LinkedList<VisualHelper>();
    private LinkedList<SoundHelper> sounds = new LinkedList<SoundHelper>();
    private LinkedList<ShockHelper> shocks = new LinkedList<ShockHelper>();
    private LinkedList<HideHelper> hides = new LinkedList<HideHelper>();

    /// <summary>
    /// Each construction replaces the static instance, so the newest manager is the one Instance
    /// returns.
    /// </summary>
    public VisualManager()
    {
        instance = this;
    }

    /// <summary>
    /// Only empties the four lists. Spawned objects, added audio sources, hidden bones and loaded
    /// assets are not touched here.
    /// </summary>
    public void Free()
    {
        effects.Clear();
        sounds.Clear();
        shocks.Clear();
        hides.Clear();
    }

    /// <summary>
    /// Shake is not ticked here; LateUpdate advances it.
    /// </summary>
    public void Update()
    {
        UpdateVisualEffect();
        UpdateSoundEffect();
        UpdateHideEffect();
    }

    public void LateUpdate()
    {
        UpdateCameraShock();
    }

    /// <summary>
    /// Returns null when there is no shake or the local player is more than 18 units away.
    /// Otherwise the helper waits start_point seconds before shaking.
    /// </summary>
    public ShockHelper PlayShockEffect(Vector3 position, ShockEffect shock_effect)
    {
        if (shock_effect == null)
        {
            return null;
        }
        
        float dist = (position - DomeSceneCore.Instance.LocalPlayerUnit.Position.CurrPosition).sqrMagnitude;
        if (dist > ShockDistanceLimitSqr)
        {
            return null;
        }
        ShockHelper shock_helper = new ShockHelper();
        shock_helper.source = new ShockEffect(shock_effect);
        shock_helper.leave_start_time = shock_effect.start_point;
        shocks.AddLast(shock_helper);
        return shock_helper;
    }

    /// <summary>
    /// Walks the list, capturing the next node before each Remove so the walk can continue. A
    /// waiting shake counts down its delay, then sets its lifetime to valid_time and its cycle
    /// length to 1 / shock_rate, and picks an angle. A playing shake is removed once its lifetime
    /// goes negative.
    /// </summary>
    private void UpdateCameraShock()
    {
        LinkedListNode<ShockHelper> node_shock = shocks.First;
        while (node_shock != null)
        {
            ShockHelper shock = node_shock.Value;
            if (shock.is_playing)
            {
                shock.leave_dead_time -= Time.deltaTime;
                if (shock.leave_dead_time < 0)
                {
                    LinkedListNode<ShockHelper> cur = node_shock;
                    node_shock = node_shock.Next;
                    shocks.Remove(cur);
                    continue;
                }
                else
                {
                    // progress runs from 0 to 1 over one cycle. With shock_rate 20 the cycle is
                    // 0.05 s; at 0.0125 s progress is 0.25, and sin(0.5π) gives the full
                    // shock_range offset.
                    float progress = (Time.time - shock.change_time) / shock.cycle_time;
                    if (progress < 1)
                    {
                        Camera camera = Camera.main;
                        if (camera)
                        {
                            float z = Mathf.Sin(progress * Mathf.PI * 2) * shock.source.shock_range;
                            // Rotates the right vector about Z by the chosen angle, then by the
                            // camera's rotation, so the offset lies in the camera's view plane.
                            Vector3 shock_shift = Quaternion.Euler(new Vector3(0, 0, shock.shock_angle)) * Vector3.right;
                            shock_shift = camera.transform.rotation * shock_shift;
                            camera.transform.position = camera.transform.position + shock_shift * z;
                        }
                    }
                    else
                    {
                        // When a cycle ends, a new angle is drawn from one of two ranges with even
                        // odds, and the next cycle starts. No offset is applied on that frame.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            shock.shock_angle = UnityEngine.Random.Range(-80.0f, 80.0f);
                        }
                        else
                        {
                            shock.shock_angle = UnityEngine.Random.Range(170.0f, 350.0f);
                        }
                        shock.change_time = Time.time;
                    }
                }
            }
            else
            {
                shock.leave_start_time -= Time.deltaTime;
                if (shock.leave_start_time < 0)
                {
                    shock.leave_dead_time = shock.source.valid_time;
                    shock.change_time = Time.time;
                    shock.cycle_time = 1 / shock.source.shock_rate;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        shock.shock_angle = UnityEngine.Random.Range(-80.0f, 80.0f);
                    }
                    else
                    {
                        shock.shock_angle = UnityEngine.Random.Range(170.0f, 350.0f);
                    }
                    shock.is_playing = true;
                }
            }
            node_shock = node_shock.Next;
        }
    }

    /// <summary>
    /// Builds a bundle from asset names. Null or empty names are left out, the visual's lifetime is
    /// fixed at 3, and there is no shake. Because no bone map is passed, the effect stays on root.
    /// </summary>
    public void PlaySpecialEffectBundle(Transform root, string visual_asset, string sound_asset)
    {
        EffectBundle bundle = new EffectBundle();
        if (visual_asset != null && visual_asset != string.Empty)
        {
            bundle.visual = new VisualEffect();
            bundle.visual.valid_time = 3;
            bundle.visual.asset = visual_asset;
        }
        if (sound_asset != null && sound_asset != string.Empty)
        {
            bundle.sound = new SoundEffect();
            bundle.sound.asset = sound_asset;
        }

        PlayEffectBundle(root, null, bundle);
    }

    /// <summary>
    /// Does nothing when bone or vis is null. Otherwise it plays all three parts at one bone:
    /// visual, sound (subject to the chance roll) and shake. Each part returns early when its own
    /// effect is missing.
    /// </summary>
    public void PlayEffectBundle(Transform bone, Dictionary<string, Transform> bones, EffectBundle vis, float extra_scale=1)
    {
        if (bone == null || vis == null)
        {
            return;
        }
        // Switches to a named bone only when the binding names a key present in bones. An empty
        // binding, the 不绑定 value, or an unknown name keeps the bone that was passed in.
        if (vis.visual != null && vis.visual.binding != string.Empty && vis.visual.binding != "不绑定" && bones != null && bones.ContainsKey(vis.visual.binding))
        {
            bone = bones[vis.visual.binding];
        }
        PlayVisualEffect(bone, vis.visual, extra_scale);
        //概率播放声音
        if (UnityEngine.Random.value <= vis.fSoundProbability)
        {
            // The AudioSource is added to the chosen bone's object, so the sound is positioned
            // there.
            PlaySoundEffect(bone.gameObject, vis.sound);
        }
        PlayShockEffect(bone.position, vis.shock);
    }
    #region 视效相关

    /// <summary>
    /// Returns null for a missing bone, an effect without an asset name, or a bone more than 50
    /// units from the local player. The position is recorded now, so the effect still has a place
    /// to appear if root is cleared later.
    /// </summary>
    public VisualHelper PlayVisualEffect(Transform bone,  VisualEffect effect, float extra_scale=1)
    {
        if (bone == null || effect == null || effect.asset == null || effect.asset.Length < 1)
        {
            return null;
        }
        float dist = (bone.position - DomeSceneCore.Instance.LocalPlayerUnit.Position.CurrPosition).sqrMagnitude;
        if (dist > VisualDistanceLimitSqr)
        {
            return null;
        }
        VisualHelper visual_helper = new VisualHelper();
        visual_helper.source = new VisualEffect(effect);
        visual_helper.root = bone;
        visual_helper.extra_scale = extra_scale;
        visual_helper.leave_start_time = visual_helper.source.start_point;
        visual_helper.is_playing = false;
        visual_helper.pos = bone.position;

        // The load is asynchronous. The helper is queued straight away, and UpdateVisualEffect
        // waits for asset_loaded and prefab before spawning anything.
        AssetManager.Instance.LoadAsset(new VisualAssetEvent(effect.asset, visual_helper), Resource.S_DIR + "ef/sk/");
        effects.AddLast(visual_helper);
        return visual_helper;
    }

    /// <summary>
    /// Walks the visual list, capturing the next node before each Remove. A waiting helper counts
    /// down its delay and spawns its entity once the prefab has arrived. A playing helper may
    /// detach from its bone and is destroyed when its lifetime ends.
    /// </summary>
    void UpdateVisualEffect()
    {
        LinkedListNode<VisualHelper> node_effect = effects.First;
        while (node_effect != null)
        {
            VisualHelper effect = node_effect.Value;
            if (effect.is_playing)
            {
                //检测是否还需要绑定
                if (effect.root && effect.source.binding_time > 0 && Time.time - effect.instance_time > effect.source.binding_time)
                {
                    // After binding_time seconds the effect stops following its bone and stays
                    // where it is in the world.
                    effect.root = null;
                    effect.entity.transform.parent = null;
                }
                //检测销毁
                if (effect.source.valid_time != -1 || !effect.entity)
                {
                    // With valid_time -1, the lifetime check runs only after the entity has been
                    // destroyed elsewhere. Since elapsed time is never below 0, the comparison
                    // with -1 then always passes and the helper is cleaned up.
                    if (Time.time - effect.instance_time > effect.source.valid_time)
                    {
                        UnityEngine.Object.DestroyImmediate(effect.entity);
                        AssetManager.Instance.UnLoadAsset(effect.source.asset);
                        LinkedListNode<VisualHelper> cur = node_effect;
                        node_effect = node_effect.Next;
                        effects.Remove(cur);
                        continue;
                    }
                }
            }
            else
            {
                effect.leave_start_time -= Time.deltaTime;
                if (effect.leave_start_time < 0)
                {
                    if (effect.asset_loaded && effect.prefab)
                    {
                        #region
                        // There are three placements. Without a root, the entity uses the recorded
                        // position. With the 无 or 不绑定 binding, it copies the bone's position and
                        // rotation once and stays unparented. Otherwise it is parented to the bone
                        // at zero local offset. All three use a uniform scale of source.scale
                        // times extra_scale.
                        effect.entity = UnityEngine.Object.Instantiate(effect.prefab) as GameObject;
                        if (effect.root == null)
                        {
                            effect.entity.transform.position = effect.pos;
                            effect.entity.transform.localScale = new Vector3(effect.source.scale, effect.source.scale, effect.source.scale) * effect.extra_scale;
                        }
                        else if (effect.source.binding == "无" || effect.source.binding == "不绑定")
                        {
                            effect.entity.transform.position = effect.root.position;
                            effect.entity.transform.localScale = new Vector3(effect.source.scale, effect.source.scale, effect.source.scale) * effect.extra_scale;
                            effect.entity.transform.rotation = effect.root.rotation;
                        }
                        else
                        {
                            effect.entity.transform.parent = effect.root;
                            effect.entity.transform.localPosition = Vector3.zero;
                            effect.entity.transform.localScale = new Vector3(effect.source.scale, effect.source.scale, effect.source.scale) * effect.extra_scale;
                            effect.entity.transform.localRotation = Quaternion.identity;
                        }
                        // GetComponentsInChildren includes the root object; a particle system
                        // on the root is skipped here and scaled just below.
                        ParticleSystem[] particleSystems = effect.entity.GetComponentsInChildren<ParticleSystem>();
                        if (particleSystems != null)
                        {
                            for (int i = 0; i < particleSystems.Length; ++i)
                            {
                                if (particleSystems[i].gameObject == effect.entity)
                                {
                                    continue;
                                }
                                // lossyScale includes any parent's scale. For example, scale 2
                                // with extra_scale 1.5 and no parent gives 3, so a startSize of
                                // 0.5 becomes 1.5, and speed and gravity grow by the same factor.
                                particleSystems[i].startSize *= effect.entity.transform.lossyScale.x;
                                particleSystems[i].startSpeed *= effect.entity.transform.lossyScale.x;
                                particleSystems[i].gravityModifier *= effect.entity.transform.lossyScale.x;
                            }
                        }
                        ParticleSystem particlesys = effect.entity.GetComponent<ParticleSystem>();
                        if (particlesys)
                        {
                            particlesys.startSize *= effect.entity.transform.lossyScale.x;
                            particlesys.startSpeed *= effect.entity.transform.lossyScale.x;
                            particlesys.gravityModifier *= effect.entity.transform.lossyScale.x;
                        }
                        effect.is_playing = true;
                        #endregion
                    }
                    // The lifetime clock starts when the delay first runs out, even if the prefab
                    // has not arrived. An effect that loads after valid_time has passed is
                    // destroyed the frame after it appears.
                    if (effect.instance_time == -1)
                    {
                        effect.instance_time = Time.time;
                    }
                }
            }
            node_effect = node_effect.Next;
        }
    }

    /// <summary>
    /// Looks up the helper by reference with a linear search and ignores one that is not queued. It
    /// destroys the entity, unloads the asset, and unlinks the helper whatever phase it is in.
    /// </summary>
    public void StopVisualEffect(VisualHelper effect_helper)
    {
        LinkedListNode<VisualHelper> node_helper = effects.Find(effect_helper);
        if (node_helper == null)
        {
            return;
        }
        UnityEngine.Object.DestroyImmediate(node_helper.Value.entity);
        AssetManager.Instance.UnLoadAsset(node_helper.Value.source.asset);
        effects.Remove(node_helper);
    }

    #endregion

    #region 声效相关

    /// <summary>
    /// Skips a missing asset, the 无 value, or a target more than 18 units from the local player.
    /// Otherwise it adds a new AudioSource to go and queues a helper that waits start_point seconds
    /// and lives valid_time seconds.
    /// </summary>
    public SoundHelper PlaySoundEffect(GameObject go, SoundEffect sfx)
    {
        if(sfx==null || sfx.asset == null || sfx.asset == "无"|| sfx.asset.Length < 1)
        {
            return null;
        }
        float dist = (go.transform.position - DomeSceneCore.Instance.LocalPlayerUnit.Position.CurrPosition).sqrMagnitude;
        if (dist > SoundDistanceLimitSqr)
        {
            return null;
        }
        SoundHelper sound_helper = new SoundHelper();
        sound_helper.sfx = sfx;

        sound_helper.audio_source =  go.AddComponent<AudioSource>();
        sound_helper.audio_source.maxDistance = 25;
        sound_helper.leave_start_time = sfx.start_point;
        sound_helper.leave_dead_time = sfx.valid_time;
        sound_helper.is_playing = false;
        // First tries the file name without directory or extension; for example, "hit/slash.wav"
        // is requested as "slash". It retries with the full name only if LoadAsset returns false.
        if(!AssetManager.Instance.LoadAsset(new SoundAssetEvent(Path.GetFileNameWithoutExtension(sfx.asset), sound_helper), Resource.S_DIR + "au/"))
        {
            AssetManager.Instance.LoadAsset(new SoundAssetEvent(sfx.asset, sound_helper), Resource.S_DIR + "au/");
        }
        sounds.AddLast(sound_helper);
        return sound_helper;
    }

    /// <summary>
    /// Walks the sound list, capturing the next node before each Remove. A waiting sound starts
    /// once its delay is over and its load has reported. A playing sound counts down its lifetime,
    /// then stops and removes its AudioSource and unloads the clip.
    /// </summary>
    void UpdateSoundEffect()
    {
        LinkedListNode<SoundHelper> node_sound = sounds.First;
        while (node_sound != null)
        {
            SoundHelper sound = node_sound.Value;
            if (sound.is_playing)
            {
                //检测销毁
                if (sound.sfx.valid_time != -1 || !sound.audio_source)
                {
                    // Runs when the sound has a timed lifetime, or when a looping sound
                    // (valid_time -1) has lost its AudioSource. In that second case the countdown
                    // starts at -1, so the helper is removed on the first tick.
                    sound.leave_dead_time -= Time.deltaTime;
                    if (sound.leave_dead_time < 0)
                    {
                        if (sound.audio_source)
                        {
                            sound.audio_source.Stop();
                            UnityEngine.Object.DestroyImmediate(sound.audio_source);
                        }
                        AssetManager.Instance.UnLoadAsset(sound.sfx.asset);
                        LinkedListNode<SoundHelper> cur = node_sound;
                        node_sound = node_sound.Next;
                        sounds.Remove(cur);
                        continue;
                    }
                }
            }
            else
            {
                sound.leave_start_time -= Time.deltaTime;
                if (sound.leave_start_time < 0)
                {
                    // The sound is marked as playing even when the clip or source is missing, so
                    // it still expires on its countdown. Volume is read from the global sound
                    // setting only at start.
                    if (sound.asset_loaded)
                    {
                        if (sound.clip && sound.audio_source)
                        {
                            sound.audio_source.clip = sound.clip;
                            sound.audio_source.volume = Control.audioManager.soundVolume;
                            sound.audio_source.loop = sound.sfx.is_loop;
                            sound.audio_source.Play();
                        }
                        sound.is_playing = true;
                    }
                }
            }
            node_sound = node_sound.Next;
        }
    }

    /// <summary>
    /// Unloads the clip and unlinks the helper. The AudioSource added in PlaySoundEffect is left on
    /// its object.
    /// </summary>
    public void StopSoundEffect(SoundHelper sound_helper)
    {
        LinkedListNode<SoundHelper> node_helper = sounds.Find(sound_helper);
        if (node_helper == null)
        {
            return;
        }
        AssetManager.Instance.UnLoadAsset(node_helper.Value.sfx.asset);
        sounds.Remove(node_helper);
    }

    #endregion

    #region 隐藏骨骼效果

    /// <summary>
    /// Returns null when go has no child named by action.hide_bone. The bone is hidden after
    /// hide_bone_start seconds and shown again hide_bone_time seconds later.
    /// </summary>
    public HideHelper PlayHideEffect(GameObject go, Action action)
    {
        GameObject bone = Utils.FindGameObjectInChilds(go, action.hide_bone);
        if (!bone)
        {
            return null;
        }
        HideHelper shock_helper = new HideHelper();
        shock_helper.bone = bone;
        shock_helper.leave_start_time = action.hide_bone_start;
        shock_helper.leave_end_time = action.hide_bone_time;
        hides.AddLast(shock_helper);
        return shock_helper;
    }

    void UpdateHideEffect()
    {
        LinkedListNode<HideHelper> node_hide = hides.First;
        while (node_hide != null)
        {
            HideHelper hide = node_hide.Value;
            // A bone that has been destroyed is dropped without trying to show it again.
            if (!hide.bone)
            {
                LinkedListNode<HideHelper> cur = node_hide;
                node_hide = node_hide.Next;
                hides.Remove(cur);
                continue;
            }
            if (hide.is_playing)
            {
                hide.leave_end_time -= Time.deltaTime;
                // Uses <=, so a zero hide time shows the bone again on the first tick after it was
                // hidden.
                if (hide.leave_end_time <= 0)
                {
                    hide.bone.SetActive(true);
                    LinkedListNode<HideHelper> cur = node_hide;
                    node_hide = node_hide.Next;
                    hides.Remove(cur);
                    continue;
                }
            }
            else
            {
                hide.leave_start_time -= Time.deltaTime;
                // A zero start delay hides the bone on the first Update after the request.
                if (hide.leave_start_time <= 0)
                {
                    hide.bone.SetActive(false);
                    hide.is_playing = true;
                }
            }
            node_hide = node_hide.Next;
        }
    }

    #endregion

    /// <summary>
    /// Load callback for a visual. It marks the helper loaded and stores the prefab when the asset
    /// has one.
    /// </summary>
    private class VisualAssetEvent : IAssetEvent
    {
        VisualHelper effect_helper;
        public VisualAssetEvent(string file_name, VisualHelper effect_helper) : base(file_name)
        {
            this.effect_helper = effect_helper;
        }
        /// <summary>
        /// asset_loaded is set even when main_asset is missing. The prefab then stays null, so
        /// UpdateVisualEffect never spawns an entity for this helper.
        /// </summary>
        public override bool OnAssetLoad(Asset asset)
        {
            effect_helper.asset_loaded = true;
            if (asset.main_asset)
            {
                effect_helper.prefab = asset.main_asset;
                return true;
            }
            return false;
        }
        /// <summary>
        /// A failed load leaves asset_loaded false, so the helper keeps waiting in its list.
        /// </summary>
        public override void OnAssetLoadFailed(string error)
        {
        }
    }

    /// <summary>
    /// Load callback for a sound. It marks the helper loaded and stores the clip, which
    /// UpdateSoundEffect plays once the start delay is over.
    /// </summary>
    private class SoundAssetEvent : IAssetEvent
    {
        SoundHelper sound_helper;
        public SoundAssetEvent(string file_name, SoundHelper sound_helper) : base(file_name)
        {
            this.sound_helper = sound_helper;
        }
        /// <summary>
        /// The main asset is cast straight to AudioClip. When it is missing, the helper is still
        /// marked loaded and later counts down without playing anything.
        /// </summary>
        public override bool OnAssetLoad(Asset asset)
        {
            sound_helper.asset_loaded = true;
            if (asset.main_asset)
            {
                sound_helper.clip = (AudioClip)asset.main_asset;
                return true;
            }
            return false;
        }
        public override void OnAssetLoadFailed(string error)
        {
        }
    }

}
