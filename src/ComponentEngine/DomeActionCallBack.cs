namespace ComponentEngine
{
	/// <summary>
	/// A unit's timeline callbacks: each reported start, squeeze or finish runs that phase of the
	/// affair or action in the unit's scene. A squeezed or finished entry keeps the frame it ended at.
	/// </summary>
	public class DomeActionCallBack
	{
		DomeSceneCore scene;

		public DomeActionCallBack(DomeUnitCore unit, DomeSceneCore scene)
		{
			this.scene = scene;
		}

		public void AffairStarted(AffairBase affair, uint now, uint begin, uint end)
		{
			affair.Start(scene, now);
		}

		public void AffairSqueezed(AffairBase affair, uint now, uint begin, uint end, bool delayed)
		{
			affair.iEndFrameno = end;
			affair.Squeeze(scene, now, delayed);
		}

		public void AffairFinished(AffairBase affair, uint now, uint begin, uint end, bool delayed)
		{
			affair.iEndFrameno = end;
			affair.Finish(scene, now, delayed);
		}

		public void ActionStarted(ActionBase action, uint now, uint begin, uint end)
		{
			action.Start(scene, now);
		}

		public void ActionSqueezed(ActionBase action, uint now, uint begin, uint end, bool delayed)
		{
			action.iEndFrameno = end;
			action.Squeeze(scene, now, delayed);
		}

		public void ActionFinished(ActionBase action, uint now, uint begin, uint end, bool delayed)
		{
			action.iEndFrameno = end;
			action.Finish(scene, now, delayed);
		}
	}
}
