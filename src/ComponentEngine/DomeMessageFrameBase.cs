/*
 * Defines a frame base whose stack push ignores the passed message queue and whose frame packing
 * returns -1 for every scene.
 */
using System;
using System.Collections.Generic;

namespace ComponentEngine
{
    public class DomeMessageFrameBase {
        public void PushStack(List<DomeMessageFrameEvent> msgque) {
        }

        /// <summary>
        /// 上下文打包
        /// </summary>
        /// <returns></returns>
        /// <param name="scene">Scene.</param>
        public Int32 PackFrame(DomeSceneCore scene) {
            return -1;
        }
    }
}
