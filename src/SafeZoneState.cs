/*
 * Each physics tick checks whether the local player's character controller lies inside this zone
 * and, only when the result changes, shows a three-second tip, posts a local system chat line and
 * sets the unit's IsInSafeZone flag. SetShapeSize picks the shape and size that IsInPlayerSafeZone
 * tests, and is_already_in holds the last result.
 */
using ComponentEngine;
using UnityEngine;

public class SafeZoneState : MonoBehaviour
{
	public FieldArea safezone_info;

	private bool is_already_in;

	private EZoneShape zone_shape;

	/// <summary>
	/// Vector3.one converts to (1, 1), so an unset zone is one unit wide.
	/// </summary>
	private Vector2 zone_size = Vector3.one;

	private void FixedUpdate()
	{
		// Without a local player unit, the check is skipped and the remembered state stays as it
		// was.
		if (!DomeSceneCore.Instance.LocalPlayerUnit)
		{
			return;
		}
		if (is_already_in)
		{
			if (!IsInPlayerSafeZone())
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(3f, "您已离开安全区", CommonText.textColors[7]));
				ChatSystemManager.HandleLoaclMessage("您已离开安全区", ChatMessageChannel.EMSGTYPE_SYSTEM);
				DomeSceneCore.Instance.LocalPlayerUnit.IsInSafeZone = false;
				is_already_in = false;
			}
		}
		else if (IsInPlayerSafeZone())
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(3f, "您已进入安全区", CommonText.textColors[1]));
			ChatSystemManager.HandleLoaclMessage("您已进入安全区", ChatMessageChannel.EMSGTYPE_SYSTEM);
			DomeSceneCore.Instance.LocalPlayerUnit.IsInSafeZone = true;
			is_already_in = true;
		}
	}

	public void SetShapeSize(EZoneShape shape, Vector2 size)
	{
		zone_shape = shape;
		zone_size = size;
	}

	public bool IsInPlayerSafeZone()
	{
		CharacterController controller = DomeSceneCore.Instance.LocalPlayerUnit.Controller;
		if (controller != null)
		{
			switch (zone_shape)
			{
			case EZoneShape.Zone_Circular:
				// The test runs on the XZ plane, centred on this object's x and z, with
				// zone_size.x as the radius.
				return Utils.IsCircularContainCollider2D(controller.transform.position + controller.center, controller.radius, new Vector2(base.transform.position.x, base.transform.position.z), zone_size.x);
			case EZoneShape.Zone_Square:
				// The square uses both size components and is turned by this object's yaw.
				return Utils.IsSquareContainCollider2D(controller.transform.position + controller.center, controller.radius, new Vector2(base.transform.position.x, base.transform.position.z), zone_size, base.transform.rotation.eulerAngles.y);
			}
		}
		// A missing controller or an unmatched shape counts as outside.
		return false;
	}
}
