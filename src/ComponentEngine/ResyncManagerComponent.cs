/*
 * Holds two maps keyed by unsigned unit id, one counting faults and one recording units marked for
 * resync, both created empty at construction. Marking a unit, handling a removed unit and handling
 * a scene update all leave both maps unchanged.
 */
using System;
using System.Collections.Generic;

namespace ComponentEngine {
    /// <summary>
    /// 帧数据恢复管理器
    /// </summary>
    public sealed class ResyncManagerComponent : DomeComponent, DomeInterface, DomeSceneUnitRemovedEvent, DomeSceneUpdateEvent, DomeUnitRemovedEvent {
        /// <summary>
        /// 错误计数
        /// </summary>
        private Dictionary<UInt32, UInt32> faultCounter;

        /// <summary>
        /// 标记需要恢复的unit
        /// </summary>
        private Dictionary<UInt32, UInt32> resyncUnits;

        public ResyncManagerComponent(){
            // Allocating both maps here means later lookups such as ContainsKey never meet a null
            // map.
            faultCounter = new Dictionary<uint, uint>();
            resyncUnits = new Dictionary<uint, uint>();
        }

        /// <summary>
        /// 标记需要修复的对象
        /// </summary>
        /// <param name="refid">Refid.</param>
        /// <param name="frameno">0表示当前收到的帧</param>
        public void MarkResync(UInt32 refid, Int32 frameno = 0) {
            // The lookup result triggers no action, so no refid or frameno value stores anything.
            if (resyncUnits.ContainsKey(refid)) {
            }
        }

        public void UnitRemoved(DomeUnitCore unit, DomeSceneCore unitManager) {

        }

        public void Updated(DomeSceneCore scene) {

        }
    }
}
