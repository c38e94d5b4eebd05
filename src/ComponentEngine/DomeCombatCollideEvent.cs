/*
 * Declares a combat collide frame event whose constructor and Prepack add nothing to the base
 * event.
 */
using UnityEngine;


namespace ComponentEngine
{
	public class DomeCombatCollideEvent : DomeMessageFrameEvent
	{
		public DomeCombatCollideEvent() : base() 
		{
		}
		
        public void Prepack(DomeMessageFrameBase frame_data, object stack_data)
        {
		}
	}
}
