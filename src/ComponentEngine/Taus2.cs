using System;

namespace ComponentEngine
{
    /*
  From: "Maximally Equidistributed Combined Tausworthe Generators",
  Mathematics of Computation, 65, 213 (1996), 203--213.

  There is an erratum in the paper "Tables of Maximally
  Equidistributed Combined LFSR Generators", Mathematics of
  Computation, 68, 225 (1999), 261--269:

        ... the k_j most significant bits of z_j must be non-
        zero, for each j. (Note: this restriction also applies to the
        computer code given in [4], but was mistakenly not mentioned in
        that paper.)

     This affects the seeding procedure by imposing the requirement
     s1 > 1, s2 > 7, s3 > 15.
 */
    public class Taus2
    {
        /// <summary>
        /// Three 32-bit component states; seeding keeps them above 1, 7 and 15 respectively.
        /// </summary>
        public struct taus2_state_t
        {
            public UInt32 s1;
            public UInt32 s2;
            public UInt32 s3;
        };

        public Taus2()
        {

        }

        private UInt32 TAUSWORTHE(UInt32 s, int a, int b, UInt32 c, int d)
        {

            return ((((s & c) << d) & 0xFFFFFFFF)) ^ (((((s << a) & 0xFFFFFFFF) ^ s) >> b));
        }
        private UInt32 taus2_get(ref taus2_state_t vstate)
        {
            //advance the state

            vstate.s1 = TAUSWORTHE(vstate.s1, 13, 19, 4294967294u, 12);
            // Each component uses its own shift pair and mask; the masks clear the low 1, 3 and 4
            // bits.
            vstate.s2 = TAUSWORTHE(vstate.s2, 2, 25, 4294967288u, 4);
            vstate.s3 = TAUSWORTHE(vstate.s3, 3, 11, 4294967280u, 17);

            //return the output
            return (vstate.s1 ^ vstate.s2 ^ vstate.s3);
        }
        /// <summary>
        /// Divides by 2^32 so the result lies in [0, 1).
        /// </summary>
        private double taus2_get_double(ref taus2_state_t vstate)
        {
            return taus2_get(ref vstate) / 4294967296.0;
        }
        /// <summary>
        /// The 0xFFFFFFFF mask keeps the LCG at 32 bits.
        /// </summary>
        private UInt32 LCG(UInt32 n)
        {
            return (69069u * n) & 0xFFFFFFFF;
        }
        /// <summary>
        /// Each component is seeded from the previous one through the LCG and raised past its
        /// minimum: s1 at least 2, s2 at least 8, s3 at least 16.
        /// </summary>
        private void taus2_set(ref taus2_state_t vstate, UInt32 s)
        {

            if (s == 0)
                s = 1; //avoid zero seed

            vstate.s1 = LCG(s);

            // Below 2 the nonzero top-bit condition cited above fails for s1; the same applies to
            // 8 and 16 below.
            if (vstate.s1 < 2) vstate.s1 += 2u;

            vstate.s2 = LCG(vstate.s1);

            if (vstate.s2 < 8) vstate.s2 += 8u;

            vstate.s3 = LCG(vstate.s2);

            if (vstate.s3 < 16) vstate.s3 += 16u;

            //"warm it up" 
            taus2_get(ref vstate);
            // Six draws are discarded to move the state away from the LCG-derived seed values.
            taus2_get(ref vstate);
            taus2_get(ref vstate);
            taus2_get(ref vstate);
            taus2_get(ref vstate);
            taus2_get(ref vstate);
            return;
        }
    }
}
