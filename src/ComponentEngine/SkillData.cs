namespace ComponentEngine
{
    /// <summary>
    /// Per-skill runtime numbers: base and resolved skill ids, energy cost and recovery, cooldown,
    /// reductions, damage bonus, extra buff and attack range.
    /// </summary>
    public class SkillData
    {
        public int iBaseSkillId;
        public int iRealSkillId;
        public int iCostEnergy;
        public int iPos;
        public int[] iRecoveryEnergy;
        public float fColdTime;
        public float fReduceEnergy;
        public float fReduceSkillCold;
        public float fHarmAddRate;
        public int iExtraBuff;
        public float fAttackRange;
    }
}
