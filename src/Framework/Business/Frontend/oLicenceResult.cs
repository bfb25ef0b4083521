/*
 * Reports a pass or fail outcome with a list of reasons. successful starts false and failedReasons
 * starts as an empty, non-null list.
 */
using System.Collections.Generic;

namespace Framework.Business.Frontend
{
    public class oLicenceResult
    {
        public bool successful { get => _successful; set => _successful = value; }
        public List<string> failedReasons { get => _failedReasons; set => _failedReasons = value; }

        private bool _successful = false;
        private List<string> _failedReasons = new List<string>{};

    }
}
