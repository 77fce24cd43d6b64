/*
 * Holds shared gamma exponents: 2.2 to linearise sRGB, and its reciprocal to convert back.
 */
using UnityEngine;

namespace mset {
    public class Gamma {
        public static float toLinear = 2.2f;
        public static float toSRGB = 0.45454545454545454545454545454606f;
    }
}
