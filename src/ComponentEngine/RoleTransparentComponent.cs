/*
 * Fades all renderers under a role in and out by changing the alpha of a colour property on each
 * material, or by switching renderers off. Init records, per renderer and material, the original
 * shader, the colour property to use, the default alpha and whether the shader is swapped during a
 * fade. Hide and Emerge drive a small state machine, and Updated steps alpha by 1.5 per second in
 * the fading states. ChangeState applies the final look when a fade ends or when no fade is asked
 * for. Init must run before the others, since they index its tables.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ComponentEngine
{
    public class RoleTransparentComponent : DomeComponent, DomeInterface, DomeSceneUpdateEvent
    {
        Renderer[] allRenderers;

        //记录原有Shader
        List<Shader[]> oldShaders;
        //记录原有颜色
        List<Color[]> oldColors;
        //保存是否需要更换shader为Rim，不需要是半透另外处理
        List<bool[]> needChangeShader;
        //保存颜色属性
        List<string[]> colorProperty;
        //保存默认颜色alpha
        List<float[]> defaultColorA;

        bool[] isParticleRenderer;

        /// <summary>
        /// The colour properties tried in this order; the first one a material has is the one
        /// faded.
        /// </summary>
        static string[] COLOR_PROPERTY = new string[] { "_Color", "_MainColor", "_Tint Color", "_TintColor" };

        bool isStop;

        bool isDestroyAfterHide;

        //当前的隐藏状态
        public const int STATE_HIDE = 1;
        public const int STATE_EMERGE = 2;
        /// <summary>
        /// Holds STATE_HIDE (1), STATE_EMERGE (2), STATE_HIDE + 2 (3, fading out) or STATE_EMERGE +
        /// 2 (4, fading in). It stays 0 until Init finds renderers, and Hide, Emerge and Updated do
        /// nothing in state 0.
        /// </summary>
        int state;

        /// <summary>
        /// The target visibility of the current or last change, from 0 for fully hidden to 1 for
        /// fully shown.
        /// </summary>
        float fValue = 1;

        public RoleTransparentComponent()
        {
            // Registration happens at construction and is paired with UnRegistryObject in
            // Deactivated.
            DomeComponentMeta.RegistryObject(this);
        }

        public override void Deactivated()
        {
            base.Deactivated();
            DomeComponentMeta.UnRegistryObject(this);
        }

        //设置隐藏后删除该对象
        public bool DestroyAfterHide
        {
            set {
                isDestroyAfterHide = value;
            }
        }

        /// <summary>
        /// When false, renderers named "BlobShadow" are left out of hiding and fading out.
        /// </summary>
        bool isHideBlobShadow;

        GameObject gameObject;

        //传一个值，表示实际显示的程度
        public void Hide(bool isNeedFade, float value = 0,bool hideBlobShadow = true)
        {
            isHideBlobShadow = hideBlobShadow ;
            switch (state)
            {
                case RoleTransparentComponent.STATE_HIDE:
                    // Already hidden: a higher value starts fading in (state 4) and a lower one
                    // starts fading out (state 3), both toward the new value. An equal value only
                    // destroys the object, and only when DestroyAfterHide is set.
                    if (value > fValue)
                    {
                        fValue = value;
                        state = 4;
                    }
                    else if(value < fValue)
                    {
                        fValue = value;
                        state = 3;
                    }
                    else if (isDestroyAfterHide)
                    {
                        GameObject.Destroy(gameObject);
                    }
                    break;
                // From fully shown with a fade, each material's current colour becomes the fade's
                // starting point. Materials flagged in needChangeShader are moved to the rim-light
                // transparent shader first.
                case RoleTransparentComponent.STATE_EMERGE:
                    fValue = value;
                    if (isNeedFade)
                    {
                        for (int i = 0; i < allRenderers.Length; i++)
                        {
                            if (allRenderers[i] == null)
                            {
                                continue;
                            }

                            // Particle renderers keep their colour and shader throughout.
                            if(isParticleRenderer[i])//粒子可能存在很多个，为了捕获不到info的BUG，先这样来解决                       
                            {
                                continue;
                            }
                            if (!isHideBlobShadow)
                            {
                                if(allRenderers[i].name=="BlobShadow")
                                {
                                    continue;
                                }
                            }
                            for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                if (needChangeShader[i][j])
                                {
                                    allRenderers[i].materials[j].shader = Shader.Find("TalraLia/Transparent/RimLight");
                                }

                                oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                            }
                        }


                        state = 3;
                    }
                    else
                    {
                        ChangeState(true);
                    }                    
                    break;
                // While fading in, a fade request turns around into fading out from the alpha
                // already reached. Without a fade, the hidden look is applied at once.
                case RoleTransparentComponent.STATE_EMERGE + (1 << 1):
                    fValue = value;
                    if (isNeedFade)
                    {
                        state = 3;
                    }
                    else
                    {
                        ChangeState(true);
                    }                    
                    break;
                // While already fading out, a new fade only retargets fValue. Without a fade, the
                // fade ends now.
                case RoleTransparentComponent.STATE_HIDE + (1 << 1):
                    fValue = value;
                    if (isNeedFade)
                    {
                        return;
                    }
                    else
                    {
                        ChangeState(true);
                    }                    
                    break;
            }
        }


        public void Emerge(bool isNeedFade,float value = 1)
        {
            switch (state)
            {
                // From hidden, every renderer is switched back on and each non-particle material
                // starts at alpha 0. State 4 then lets Updated raise the alpha.
                case RoleTransparentComponent.STATE_HIDE:
                    fValue = value;
                    if (isNeedFade)
                    {
                        for (int i = 0; i < allRenderers.Length; i++)
                        {
                            if (allRenderers[i] == null)
                            {
                                continue;
                            }

                            //原为隐藏的渲染器要先显示出来
                            allRenderers[i].enabled = true;

                           
                            //粒子默认不处理
                            if (isParticleRenderer[i])
                            {
                                continue;
                            }
                            for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                                oldColors[i][j].a = 0;
                            }
                        }
                        state = STATE_EMERGE + (1 << 1);
                    }
                    else
                    {
                        ChangeState(false);
                    }                    
                    break;
                // Already fading in: a new fade only retargets, and otherwise the shown look is
                // applied at once.
                case RoleTransparentComponent.STATE_EMERGE + (1 << 1):
                    fValue = value;
                    if (isNeedFade)
                    {
                        return;
                    }
                    else
                    {
                        ChangeState(false);
                    }                    
                    break;
                case RoleTransparentComponent.STATE_EMERGE:
                    // From shown, only a higher target does anything; the fade then starts from
                    // the current colours.
                    if (fValue >= value)
                    {
                        break;
                    }
                    fValue = value;
                    if (isNeedFade)
                    {
                        for (int i = 0; i < allRenderers.Length; i++)
                        {
                            if (allRenderers[i] == null)
                            {
                                continue;
                            }

                            //原为隐藏的渲染器要先显示出来
                            allRenderers[i].enabled = true;

                            //粒子默认不处理
                            if (isParticleRenderer[i])
                            {
                                continue;
                            }
                            for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                            }
                        }
                        state = STATE_EMERGE + (1 << 1);
                    }
                    else
                    {
                        ChangeState(false);
                    }                    
                    break;
                // While fading out, a fade request turns around into fading in from the alpha
                // already reached.
                case RoleTransparentComponent.STATE_HIDE + (1 << 1):
                    fValue = value;
                    if (isNeedFade)
                    {
                        state = STATE_EMERGE + (1 << 1);
                    }
                    else
                    {
                        ChangeState(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the renderer and material tables from trans, then reapplies the hidden look if
        /// the state is STATE_HIDE afterwards.
        /// </summary>
        public void Reset(Transform trans)
        {
            Init(trans, true);
            if (state == RoleTransparentComponent.STATE_HIDE)
            {
                ChangeState(true);                
            }
        }

        public int CurrState { get { return state; } }

        /// <summary>
        /// Applies the end look for the given direction at once, without fading.
        /// </summary>
        void ChangeState(bool isHide)
        {            
            if (isHide)
            {
                state = STATE_HIDE;
                // A visibility of 0 switches renderers off, particles included, except BlobShadow
                // when it is kept. Any other value is written as alpha on each non-particle
                // material.
                if (fValue == 0)
                {
                    foreach (Renderer renderer in allRenderers)
                    {
                        if (renderer != null)
                        {
                            if (!isHideBlobShadow)
                            {
                                if (renderer.name == "BlobShadow")
                                {
                                    continue;
                                }
                            }
                            renderer.enabled = false;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        if (allRenderers[i] == null)
                        {
                            continue;
                        }


                        //粒子不用改变透明度
                        if (isParticleRenderer[i])
                        {
                            continue;
                        }
                        if (!isHideBlobShadow)
                        {
                            if (allRenderers[i].name == "BlobShadow")
                            {
                                continue;
                            }
                        }
                        for (int j = 0; j < allRenderers[i].materials.Length; j++)
                        {
                            // Reads the material's current colour, so only its alpha changes.
                            oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                            oldColors[i][j].a = fValue;
                            allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                        }
                    }                  
                }

                // The GameObject is destroyed after the hidden look is applied, if
                // DestroyAfterHide was set.
                if (isDestroyAfterHide)
                {
                    GameObject.Destroy(gameObject);
                }                
            }
            else
            {
                state = STATE_EMERGE;
                // Alpha is capped at each material's default, so a material that started at 0.5
                // stays at 0.5 even at fValue 1. Only at fValue 1 are the swapped shaders
                // restored.
                if (fValue == 1)
                {
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        if (allRenderers[i] == null)
                        {
                            continue;
                        }
                        //粒子不用改变透明度
                        allRenderers[i].enabled = true;
                        if (isParticleRenderer[i])
                        {
                            continue;
                        }
                        for (int j = 0; j < allRenderers[i].materials.Length; j++)
                        {
                            //现身时不应该直接为真正的透明度
                            if (fValue > defaultColorA[i][j])
                            {
                                oldColors[i][j].a = defaultColorA[i][j];
                            }
                            else
                            {
                                oldColors[i][j].a = fValue;
                            }
                            allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);

                            if (needChangeShader[i][j])
                            {
                                allRenderers[i].materials[j].shader = oldShaders[i][j];
                            }
                        }
                    }                    
                }
                else // fValue < 1
                {
                    // At a partial visibility such as 0.6, alpha becomes the smaller of 0.6 and
                    // the default, and any swapped shader stays in place.
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        if (allRenderers[i] == null)
                        {
                            continue;
                        }


                        allRenderers[i].enabled = true;
                        //粒子不用改变透明度
                        if (isParticleRenderer[i])
                        {
                            continue;
                        }
                        for (int j = 0; j < allRenderers[i].materials.Length; j++)
                        {
                            //现身时不应该直接为真正的透明度
                            if (fValue > defaultColorA[i][j])
                            {
                                oldColors[i][j].a = defaultColorA[i][j];
                            }
                            else
                            {
                                oldColors[i][j].a = fValue;
                            }
                            allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                        }
                    }                    
                }
            }
                
        }

        public void Init(Transform transform,bool reset = false)
        {
            gameObject = transform.gameObject;
            allRenderers = transform.GetComponentsInChildren<Renderer>();
            // With no renderers the tables and the state are left as they were.
            if (allRenderers == null || allRenderers.Length <= 0)
            {
                return;
            }
            oldShaders = new List<Shader[]>();
            oldColors = new List<Color[]>();
            isParticleRenderer = new bool[allRenderers.Length];
            needChangeShader = new List<bool[]>();
            colorProperty = new List<string[]>();
            defaultColorA = new List<float[]>();

            //boss模型有多个mesh，又有多个材质球
            //但都共用一个渲染器和材质集合，可支持完美半透
            for (int i = 0; i < allRenderers.Length; i++)
            {
                // Particle renderers are flagged here and skipped by every alpha change; they are
                // only switched on or off.
                if (allRenderers[i] is ParticleSystemRenderer)
                {
                    isParticleRenderer[i] = true;
                }

                Material[] mats = allRenderers[i].materials;
                if (mats == null)
                {
                    continue;
                }
                oldShaders.Add(new Shader[mats.Length]);
                needChangeShader.Add(new bool[mats.Length]);
                colorProperty.Add(new string[mats.Length]);
                oldColors.Add(new Color[mats.Length]);
                defaultColorA.Add(new float[mats.Length]);

                for (int j = 0; j < mats.Length; j++)
                {
                    // Shader names are compared in lower case. A name containing "transparent" or
                    // "alpha" keeps its shader and has its colour property looked up; any other
                    // shader is marked for swapping.
                    string shaderName = mats[j].shader.name;
                    shaderName = shaderName.ToLower();

                    oldShaders[i][j] = mats[j].shader;

                    needChangeShader[i][j] = !shaderName.Contains("transparent")
                        && !shaderName.Contains("alpha");


                    if (!needChangeShader[i][j])
                    {
                        for (int m = 0; m < COLOR_PROPERTY.Length; m++)
                        {
                            if (mats[j].HasProperty(COLOR_PROPERTY[m]))
                            {
                                colorProperty[i][j] = COLOR_PROPERTY[m];
                                oldColors[i][j] = mats[j].GetColor(COLOR_PROPERTY[m]);
                                defaultColorA[i][j] = oldColors[i][j].a;
                                break;
                            }
                        }
                    }
                    // These defaults are written when the search above found no property, so such
                    // a material uses _MainColor with alpha 1.
                    if (colorProperty[i][j] == null)
                    {
                        oldColors[i][j] = Color.white;
                        colorProperty[i][j] = "_MainColor";
                        defaultColorA[i][j] = 1;
                    }

                }
            }            
            // After a successful Init the role counts as fully shown.
            state = STATE_EMERGE;
        }

        public void Updated(DomeSceneCore scene)
        {
            bool isFinish = true;
            switch (state)
            {
                case RoleTransparentComponent.STATE_EMERGE + (1 << 1):
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        if (allRenderers[i] != null && !isParticleRenderer[i])
                        {
                            for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                // Raises alpha by 1.5 per second, so going from 0 to a default of
                                // 1 takes about 0.67 seconds. A material is written only while its
                                // alpha is below both its default and fValue.
                                oldColors[i][j].a += Time.deltaTime * 1.5f;
                                if (oldColors[i][j].a < defaultColorA[i][j] && oldColors[i][j].a <= fValue)
                                {
                                    isFinish = false;
                                    allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                                }                                
                            }
                        }
                    }
                    // When no material was written this frame the fade is over, and
                    // ChangeState(false) sets the final colours.
                    if (isFinish)
                    {
                        ChangeState(false);
                    }
                    break;
                default:
                    break;
                case RoleTransparentComponent.STATE_HIDE + (1 << 1):
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        // Kept shadows are skipped, so they never fade out.
                        if (!isHideBlobShadow )
                        {
                            if (allRenderers[i] != null && allRenderers[i].name== "BlobShadow")
                            {
                                continue;
                            }
                        }
                        if (allRenderers[i] != null && !isParticleRenderer[i])
                        {
                                for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                // Lowers alpha by 1.5 per second and writes it while it stays at
                                // or above fValue. Once no material qualifies, ChangeState(true)
                                // finishes the hide.
                                oldColors[i][j].a -= Time.deltaTime * 1.5f;
                                if (oldColors[i][j].a >= fValue)
                                {
                                    isFinish = false;
                                    allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                                }
                            }
                        }

                    }
                    if (isFinish)
                    {
                        ChangeState(true);
                    }
                    break;
            }
        }


    }
}
