/*
 * Announces entry into a map region: each physics step it tests whether the local player's
 * character controller lies inside the region's circle or square, and on the first step inside
 * opens a tip and posts a local system chat message. Leaving resets the flag so the next entry
 * announces again.
 */
using UnityEngine;
using ComponentEngine;

public class RegionState : MonoBehaviour
{
    public FieldArea region_info;

    private bool is_already_in = false;

    private EZoneShape region_shape;
    private Vector2 region_size = Vector3.one;

    void FixedUpdate()
    {
        if (!ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit)
            return;
        if (is_already_in)
        {
            if (!IsInPlayerSafeZone())
            {
                is_already_in = false;
            }
        }
        else
        {
            if (IsInPlayerSafeZone())
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, "您已进入" + region_info.name, false));
                ChatSystemManager.HandleLoaclMessage("您已进入" + region_info.name, ChatMessageChannel.EMSGTYPE_SYSTEM);
                is_already_in = true;
            }
        }
    }

    public void SetShapeSize(EZoneShape shape, Vector2 size)
    {
        region_shape = shape;
        region_size = size;
    }

    public bool IsInPlayerSafeZone()
    {
        CharacterController c = ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Controller;
        if (c)
        {
            switch (region_shape)
            {
                case EZoneShape.Zone_Circular:
                    // The controller's position plus its center offset and its radius are tested
                    // against this object's x and z; the circle uses only region_size.x, the
                    // square the full size and the object's yaw. Any other shape returns false.
                    return Utils.IsCircularContainCollider2D(c.transform.position + c.center, c.radius, new Vector2(transform.position.x, transform.position.z), region_size.x);
                case EZoneShape.Zone_Square:
                    return Utils.IsSquareContainCollider2D(c.transform.position + c.center, c.radius, new Vector2(transform.position.x, transform.position.z), region_size, transform.rotation.eulerAngles.y);
            }
        }
        return false;
    }
}
