/*
 * Holds a mount model and drives its legacy Animation components in step with the rider. SetModel
 * swaps in a new model and collects the Animation components on it and its children. It then calls
 * RefreshAnimation so the entity's action component replays its move or idle state. PlayIdle and
 * PlayMove start looped clips, found by name, in every collected component. Deactivated destroys
 * the model and refreshes the rider's animation in the same way.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ComponentEngine
{
    public sealed class MountComponent : DomeComponent
    {
        /// <summary>
        /// The current mount model. This component destroys it when it is replaced or when the
        /// component is deactivated.
        /// </summary>
        public GameObject wing_node;
        List<Animation> animations = new List<Animation>();
        public MountComponent() { }
        public override void Activated()
        {
            base.Activated();
            DomeComponentMeta.RegistryObject(this);
        }
        public override void Deactivated()
        {
            DomeComponentMeta.UnRegistryObject(this);
            base.Deactivated();

            if (wing_node)
            {
                GameObject.DestroyImmediate(wing_node);
            }
            RefreshAnimation();
        }
        public void SetModel(GameObject model)
        {
            // Passing the model already held does nothing, so its animation list is not rebuilt.
            if (model == wing_node) return;
            animations.Clear();
            if (wing_node)
            {
                // Destroyed at once, so the old model is gone before the new one's animations are
                // gathered.
                GameObject.DestroyImmediate(wing_node);
            }

            if (model)
            {
                Animation[] sub_anis = model.GetComponents<Animation>();
                if (sub_anis != null && sub_anis.Length > 0)
                {
                    animations.AddRange(sub_anis);
                }
                sub_anis = model.GetComponentsInChildren<Animation>();
                if (sub_anis != null && sub_anis.Length > 0)
                {
                    animations.AddRange(sub_anis);
                }
            }
            wing_node = model;

            RefreshAnimation();
        }

        /// <summary>
        /// Re-triggers the rider's current move or idle through Entity.Action, chosen by substrings
        /// of the current animation name. Other names, a null name or a missing Action leave the
        /// animation as it is.
        /// </summary>
        void RefreshAnimation()
        {
            if (Entity.Action)
            {
                if (Entity.Action.current_animation != null)
                {
                    if (Entity.Action.current_animation.Contains("paobu") || Entity.Action.current_animation.Contains("cbpb"))
                    {
                        Entity.Action.PlayMove();
                    }
                    else if (Entity.Action.current_animation.Contains("daiji") || Entity.Action.current_animation.Contains("cbdj"))
                    {
                        Entity.Action.PlayIdle();
                    }
                }
            }
        }

        public void PlayIdle()
        {
            if (wing_node && animations.Count > 0)
            {
                for (int i = 0; i < animations.Count; i++)
                {
                    // In each Animation only the first state whose name contains the substring is
                    // played; the break then moves on to the next component.
                    foreach (AnimationState item in animations[i])
                    {
                        if (item.name.Contains("daiji"))
                        {
                            item.wrapMode = WrapMode.Loop;
                            animations[i].Play(item.name);
                            break;
                        }
                    }
                }
            }
        }
        public void PlayMove(float scale = 1f)
        {
            if (wing_node && animations.Count > 0)
            {
                for (int i = 0; i < animations.Count; i++)
                {
                    foreach (AnimationState item in animations[i])
                    {
                        if (item.name.Contains("yidong"))
                        {
                            // The clip speed is the inverse of scale: scale 2 plays the move clip
                            // at half speed, and 0.5 plays it at double speed.
                            item.speed = 1f / scale;
                            item.wrapMode = WrapMode.Loop;
                            animations[i].Play(item.name);
                            break;
                        }
                    }
                }
            }
        }
        public void FreezeAnimation()
        {
            // Holds the pose of this moment, as the rider's freeze does; PlayIdle or PlayMove
            // starts the clips again.
            for (int i = 0; i < animations.Count; i++)
            {
                // Sample applies each state's current time to the model. Disabling the states
                // afterwards stops them from advancing.
                animations[i].Sample();
                foreach (AnimationState item in animations[i])
                {
                    item.enabled = false;
                }
            }
        }
    }
}
