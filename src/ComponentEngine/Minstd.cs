/*
 * Park–Miller minimal-standard generator over one 32-bit state passed by ref. It uses Schrage's
 * split so that 16807·x mod M never overflows.
 */
using System;

namespace ComponentEngine
{
    public class Minstd
    {
        public struct minstd_state_t
        {
            public UInt32 x;
        };

        public Minstd() { }
        private uint minstd_get(ref minstd_state_t vstate)
        {

            // A = 16807, M = 2147483647, Q = 127773 (m div a), R = 2836 (m mod a)

            UInt32 hi = vstate.x / 127773;
            UInt32 lo = vstate.x % 127773;
            // 16807·lo is at most 16807·127772, below 2^31, so the casts keep their sign, and a
            // negative result is wrapped by adding M. Example: x = 1 gives test 16807.
            Int32 test = (Int32)(16807 * lo) - (Int32)(2836 * hi);
            if (test < 0)
            {
                vstate.x = (UInt32)(test + 2147483647);
            }
            else
            {
                vstate.x = (UInt32)(test);
            }

            return vstate.x;
        }
        private double minstd_get_double(ref minstd_state_t vstate)
        {
            return minstd_get(ref vstate) / ((double)2147483647);
        }

        private void minstd_set(ref minstd_state_t vstate, UInt32 s)
        {
            // Zero would stay zero forever under multiplication, so it is replaced by 1.
            if (s == 0)
                s = 1;
            vstate.x = s;
            return;
        }
    }
}
