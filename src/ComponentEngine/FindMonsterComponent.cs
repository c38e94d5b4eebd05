/*
 * Points a flat plane under the unit toward a tracked monster or, when no monsters are tracked,
 * toward the nearest scene event. Activated fills a Hatreder list from the scene's monster units,
 * other than the entity itself, and builds the plane as a child of the entity. The scene's add,
 * remove and death events keep that list in step. FixedUpdated sorts the list, treats the first
 * entry as the target, and shows or hides and rotates the plane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
    public sealed class FindMonsterComponent : DomeComponent, DomeInterface, DomeSceneUnitAddedEvent, DomeSceneUnitRemovedEvent, DomeSceneUnitDiedEvent, DomeSceneFixedUpdateEvent, DomeUnitAddedEvent, DomeUnitRemovedEvent, DomeUnitDiedEvent
    {
        /// <summary>
        /// The order comes from Hatreder's comparison via Sort, and the first entry is the target.
        /// Each entry starts with a value of 0.
        /// </summary>
        protected List<Hatreder> hatreds;
        private Texture2D bgTex;

        private DomeSceneCore scene;
        private Transform planeTrans;
        private DomeUnitCore unitCore;
        private Material material;
        public FindMonsterComponent()
        { 

        }

        public override void Activated()
        {
            // Entity must already be set, because the plane is parented to its transform below.
            unitCore = Entity; 
            bgTex = Resources.Load("UI/ui_chazhao_guaiwu", typeof(Texture2D)) as Texture2D;
            scene = DomeSceneCore.Instance;
            hatreds = new List<Hatreder>();

            if(scene != null)
            {
                var units = scene.GetAllUnits();
                if(units != null && units.Count > 0)
                {
                    foreach(var unit in units)
                    {
                        // The entity itself is never added as a target.
                        if(unit == Entity)
                            continue;
                        if(!(unit is DomeUnitCore))
                            continue;

                        if((unit as DomeUnitCore).uType == EUnitType.EMonster)
                        {
                            var cur = new Hatreder(unit as DomeUnitCore, 0); 
                            hatreds.Add(cur);
                        }                    
                    }  
                }
            }


            
            // 创建平面物体
            material = new Material(Shader.Find("Transparent/Diffuse"));
            material.mainTexture = bgTex;
            GameObject plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
            // The plane sits 0.2 above the unit's origin, scaled to 0.4.
            plane.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            plane.transform.parent = unitCore.Transform;
            plane.transform.localPosition = new Vector3(0, 0.2f, 0);
            plane.GetComponent<Renderer>().material = material;
            // The collider is removed so the indicator takes no part in physics.
            MonoBehaviour.Destroy(plane.GetComponent<MeshCollider>());
            planeTrans = plane.transform;
            DomeComponentMeta.RegistryObject(this); 
        }

        public override void Deactivated()
        {
            Resources.UnloadAsset(bgTex);
            MonoBehaviour.Destroy(material);
            DomeComponentMeta.UnRegistryObject(this); 
        }     

        public void UnitRemoved(DomeUnitCore unit, DomeSceneCore unitManager)
        {
           if(unit == null)
               return;
           // Removes the first matching entry and stops there, which also ends the enumeration
           // before the changed list is read again.
           foreach(var cur in hatreds)
           {
               if(cur.castUnit == unit)
               {
                   hatreds.Remove(cur);
                   break;
               }    
           }                  
        }

        public void UnitAdded(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if(unit.uType == EUnitType.EMonster)
            {
                foreach(var hatreder in hatreds)
                {
                    // A monster that is already tracked is not added twice.
                    if(hatreder.castUnit == unit)
                        return;
                }
                var cur = new Hatreder(unit, 0);
                hatreds.Add(cur);
            }
        }

        public void UnitDied(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if(unit == null)
                return;
            // A death is handled the same way as a removal.
            foreach(var cur in hatreds)
            {
                if(cur.castUnit == unit)
                {
                    hatreds.Remove(cur);
                    break;
                }
            }
        }

        /// <summary>
        /// 固有更新方法
        /// </summary>
        /// <param name="scene"></param>
        public void FixedUpdated(DomeSceneCore scene)
        {
            Vector3 playerPos = Entity.Position.CurrPosition;
            Vector3 findPos = playerPos;

            if(hatreds != null && hatreds.Count > 0)
            {
                // Re-sorted on every fixed update, so the target can change as Hatreder values
                // change.
                hatreds.Sort();
                if(hatreds[0].castUnit != null)
                {
                    findPos = hatreds[0].castUnit.Position.CurrPosition;
                    // The plane shows only when the target is more than 10 units away (100
                    // squared); closer than that it is hidden.
                    if(Vector3.SqrMagnitude(findPos - playerPos) > 100 )
                    {
                        planeTrans.gameObject.SetActive(true);
                        planeTrans.rotation = Quaternion.LookRotation(findPos - playerPos);
                    }
                    else
                    {
                        planeTrans.gameObject.SetActive(false);
                    }
                }
            }
            // 仇恨列表为空
            else
            {
                // With no monsters tracked, the plane points at the nearest event when the scene
                // reports one; otherwise the plane keeps its last state.
                if(scene.GetNearestEventPos(playerPos, ref findPos))
                {
                    planeTrans.gameObject.SetActive(true);
                    planeTrans.rotation = Quaternion.LookRotation(findPos - playerPos);
                }
            }
        }
    }
}
