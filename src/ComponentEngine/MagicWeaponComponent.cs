/*
 * Keeps a weapon model floating beside its entity. Activated creates an empty "MagicWeapon" holder
 * under the entity. SetModel loads a model under that holder, or re-levels the one already there.
 * Updated moves the holder each scene update along a smoothed orbit around the entity. Loading
 * goes through AssetManager with a LoadWeaponEvent, which instantiates the asset, shows the
 * children that match the requested level and parents the instance to the holder. Updated does
 * nothing until SetModel has been called, because current_level starts at -1.
 */
using UnityEngine;

namespace ComponentEngine
{
    public sealed class MagicWeaponComponent : DomeComponent, DomeInterface, DomeSceneUpdateEvent
    {
        GameObject weapon_enity;
        string current_model_file = string.Empty;
        /// <summary>
        /// -1 means no model has been set yet, and Updated returns early while it holds.
        /// </summary>
        short current_level = -1;

        float current_angle;
        float rotate_speed;
        Vector3 velocity = Vector3.zero;
        Vector3 current_pos = Vector3.zero;
        /// <summary>
        /// Picked once per instance, so each weapon bobs and orbits at its own rate. jump_scale is
        /// the bob frequency in radians per second and rotate_scale the orbit speed in degrees per
        /// second.
        /// </summary>
        private float jump_scale = Random.Range(1.8f, 2.5f);
        private float rotate_scale = Random.Range(80f, 100f);

        public MagicWeaponComponent() { }

        public override void Activated()
        {
            base.Activated();
            DomeComponentMeta.RegistryObject(this);

            weapon_enity = new GameObject("MagicWeapon");
            weapon_enity.transform.parent = this.Entity.Transform;
            weapon_enity.transform.localScale = Vector3.one;
            weapon_enity.transform.localRotation = Quaternion.identity;
            weapon_enity.transform.localPosition = Vector3.zero;
            // Seeds the smoothed position with the holder's world position, so the first
            // SmoothDamp in Updated starts from there rather than from the world origin.
            current_pos = weapon_enity.transform.position;
        }

        public override void Deactivated()
        {
            // Destroys the shown instance and releases its asset while weapon_enity and
            // current_model_file still describe it, before the component leaves the registry.
            ClearCurrent();
            DomeComponentMeta.UnRegistryObject(this);

            base.Deactivated();
        }

        public void Updated(DomeSceneCore scene)
        {
            if (current_level == -1) return;
            // The offset is in the entity's local space: two controller radii out along x and one
            // controller height up, both times the x scale. For example, radius 0.5, height 2 and
            // scale 1 give (1, 2, 0).
            Vector3 to = Vector3.zero;
            to = new Vector3(
                Entity.Controller.radius * 2f * Entity.Transform.localScale.x,
                Entity.Controller.height * Entity.Transform.localScale.x,
                0f);

            // Spins the offset about the vertical axis by Time.time * rotate_scale degrees; at 90
            // degrees (1, 2, 0) becomes (0, 2, -1).
            to = Quaternion.Euler(0f, Time.time * rotate_scale, 0f) * to;
            // A vertical bob of up to half the controller height, added in local space before
            // TransformPoint, so it scales with the entity.
            to.y += Mathf.Sin(Time.time * jump_scale) * Entity.Controller.height * 0.5f;
            to = Entity.Transform.TransformPoint(to);

            // A second bob of 0.1 units, added in world space after the transform at one radian
            // per second.
            to.y += Mathf.Sin(Time.time) * 0.1f;

            // Each axis is damped separately toward the target with a 0.3 second smoothing time.
            // velocity keeps the per-axis speed between calls, so the weapon trails the entity
            // instead of snapping to it.
            current_pos.x = Mathf.SmoothDamp(current_pos.x, to.x, ref velocity.x, 0.3f);
            current_pos.y = Mathf.SmoothDamp(current_pos.y, to.y, ref velocity.y, 0.3f);
            current_pos.z = Mathf.SmoothDamp(current_pos.z, to.z, ref velocity.z, 0.3f);

            // Only the entity's yaw is followed, with the same 0.3 second damping, so the weapon
            // stays upright.
            current_angle = Mathf.SmoothDamp(current_angle, Entity.Transform.rotation.eulerAngles.y, ref rotate_speed, 0.3f);
            weapon_enity.transform.position = current_pos;
            weapon_enity.transform.rotation = Quaternion.Euler(0f, current_angle, 0f);
        }

        void ClearCurrent()
        {
            // An empty name means nothing has been loaded yet, as on the first call, so there is
            // nothing to destroy or unload.
            if (current_model_file != null && current_model_file.Length > 0)
            {
                // Finds the instance by the name OnAssetLoad gave it, destroys it at once and
                // releases the asset through AssetManager.
                GameObject model = Utils.FindGameObjectInChilds(weapon_enity, current_model_file);
                if (model) GameObject.DestroyImmediate(model);
                AssetManager.Instance.UnLoadAsset(current_model_file, false);
            }
        }

        public void SetModel(string model, short level)
        {
            // A different file replaces the instance: the old one is cleared now, and the new one
            // appears later when the load calls LoadWeaponEvent.OnAssetLoad. Passing null or an
            // empty name only clears.
            if (current_model_file != model)
            {
                ClearCurrent();

                if (model != null && model.Length > 0)
                {
                    AssetManager.Instance.LoadAsset(
                        new LoadWeaponEvent(model, level, weapon_enity),
                        Resource.S_DIR + "ef/sk/");
                }
            }
            else
            {
                // Same file: the level is applied to the instance already under the holder. If
                // that instance is not found, the call returns without storing the new level.
                GameObject model_obj = Utils.FindGameObjectInChilds(weapon_enity, model);
                if (!model_obj)
                {
                    return;
                }

                // Hides every direct child first, then switches on only the ones that match the
                // level.
                for (int i = 0; i < model_obj.transform.childCount; i++)
                {
                    model_obj.transform.GetChild(i).gameObject.SetActive(false);
                }

                // Enables the children named "0" up to the level, so level 2 shows "2", "1" and
                // "0".
                for (int i = level; i > -1; i--)
                {
                    GameObject activeObj = Utils.FindGameObjectInChilds(model_obj, i.ToString());
                    if (activeObj)
                    {
                        activeObj.SetActive(true);
                    }
                }

                // Of the underscore-named children, only the highest at or below the level is
                // shown. Level 2 enables "_2" if present, otherwise "_1", otherwise "_0".
                for (int i = level; i > -1; i--)
                {
                    GameObject activeObj = Utils.FindGameObjectInChilds(model_obj, "_" + i.ToString());
                    if (activeObj)
                    {
                        activeObj.SetActive(true);
                        break;
                    }
                }
            }

            // Stored before the load finishes, so a repeat call with the same file takes the else
            // branch above.
            current_model_file = model;
            current_level = level;
            // Scales the holder with the controller radius, with 0.3 as scale 1: a radius of 0.6
            // doubles the weapon.
            weapon_enity.transform.localScale = Vector3.one * (Entity.Controller.radius / 0.3f);
        }

        class LoadWeaponEvent : IAssetEvent
        {
            short level;
            GameObject target;

            public LoadWeaponEvent(string file_name, short level, GameObject target)
                : base(file_name)
            {
                this.level = level;
                this.target = target;
            }
            /// <summary>
            /// Returns false when the asset has no main object, leaving the holder empty. On
            /// success it repeats SetModel's level selection on the new instance.
            /// </summary>
            public override bool OnAssetLoad(Asset asset)
            {
                if (asset.main_asset)
                {
                    GameObject model = GameObject.Instantiate(asset.main_asset) as GameObject;
                    for (int i = 0; i < model.transform.childCount; i++)
                    {
                        model.transform.GetChild(i).gameObject.SetActive(false);
                    }

                    for (int i = level; i > -1; i--)
                    {
                        GameObject activeObj = Utils.FindGameObjectInChilds(model, i.ToString());
                        if (activeObj)
                        {
                            activeObj.SetActive(true);
                        }
                    }

                    for (int i = level; i > -1; i--)
                    {
                        GameObject activeObj = Utils.FindGameObjectInChilds(model, "_" + i.ToString());
                        if (activeObj)
                        {
                            activeObj.SetActive(true);
                            break;
                        }
                    }

                    // Naming the instance after the asset lets ClearCurrent and SetModel find it
                    // by name later.
                    model.name = asset.asset_name;
                    // Parenting with an identity local transform puts the model at the holder's
                    // origin, so Updated's moves of the holder carry it along.
                    model.transform.parent = target.transform;
                    model.transform.localScale = Vector3.one;
                    model.transform.localRotation = Quaternion.identity;
                    model.transform.localPosition = Vector3.zero;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            public override void OnAssetLoadFailed(string error)
            {

            }
        }
    }
}
