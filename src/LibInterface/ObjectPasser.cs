/*
 * Remotable holder for one object; a null lifetime service means it has no lease expiry.
 */
using System;

namespace LibInterface
{
    public class ObjectPasser : MarshalByRefObject
    {
        public object content;

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
