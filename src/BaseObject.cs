/*
 * Plain holder of an id, a numeric type and a state, with get and set methods for id and type. id
 * starts at -1 until SetID is called.
 */
using UnityEngine;

public class BaseObject
{
    public int type;
    public int state;
    public long id = -1;

    public void SetID(long id)
    {
        this.id = id;
    }
    public long GetID()
    {
        return id;
    }

    public void SetType(int type)
    {
        this.type = type;
    }
    public int GetType()
    {
        return type;
    }
}
