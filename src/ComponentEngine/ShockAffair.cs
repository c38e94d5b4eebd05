namespace ComponentEngine
{
    /// <summary>
    /// Affair of base type 1. It squeezes every movement and combat kind, so applying it ends
    /// travel, move, combat and agile combat.
    /// </summary>
    public class ShockAffair : AffairBase
    {
        public ShockAffair()
        {
            metainfo.base_type = 1;
            metainfo.respect_affairs = 0;
            // Here 1 is taken as a bit mask, the same bit as kActionMove.
            metainfo.respect_actions = 1;
            metainfo.squeeze_actions = ActionEnum.kActionTravel | ActionEnum.kActionCombat | ActionEnum.kActionMove |
                                       ActionEnum.kActionAgileCombat;
            
        }
    }
}
