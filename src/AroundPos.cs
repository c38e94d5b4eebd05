/*
 * Keeps a Transform with an empty long-to-float dictionary and float list, created in the
 * constructor whether or not the Transform is null.
 */
using System.Collections.Generic;
using UnityEngine;
public class AroundPos
{
    Transform actor;
    Dictionary<long,float> allRole;
    List<float> allPos;

    Collider selfCollider;
    public AroundPos(Transform tr)
    {
        actor = tr;
        allRole = new Dictionary<long, float>(); 
        allPos = new List<float>();
        if(actor != null)
        {
            
        }
    }
	
}
