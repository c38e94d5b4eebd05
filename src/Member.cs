/*
 * Arena team member record: id, name, level-type fields, win and loss counts, duanwei and outPut,
 * with a null-tolerant copy helper.
 */
using UnityEngine;

public class Member
{
    public int id;

    public string name;

    public int zhiye;

    public short dengji;

    public int winCount;

    public int loseCount;

    public byte duanwei;
	public int outPut;
	
    public Member()
    {
    }

    public Member(int role)
    {
        this.id = role;
    }

    /// <summary>
    /// Returns null for null input; otherwise a new Member with the fields listed below copied, so
    /// later edits to the copy don't reach m.
    /// </summary>
    public static Member Clone(Member m)
    {
        if (m == null)
        {
            return null;
        }
        return new Member(m.id) { name = m.name, zhiye = m.zhiye, dengji = m.dengji, winCount = m.winCount, loseCount = m.loseCount, duanwei = m.duanwei };
    }
}
