namespace ComponentEngine
{
    /// <summary>
    /// Action kinds as one bit each, so sets of kinds combine with OR in the metainfo masks.
    /// </summary>
    public class ActionEnum
    {
        public static uint kActionMove = 0x1 << 0;
        public static uint kActionTravel = 0x1 << 1;
        public static uint kActionCombat = 0x1 << 2;
        public static uint kActionAgileCombat = 0x1 << 3; //各种减免
        public static uint kActionChat = 0x1 << 4;
    }
    /// <summary>
    /// Base for unit actions. metainfo gives the kind and which actions and affairs this one
    /// respects or squeezes out.
    /// </summary>
    public class ActionBase
    {
        public YarnMeta metainfo; //server and shared
        public int iRefid; /* managed by server only */
        public DomeUnitCore actor; //shared

        /// <summary>
        /// End and begin frames are only meaningful while inside the server delay window.
        /// </summary>
        public uint iEndFrameno; /*valid inside delay window of server, if not finish, a delayed Finish event will be added*/
        public uint iBeginFrameno; /* as valid as iEndFrameno */
        public uint iExpectedFrameno; /*server can expect when the action will finish*/

        public int expectedForkid; /*fork id by newset finish action*/
        public int updatingForkid;
        public virtual void Start(DomeSceneCore scene, uint now)
        {
        }
        public virtual void Squeeze(DomeSceneCore scene, uint now, bool delayed)
        {
        }
        public virtual void Finish(DomeSceneCore scene, uint now, bool delayed)
        {
        }
    }
}
