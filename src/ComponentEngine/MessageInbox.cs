using System;
using System.Collections.Generic;

namespace ComponentEngine {
    /// <summary>
    /// Holds one role's buffered incoming state; nothing here fills or reads it, so the dirty and
    /// ready flags carry no enforced order.
    /// </summary>
    public class MessageInbox {
        /// <summary>
        /// 角色Key
        /// </summary>
        public Int32 iRoleKeyId;

        /// <summary>
        /// 增量来源
        /// </summary>
        public object location;

        /// <summary>
        /// 栈帧缓存区
        /// </summary>
        public List<object> stack;

        /// <summary>
        /// 是否脏
        /// </summary>
        public Boolean isDirty;

        /// <summary>
        /// 是否准备好修复
        /// </summary>
        public Boolean isReady;
    }
}
