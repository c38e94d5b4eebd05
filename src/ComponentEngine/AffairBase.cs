namespace ComponentEngine
{
    internal class AffairEnum
    {
    }
    /// <summary>
    /// Base for affairs (status effects) with the same metainfo priority fields and
    /// Start/Squeeze/Finish lifecycle as actions.
    /// </summary>
    public class AffairBase
    {
        public YarnMeta metainfo; //server and shared
        public int iRefid; /* managed by server only */
        public DomeUnitCore actor; //shared

        /// <summary>
        /// Frame numbers are unsigned, so differences between them must not go below zero.
        /// </summary>
        public uint iEndFrameno; /*valid inside delay window of server, if not finish, a delayed Finish event will be added*/
        public uint iBeginFrameno; /* as valid as iEndFrameno */
        public uint iExpectedFrameno; /*server can expect when the action will finish*/

        public int expectedForkid; /*fork id by newset finish action*/
        public int updatingForkid;
        /// <summary>
        /// Start, Squeeze and Finish are empty by default; subclasses override only the phases they
        /// use.
        /// </summary>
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
