/*
 * Holds one email subscriber as a serializable object: record id, active flag, name and email
 * address, each a plain get/set property.
 */
using System;

namespace framework_business
{
    [Serializable()]
    public class oSubscriber
    {
        int _recId = 0;
        /// <summary>
        /// A new subscriber starts inactive until a caller sets isActive. The email is stored with
        /// no format check.
        /// </summary>
        bool _isActive = false;
        string _name = string.Empty;
        string _email = string.Empty;
       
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

        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

    }
}
