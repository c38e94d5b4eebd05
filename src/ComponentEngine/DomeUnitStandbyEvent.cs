/*
 * Frame event holding a unit refid and a keep time from its constructor; Prepack leaves the frame
 * data untouched.
 */
namespace ComponentEngine
{
    public class DomeUnitStandbyEvent : DomeMessageFrameEvent
    {
        public int iUnitRefid;
        public int iKeepTime;
        public DomeUnitStandbyEvent(int unit_refid, int keep_time)
        {
            iUnitRefid = unit_refid;
            iKeepTime = keep_time;
        }
        public void Prepack(DomeMessageFrameBase frame_data, object stack_data)
        {
           
        }
    }
}
