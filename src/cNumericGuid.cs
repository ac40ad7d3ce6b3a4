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
                DateTime n = DateTime.Now;
                Random r = new Random(n.Second + n.Millisecond + n.Hour + n.Day);
                return Convert.ToString(Convert.ToInt64(r.NextDouble() * 9999999));
            }
        }
    }
}
