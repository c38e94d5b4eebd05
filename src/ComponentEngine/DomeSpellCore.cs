/*
 * Component manager for one spell, storing the instance number and table id passed at
 * construction.
 */
namespace ComponentEngine
{
    public class DomeSpellCore : DomeComponentManager
    {
        public int iRefId;//配置中的实例编号
        public int iBaseId;//配置表中的id
        public DomeSpellCore(int refid, int baseid)
        {
            iRefId = refid;
            iBaseId = baseid;
        }
       
    }
}
