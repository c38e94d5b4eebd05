using UnityEngine;
using ComponentEngine;
using System.Collections.Generic;

/// <summary>
/// 跳转点: the portal model TransmitManager places at a jump point. When the local player steps
/// into its trigger (radius 2, as LoadJumpPointReq sets it) the jump to the point's first target
/// is asked of the server; leaving and coming back asks again.
/// </summary>
public class JumpPointState : MonoBehaviour
{
	public TransmitPoint transmit_point_info;
	public string model_file;

	private const float radius = 2f;
	private bool is_already_in;

	void FixedUpdate()
	{
		if (DomeSceneCore.Instance.LocalPlayerUnit == null)
		{
			return;
		}
		CharacterController c = DomeSceneCore.Instance.LocalPlayerUnit.Controller;
		bool isIn = c != null && Utils.IsCircularContainCollider2D(c.transform.position + c.center, c.radius, new Vector2(transform.position.x, transform.position.z), radius);
		if (isIn && !is_already_in)
		{
			List<TransmitTargetLinker> ttls = TransmitManager.GetTransmitPointTargets(transmit_point_info.id);
			if (ttls != null && ttls.Count > 0)
			{
				// GateTransmit takes the cost of tempTtl when the server says yes.
				TransmitManager.tempTtl = ttls[0];
				TransmitManager.GateTransmit(true, ttls[0].id, ttls[0].target_id);
			}
		}
		is_already_in = isIn;
	}
}
