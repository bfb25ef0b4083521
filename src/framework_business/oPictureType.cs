/*
 * Holds a picture's size, type and style as a serializable record whose properties start at zero
 * or empty strings and accept any value without checks.
 */
using System;

namespace framework_business
{
    [Serializable]
    public class oPictureType
    {
        private int _recId = 0;
        public int recId { get { return _recId; } set { _recId = value; } }
        /// <summary>
        /// Width and height are plain ints: zero is the unset default, and negative values are not
        /// rejected.
        /// </summary>
        private int _width = 0;
        public int width { get { return _width; } set { _width = value; } }
        private int _height = 0;
        public int height { get { return _height; } set { _height = value; } }
        private string _type = string.Empty;
        public string type { get { return _type; } set { _type = value; } }
        private string _style = string.Empty;
        public string style { get { return _style; } set { _style = value; } }
    }
}
