/// <summary>
/// Treats an int as a bit set of the MECHANIC_ flags, where each non-zero constant is one distinct
/// bit, and answers questions about it with static tests. Each helper checks only its own flags, so
/// several flags can be set at once. IsInvincible requires both WUMIAN and MOMIAN, and
/// IsImmuneAttack ranks that combined case above either single immunity.
/// </summary>
public class Mechanic
{
    public const int MECHANIC_NONE = 0;
    public const int MECHANIC_DINGSHEN = 1;
    public const int MECHANIC_JIAOXIE = (1 << 1);
    public const int MECHANIC_CHENMO = (1 << 2);
    public const int MECHANIC_WUMIAN = (1 << 3);
    public const int MECHANIC_MOMIAN = (1 << 4);
    public const int MECHANIC_HUNSHUI = (1 << 5);
    public const int MECHANIC_JINMO = (1 << 6);

    public static bool IsCanAct(int curMechanic, byte skillType)
    {
        bool bIsCan = true;
        // Skill types 4 and 5 are blocked by HUNSHUI or CHENMO. Every other type is blocked by
        // HUNSHUI or JIAOXIE, and types 6 and 7 also by DINGSHEN. Example: curMechanic 4 (CHENMO)
        // blocks type 4 but not type 1.
        if (skillType == 4 || skillType == 5)
        {
            bIsCan = bIsCan && (MECHANIC_HUNSHUI & curMechanic) == 0;
            bIsCan = bIsCan && (MECHANIC_CHENMO & curMechanic) == 0;
        }
        else
        {
            bIsCan = bIsCan && (MECHANIC_HUNSHUI & curMechanic) == 0;
            bIsCan = bIsCan && (MECHANIC_JIAOXIE & curMechanic) == 0;
            if (skillType == 6 || skillType == 7)
            {
                bIsCan = bIsCan && (MECHANIC_DINGSHEN & curMechanic) == 0;
            }
        }
        return bIsCan;
    }

    public static bool IsInterruptSteal(int curMechanic)
    {
        bool bNoSteal = false;
        // Returns true as soon as any one of these three flags is set; it is false only when all
        // three are clear.
        bNoSteal = bNoSteal || (MECHANIC_DINGSHEN & curMechanic) != 0;
        bNoSteal = bNoSteal || (MECHANIC_CHENMO & curMechanic) != 0;
        bNoSteal = bNoSteal || (MECHANIC_HUNSHUI & curMechanic) != 0;

        return bNoSteal;
    }

    public static bool IsCanMove(int curMechanic)
    {
        bool bCanMove = true;
        // Example: curMechanic 33 sets DINGSHEN and HUNSHUI, so either test alone already returns
        // false.
        bCanMove = bCanMove && (MECHANIC_HUNSHUI & curMechanic) == 0;
        bCanMove = bCanMove && (MECHANIC_DINGSHEN & curMechanic) == 0;

        return bCanMove;
    }

    public static bool IsPhysicalImmune(int curMechanic)
    {
        bool bPhysicalImmune = ((MECHANIC_WUMIAN & curMechanic) != 0);
        return bPhysicalImmune;
    }

    public static bool IsMagicImmune(int curMechanic)
    {
        bool bMagicImmune = ((MECHANIC_MOMIAN & curMechanic) != 0);
        return bMagicImmune;
    }

    public static bool IsForbiddenSkill(int curMechanic)
    {
        bool bForbiddenSkill = ((MECHANIC_JINMO & curMechanic) != 0);
        return bForbiddenSkill;
    }

    public static bool IsInvincible(int curMechanic)
    {
        bool bInvincible = ((MECHANIC_MOMIAN & curMechanic) != 0) && ((MECHANIC_WUMIAN & curMechanic) != 0);
        return bInvincible;
    }

    public static int IsImmuneAttack(int curMechanic, bool isMagicAttack)
    {
        // Checked first, so both immunity bits give 100 whatever the attack kind: curMechanic 24
        // returns 100 even for a physical attack.
        if (IsInvincible(curMechanic))
        {
            return 100;
        }
        if (isMagicAttack)
        {
            if (IsMagicImmune(curMechanic))
                return 50;
        }
        else if (IsPhysicalImmune(curMechanic))
            return 1;
        // Reached when no immunity matches the attack kind, for example MOMIAN alone against a
        // physical attack.
        return -1;
    }
}
