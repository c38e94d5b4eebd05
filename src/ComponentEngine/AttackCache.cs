/*
 * Per-attack record that DomeUnitCore keys by attack number, holding the base skill and whether
 * the hit was handled.
 */
namespace ComponentEngine
{
    public class AttackCache
    {
        public int iAttackNumber = 0;
        public int iBaseSkillId = 0; //基础技能
        public bool hadHandleHit = false;//已经处理过hit
        public int iRecoveryEnergy = 0; //回复能量
    }
}
