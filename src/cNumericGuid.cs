/*
 * Returns a random numeric string by seeding a fresh Random from a new Guid's hash on every read.
 */
using System;

namespace Translator
{
    public class cNumericGuid
    {
        public cNumericGuid()
        {

        }

        public string StringNumericGuid
        {
            get
            {
                Random r = new Random(Guid.NewGuid().GetHashCode());
                // NextDouble is below 1, so after rounding the result is between 0 and 9999999,
                // with up to seven digits.
                return Convert.ToString(Convert.ToInt64(r.NextDouble() * 9999999));
            }
        }
    }
}
