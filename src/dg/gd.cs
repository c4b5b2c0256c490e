// Placeholder for the strings that the original build hid behind these accessors.
// Each accessor returns an opaque token that stands for a hidden string; it reveals nothing
// of the string it replaces.
namespace dg
{
    /// <summary>
    /// Every accessor here returns "hidden" followed by its own fixed number, counting from 1 for
    /// BO up to 65 for v. No two numbers repeat, so no two accessors return equal strings. None of
    /// them reads or keeps state, so they may be called in any order and from any thread.
    /// </summary>
    public static class gd
    {
        /// <summary>
        /// Builds the text anew by concatenation on each call, so compare results with == or Equals
        /// rather than by reference; for example, Hidden(7) gives "hidden7".
        /// </summary>
        static string Hidden(int n) => "hidden" + n;

        /// <summary>
        /// The names are case-sensitive, and several differ only in letter case, such as BV and Bv,
        /// which give "hidden2" and "hidden6". A caller that gets the case wrong silently receives
        /// another accessor's string instead of a compile error.
        /// </summary>
        public static string BO() => Hidden(1);
        public static string BV() => Hidden(2);
        public static string BW() => Hidden(3);
        public static string Bh() => Hidden(4);
        public static string Bn() => Hidden(5);
        public static string Bv() => Hidden(6);
        public static string C() => Hidden(7);
        public static string CE() => Hidden(8);
        public static string CF() => Hidden(9);
        public static string CP() => Hidden(10);
        public static string CQ() => Hidden(11);
        public static string CR() => Hidden(12);
        public static string CS() => Hidden(13);
        public static string CT() => Hidden(14);
        public static string CU() => Hidden(15);
        public static string CV() => Hidden(16);
        public static string CW() => Hidden(17);
        public static string CX() => Hidden(18);
        public static string CY() => Hidden(19);
        public static string Cd() => Hidden(20);
        public static string Ce() => Hidden(21);
        public static string Cf() => Hidden(22);
        /// <summary>
        /// Co through Cx run on consecutively from 23 to 32, so Cp gives "hidden24" while cp
        /// further down gives "hidden61".
        /// </summary>
        public static string Co() => Hidden(23);
        public static string Cp() => Hidden(24);
        public static string Cq() => Hidden(25);
        public static string Cr() => Hidden(26);
        public static string Cs() => Hidden(27);
        public static string Ct() => Hidden(28);
        public static string Cu() => Hidden(29);
        public static string Cv() => Hidden(30);
        public static string Cw() => Hidden(31);
        public static string Cx() => Hidden(32);
        /// <summary>
        /// After Cx's 32 the numbering continues with DQ at 33, then T, U and V at 34 to 36.
        /// </summary>
        public static string DQ() => Hidden(33);
        public static string T() => Hidden(34);
        public static string U() => Hidden(35);
        public static string V() => Hidden(36);
        public static string W() => Hidden(37);
        public static string Z() => Hidden(38);
        public static string aB() => Hidden(39);
        public static string aC() => Hidden(40);
        public static string aD() => Hidden(41);
        public static string aE() => Hidden(42);
        public static string aF() => Hidden(43);
        public static string aZ() => Hidden(44);
        public static string ab() => Hidden(45);
        public static string ac() => Hidden(46);
        public static string ad() => Hidden(47);
        public static string ae() => Hidden(48);
        public static string af() => Hidden(49);
        public static string ai() => Hidden(50);
        public static string bB() => Hidden(51);
        public static string bC() => Hidden(52);
        public static string bD() => Hidden(53);
        public static string bb() => Hidden(54);
        public static string bc() => Hidden(55);
        public static string cN() => Hidden(56);
        /// <summary>
        /// cP and cQ give "hidden57" and "hidden58", not the "hidden10" and "hidden11" of CP and CQ
        /// above.
        /// </summary>
        public static string cP() => Hidden(57);
        public static string cQ() => Hidden(58);
        public static string cn() => Hidden(59);
        public static string co() => Hidden(60);
        public static string cp() => Hidden(61);
        public static string cq() => Hidden(62);
        /// <summary>
        /// The lowercase t, u and v end the sequence at 63 to 65, distinct from T, U and V's 34 to
        /// 36.
        /// </summary>
        public static string t() => Hidden(63);
        public static string u() => Hidden(64);
        public static string v() => Hidden(65);
    }
}
