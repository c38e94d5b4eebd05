/*
 * Spreads units around this component's entity by giving each one its own angle, in 45-degree
 * steps, at a distance a little inside the requested radius. GetPos first releases any slot the
 * unit already holds, then picks an angle and records the unit and the angle in two parallel lists
 * that stay aligned by index. Registration in Activated lets the scene deliver UnitRemoved, which
 * frees the slot of a unit that leaves; Deactivated unregisters it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ComponentEngine
{
    public sealed class AroundPosComponent : DomeComponent, DomeSceneUnitRemovedEvent
    {
        List<DomeUnitCore> all_unit = new List<DomeUnitCore>();

        List<float> all_angle = new List<float>();

        #region 近战位置调整

        public AroundPosComponent()
        {
        }

        public override void Activated(){
            base.Activated();
            DomeComponentMeta.RegistryObject(this);
        }

        public override void Deactivated(){
            base.Deactivated();
            DomeComponentMeta.UnRegistryObject(this);
        }

        public Vector3 GetPos(DomeUnitCore unitObject,float radius){
            Remove(unitObject);
            Vector3 offset = unitObject.Position.CurrPosition - Entity.Position.CurrPosition;

            offset.y = 0;
            // Vector3.Angle is unsigned, from 0 to 180, so offsets (1,0,1) and (-1,0,1) both give
            // 45 and map to the same candidate slot.
            float angle = Vector3.Angle(offset,Vector3.forward);

            // Example: an angle of 100 gives add_radius 10 and floor_angle 90. If 90 is taken, the
            // next angle tried is 135.
            float add_radius = angle % 45;
            float floor_angle = angle - add_radius;

            if( ! all_angle.Contains(floor_angle))
            {
                return GetPos(unitObject,floor_angle,radius);
            }
            else
            {
                // Rounds up to the next multiple of 45. An angle that is already a multiple has
                // add_radius 0, so 90 becomes 135.
                angle = angle + (45 - add_radius);
                if( ! all_angle.Contains(angle))
                {
                    return GetPos(unitObject,angle,radius);
                }
                else
                {
                    // Tries up to eight further 45-degree steps, wrapping at 360, and stops at the
                    // first free angle. If every step is taken, it returns the angle the loop
                    // ended on, even though that slot is occupied.
                    float first = angle;
                    angle += 45;
                    int steps = 1;
                    while(first != angle && steps < 8)
                    {
                        if(angle >= 360)
                        {
                            angle -= 360;
                        }
                        if(all_angle.Contains(angle))
                        {
                            angle += 45;
                            steps++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    return GetPos(unitObject,angle,radius);
                }
            }
        }

        /// <summary>
        /// 获取一个单位可冲向的位置
        /// </summary>
        /// <returns>The position.</returns>
        /// <param name="radius">Radius.</param>
        Vector3 GetPos(DomeUnitCore unitObject,float angle,  float radius)
        {
            Vector3 targetPos = this.Entity.Position.CurrPosition;
            Quaternion rotation = Quaternion.Euler (0, (float)(angle), 0);
            
            // The distance is radius minus min(0.2 * radius, 1). For example, radius 3 gives 2.4
            // and radius 10 gives 9.
            targetPos += rotation * Vector3.forward * (radius - Mathf.Min(radius*0.2f, 1));

            // Unit and angle are appended together, so index i in both lists describes the same
            // claim.
            all_unit.Add(unitObject);
            all_angle.Add(angle);

            return targetPos;
        }

        public void UnitRemoved(DomeUnitCore unitObject, DomeSceneCore unitManager){
            Remove(unitObject);
        }

        /// <summary>
        /// Deletes only the first entry for the unit, at the same index in both lists. GetPos calls
        /// this first, so asking for a position again never leaves a unit holding two slots.
        /// </summary>
        void Remove(DomeUnitCore unitObject)
        {
            for (int i = 0; i < all_unit.Count; ++i) {
                if (all_unit[i] == unitObject) {
                    all_unit.RemoveAt(i);
                    all_angle.RemoveAt(i);
                    break;
                }
            }
        }
        #endregion
    }
}
