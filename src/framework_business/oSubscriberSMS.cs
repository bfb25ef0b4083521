/*
 * Holds one SMS subscriber as a serializable object: record id, active flag, name and mobile
 * number, each a plain get/set property.
 */
using System;

namespace framework_business
{
    [Serializable()]
    public class oSubscriberSMS
    {
        int _recId = 0;
        bool _isActive = false;
        string _name = string.Empty;
        /// <summary>
        /// Free text, so spaces or a leading plus sign are kept as given, and a new subscriber
        /// starts inactive.
        /// </summary>
        string _mobile = string.Empty;

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

    }
}
