/*
 * Turns a behaviour-tree node into a call on an AIComponent. The node's behaviorID selects the
 * condition or action, and the numeric array parmV supplies the arguments in order, each cast to
 * its parameter's type; parameters beyond the array's length keep their defaults. The called
 * method's bool is returned, and an id with no case, or an array too short for that case, gives
 * false. Cases treat a null or empty parmV differently: some call the method with defaults, some
 * return true, and others return false without calling anything.
 */
namespace ComponentEngine
{
    public class BTInterface : IBTCallFunction
    {
        public BTInterface() : base()
        {

        }

        /// <summary>
        /// Example: behaviorID 13 with parmV {2} calls SelectSkill(2); behaviorID 15 with parmV {8,
        /// 3} calls Pursue with radius 8 and speed 3, leaving scale at 1 and the action flag at 1.
        /// </summary>
        public bool CallFunction(AIComponent obj, BTNode node)
        {
            // Stays false for ids with no case, so an unknown id reads as a failed node.
            bool ret = false;
            switch (node.behaviorID)
            {
                // Target selection: parmV[0] is the camp code (1 for top hatred, 3 for self) and
                // parmV[1], when present, the unit type. A null or empty parmV returns false
                // without changing the target.
                case 1:
                    if (node.parmV != null)
                    {
                        // With two or more values, the second becomes the unit type and any
                        // further values are ignored.
                        if (node.parmV.Length > 1)
                        {
                            ret = obj.SetTarget((byte)node.parmV[0], (short)node.parmV[1]);
                        }
                        else if (node.parmV.Length > 0)
                        {
                            ret = obj.SetTarget((byte)node.parmV[0]);
                        }
                    }
                    break;
                case 2:
                    if (node.parmV != null)
                    {
                    }
                    break;
                case 3:
                    // Like the other cases, this one checks parmV for null before reading its
                    // Length.
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.WithinAttackRadius((float)node.parmV[0]);
                    }
                    else
                    {
                        ret = obj.WithinAttackRadius();
                    }
                    break;
                // Cases 4 to 8 each need two values, a lower and an upper bound for the band
                // tests; with fewer, the node returns false without testing.
                case 4:
                    if (node.parmV != null && node.parmV.Length > 1)
                    {
                        ret = obj.CheckSelfHp(node.parmV[0], (int)node.parmV[1]);
                    }
                    break;
                case 5:
                    if (node.parmV != null && node.parmV.Length > 1)
                    {
                        ret = obj.CheckTargetHp(node.parmV[0], (int)node.parmV[1]);
                    }
                    break;
                case 6:
                    if (node.parmV != null && node.parmV.Length > 1)
                    {
                        ret = obj.CheckSelfEnergy(node.parmV[0], (int)node.parmV[1]);
                    }
                    break;
                case 7:
                    if (node.parmV != null && node.parmV.Length > 1)
                    {
                        ret = obj.CheckTargetEnergy(node.parmV[0], (int)node.parmV[1]);
                    }
                    break;
                case 8:
                    if (node.parmV != null && node.parmV.Length > 1)
                    {
                        ret = obj.CheckDistance(node.parmV[0], (int)node.parmV[1]);
                    }
                    break;
                // Cases 9 and 10 pass when no value is given, just as the called checks pass when
                // there is no target.
                case 9:
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.CheckTargetPlayerClass((int)node.parmV[0]);
                    }
                    else
                    {
                        // A node without a class value succeeds.
                        ret = true;
                    }
                    break;
                case 10:
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.CheckTargetMonsterType((int)node.parmV[0]);
                    }
                    else
                    {
                        ret = true;
                    }
                    break;
                case 11:
                    if (node.parmV != null && node.parmV.Length > 1)
                    {
                        ret = obj.CheckEnemyNear((float)node.parmV[0], (int)node.parmV[1]);
                    }
                    break;
                case 12:
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.CheckStatus((int)node.parmV[0]);
                    }
                    break;
                // Needs a skill number; without one the node fails and selectSkill keeps its
                // earlier value.
                case 13:
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.SelectSkill((int)node.parmV[0]);
                    }
                    break;
                // Takes no parameters; a pending combat action makes Cast, and so this node,
                // return false.
                case 14:
                    ret = obj.Cast();
                    break;
                // A null parmV returns false without moving, while an empty array falls through to
                // the last branch and pursues using the unit's chase range.
                case 15:
                    if (node.parmV != null)
                    {
                        // Each branch matches an exact parameter count, so every parameter given
                        // is passed through.
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.Pursue((float)node.parmV[0]);
                        }
                        else if (node.parmV.Length == 2)
                        {
                            ret = obj.Pursue((float)node.parmV[0], (float)node.parmV[1]);
                        }
                        else if (node.parmV.Length == 3)
                        {
                            // The explicit 1 equals the default action flag.
                            ret = obj.Pursue((float)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2], 1);

                        }
                        else if (node.parmV.Length > 3)
                        {
                            ret = obj.Pursue((float)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2], (int)node.parmV[3]);
                        }
                        else
                        {
                            ret = obj.Pursue();
                        }
                    }
                    break;
                // parmV[0] becomes the type byte, followed by radius, speed, scale and action flag
                // in that order. A null or empty array returns false without moving.
                case 16:
                    if (node.parmV != null)
                    {
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.Follow((byte)node.parmV[0]);
                        }
                        else if (node.parmV.Length == 2)
                        {
                            ret = obj.Follow((byte)node.parmV[0], (float)node.parmV[1]);
                        }
                        else if (node.parmV.Length == 3)
                        {
                            ret = obj.Follow((byte)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2]);
                        }
                        else if (node.parmV.Length == 4)
                        {
                            ret = obj.Follow((byte)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2], (float)node.parmV[3]);
                        }
                        else if (node.parmV.Length > 4)
                        {
                            ret = obj.Follow((byte)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2], (float)node.parmV[3], (int)node.parmV[4]);
                        }
                    }
                    break;
                // Uses the default radius when parmV is null or empty.
                case 17:
                    if (node.parmV == null || node.parmV.Length < 1)
                    {
                        ret = obj.FollowOrder();
                    }
                    else
                    {
                        ret = obj.FollowOrder((float)node.parmV[0]);
                    }
                    break;
                // Arguments in order are type, radius, time, speed, scale and action flag; a null
                // or empty parmV returns false.
                case 18:
                    if (node.parmV != null)
                    {
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.Wander((byte)node.parmV[0]);
                        }
                        else if (node.parmV.Length == 2)
                        {
                            ret = obj.Wander((byte)node.parmV[0], node.parmV[1]);
                        }
                        else if (node.parmV.Length == 3)
                        {
                            ret = obj.Wander((byte)node.parmV[0], node.parmV[1], (int)node.parmV[2]);
                        }
                        else if (node.parmV.Length == 4)
                        {
                            ret = obj.Wander((byte)node.parmV[0], node.parmV[1], (int)node.parmV[2], node.parmV[3]);
                        }
                        else if (node.parmV.Length == 5)
                        {
                            ret = obj.Wander((byte)node.parmV[0], node.parmV[1], (int)node.parmV[2], node.parmV[3], node.parmV[4]);
                        }
                        else if (node.parmV.Length > 5)
                        {
                            ret = obj.Wander((byte)node.parmV[0], node.parmV[1], (int)node.parmV[2], node.parmV[3], node.parmV[4], (int)node.parmV[5]);
                        }
                    }
                    break;
                case 19:
                    if (node.parmV != null && node.parmStr.Length > 0)
                    {
                        if (node.parmV.Length > 1)
                        {
                            ret = obj.Chat(node.parmStr[0], (int)node.parmV[1]);
                        }
                        else
                        {
                            ret = obj.Chat(node.parmStr[0]);
                        }
                    }
                    break;
                // A null parmV flees with every default, but an empty array matches no branch and
                // returns false.
                case 20:
                    if (node.parmV != null)
                    {
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.Flee((float)node.parmV[0]);
                        }
                        else if (node.parmV.Length == 2)
                        {
                            ret = obj.Flee((float)node.parmV[0], (float)node.parmV[1]);
                        }
                        else if (node.parmV.Length == 3)
                        {
                            ret = obj.Flee((float)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2]);
                        }
                        else if (node.parmV.Length > 3)
                        {
                            ret = obj.Flee((float)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2], (int)node.parmV[3]);
                        }
                    }
                    else
                    {
                        ret = obj.Flee();
                    }
                    break;
                case 21:
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.Forhelp((int)node.parmV[0]);
                    }
                    else
                    {
                        ret = obj.Forhelp();
                    }
                    break;
                case 22:
                    if (node.parmV != null)
                    {
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.ForProtest((int)node.parmV[0]);
                        }
                        else if (node.parmV.Length == 2)
                        {
                            ret = obj.ForProtest((int)node.parmV[0], (float)node.parmV[1]);
                        }
                        else if (node.parmV.Length == 3)
                        {
                            ret = obj.ForProtest((int)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2]);
                        }
                        else if (node.parmV.Length > 3)
                        {
                            ret = obj.ForProtest((int)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2], (int)node.parmV[3]);
                        }
                    }
                    else
                    {
                        ret = obj.ForProtest();
                    }
                    break;
                case 23:
                    if (node.parmV != null)
                    {
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.Summon((int)node.parmV[0]);
                        }
                        else if (node.parmV.Length > 1)
                        {
                            ret = obj.Summon((int)node.parmV[0], (int)node.parmV[1]);
                        }
                    }
                    break;
                case 24:
                    if (node.parmV != null && node.parmV.Length > 1)
                    {
                        ret = obj.DeadSummon((float)node.parmV[0], (int)node.parmV[1]);
                    }
                    break;
                case 25:
                    if (node.parmV != null)
                    {
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.Dodge((float)node.parmV[0]);
                        }
                        else if (node.parmV.Length == 2)
                        {
                            ret = obj.Dodge((float)node.parmV[0], (float)node.parmV[1]);
                        }
                        else if (node.parmV.Length == 3)
                        {
                            ret = obj.Dodge((float)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2]);
                        }
                        else if (node.parmV.Length > 3)
                        {
                            ret = obj.Dodge((float)node.parmV[0], (float)node.parmV[1], (float)node.parmV[2], (int)node.parmV[3]);
                        }
                    }
                    break;
                // A null parmV calls Dispper with defaults; an empty array returns false without
                // ending the unit.
                case 26:
                    if (node.parmV != null)
                    {
                        if (node.parmV.Length == 1)
                        {
                            ret = obj.Dispper((int)node.parmV[0]);
                        }
                        else if (node.parmV.Length > 1)
                        {
                            ret = obj.Dispper((int)node.parmV[0], (int)node.parmV[1]);
                        }
                    }
                    else
                    {
                        ret = obj.Dispper();
                    }
                    break;
                // The standby time comes from parmV[0] and otherwise defaults to 0.
                case 27:
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.CombatStandBy((float)node.parmV[0]);
                    }
                    else
                    {
                        ret = obj.CombatStandBy();
                    }
                    break;
                // Always succeeds without calling the component.
                case 28:
                    ret = true;
                    break;
                // Cases 29 and 30 take no parameters and return what the component reports.
                case 29:
                    ret = obj.BackToBorn();
                    break;
                case 30:
                    ret = obj.ResetCd();
                    break;
                // Sets HP to the given fraction of max HP, or to 0.1 of it when no value is given.
                case 31:
                    if (node.parmV != null && node.parmV.Length > 0)
                    {
                        ret = obj.SetHp((float)node.parmV[0]);
                    }
                    else
                    {
                        ret = obj.SetHp();
                    }
                    break;
            }
            return ret;
        }
    }
}
