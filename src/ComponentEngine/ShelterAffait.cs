namespace ComponentEngine
{
    /// <summary>
    /// Affair of base type 2 that respects nothing and squeezes nothing, so it coexists with any
    /// action.
    /// </summary>
    public class ShelterAffait : AffairBase
    {
        public ShelterAffait()
        {
            metainfo.base_type = 2;
            metainfo.respect_affairs = 0;
            metainfo.respect_actions = 0;
            metainfo.squeeze_actions = 0;
        }
    }
}
