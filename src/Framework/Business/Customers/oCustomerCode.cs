/*
 * Stores a prefix with a last-number-used counter and an id. The class only holds the values and
 * does not increment lastNumberUsed or join it to the prefix.
 */
using System;

namespace Framework.Business.Customers
{
    [Serializable]
    public class oCustomerCode
    {
        #region Public Properties
        public int recId { get => _recId; set => _recId = value; }
        public int lastNumberUsed { get => _lastNumberUsed; set => _lastNumberUsed = value; }
        public string prefix { get => _prefix; set => _prefix = value; }
        #endregion
        #region Private Properties
        private int _recId = 0;
        private int _lastNumberUsed = 0;
        private string _prefix = string.Empty;
        #endregion
    }
}
