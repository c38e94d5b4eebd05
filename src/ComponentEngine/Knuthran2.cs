/*
 * Second-order multiplicative generator modulo M = 2^31 − 1, computed entirely in 32-bit unsigned
 * arithmetic. schrage computes a·b mod m for a small multiplier without overflow, and schrage_mult
 * splits a larger multiplier around sqrtm so each piece stays small. knuthran2_get adds two such
 * products and shifts the state, which is a class, so the caller's object is updated in place.
 */
using System;

namespace ComponentEngine
{
    public class Knuthran2
    {
        public class knuthran2_state_t
        {
            public UInt32 x0;
            public UInt32 x1;
        };

        const UInt32 M = 2147483647;
        public Knuthran2()
        {

        }
        static private UInt32 schrage(UInt32 a, UInt32 b, UInt32 m)
        {
            if (a == 0)
                return 0;

            UInt32 q = m / a;
            // Starting from 2m keeps the unsigned subtraction of r·(b/q) non-negative. Example: a
            // = 3, b = 10, m = 7 gives q = 2 and r = 14 − 1·5 = 9, reduced to 2; adding 3·0 gives
            // 2, which is 30 mod 7.
            UInt32 r = 2 * m - (m % a) * (b / q);

            if (r >= m)
                r -= m;

            r = r + a * (b % q);

            if (r >= m)
                r -= m;

            return r;
        }
        static private UInt32 schrage_mult(UInt32 a, UInt32 b, UInt32 m, UInt32 sqrtm)
        {
            UInt32 c = schrage(sqrtm, b, m);
            UInt32 p1 = schrage(a / sqrtm, c, m);
            UInt32 p2 = schrage(a % sqrtm, b, m);

            UInt32 r = p1 + p2;

            if (r >= m)
                r -= m;
            return r;
        }
        private UInt32 knuthran2_get(knuthran2_state_t vstate)
        {
            //r = (a * Z_n-1 + b * Z_n-2) mod m, it is safe to add the two terms together because both are below m.

            uint Z_n = vstate.x1;
            vstate.x1 = schrage_mult(271828183, vstate.x1, M, 46341) + schrage_mult(1833324378, vstate.x0, M, 46341);
            if (vstate.x1 >= M)
            {
                vstate.x1 -= M;
            }
            vstate.x0 = Z_n;

            return vstate.x1;
        }
        private double knuthran2_get_double(knuthran2_state_t vstate)
        {
            return knuthran2_get(vstate) / ((double)M);
        }

        private void knuthran2_set(knuthran2_state_t vstate, UInt32 s)
        {
            // Seeds that are multiples of M, including 0, become 1, and both state words get the
            // same value.
            if (s % M == 0)
                s = 1;

            vstate.x0 = s % M;
            vstate.x1 = s % M;

        }

    }
}
