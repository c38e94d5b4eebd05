using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// A tower's damage state from the server: 1 destroyed, 2 badly damaged, 3 under attack. Each
	/// change plays the tower's death visual (destroyed) or damage visual (the others) on it.
	/// </summary>
	public sealed class StatusComponent : DomeComponent
	{
		Transform trans;
		byte status;
		EffectBundle deathVisual;
		EffectBundle damageVisual;

		public void Init(Transform trans)
		{
			this.trans = trans;
		}

		public void SetDeathVisual(EffectBundle visual)
		{
			deathVisual = visual;
		}

		public void SetDamageVisual(EffectBundle visual)
		{
			damageVisual = visual;
		}

		public void ModifyStatus(byte status)
		{
			if (this.status == status)
			{
				return;
			}
			this.status = status;
			if (status == 1)
			{
				VisualManager.Instance.PlayEffectBundle(trans, null, deathVisual);
			}
			else if (status > 1)
			{
				VisualManager.Instance.PlayEffectBundle(trans, null, damageVisual);
			}
		}
	}
}
