/*
 * Holds the parts of one message as settable properties and has no behaviour of its own. Because
 * the class is [Serializable], utils.ObjectToByteArray and utils.CloneObject can copy it whole,
 * attachment list included. Deserialization runs no field initializers, so a received copy holds
 * exactly the values that were serialized.
 */
using System;
using System.Collections.Generic;

namespace framework_library
{
    /// <summary>
    /// One HTML mail. Address fields may hold several addresses separated by ';'; Attachments are
    /// paths of files that exist when the mail is sent.
    /// </summary>
    [Serializable]
    public class oEmail
    {
        public string Body
        {
            get { return _Body; }
            set { _Body = value; }
        }

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        public string fromAddress
        {
            get { return _fromAddress; }
            set { _fromAddress = value; }
        }

        public string toAddress
        {
            get { return _toAddress; }
            set { _toAddress = value; }
        }

        public string ccAddress
        {
            get { return _ccAddress; }
            set { _ccAddress = value; }
        }

        public string bccAddress
        {
            get { return _bccAddress; }
            set { _bccAddress = value; }
        }

        public List<string> Attachments
        {
            get { return _Attachments; }
            set { _Attachments = value; }
        }

        /// <summary>
        /// Strings start empty rather than null, so a new instance can be read with calls such as
        /// Subject.Length; a setter can still store null.
        /// </summary>
        private string _Body = string.Empty;
        private string _Subject = string.Empty;
        private string _fromAddress = string.Empty;
        private string _toAddress = string.Empty;
        private string _ccAddress = string.Empty;
        private string _bccAddress = string.Empty;
        /// <summary>
        /// Starts as an empty list, so callers can add paths without creating a list first.
        /// </summary>
        private List<string> _Attachments = new List<string>();
    }
}
