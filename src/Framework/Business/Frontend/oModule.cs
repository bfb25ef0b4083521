/*
 * Describes one module entry: its name, path, control, sequence and active flag, three type flags,
 * and objectName, displayField and valueField strings. All values are stored as set, with no
 * checks between them.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oModule
    {
        #region Public Properties
        public int recId { get => _recId; set => _recId = value; }
        public int sequence { get => _sequence; set => _sequence = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        /// <summary>
        /// isCanvas, isPicklist and isCalendar are independent booleans, so more than one can be
        /// true at once; nothing here makes them exclusive.
        /// </summary>
        public bool isCanvas { get => _isCanvas; set => _isCanvas = value; }
        public bool isPicklist { get => _isPicklist; set => _isPicklist = value; }
        public bool isCalendar { get => _isCalendar; set => _isCalendar = value; }
        public string module { get => _module; set => _module = value; }
        public string path { get => _path; set => _path = value; }
        public string control { get => _control; set => _control = value; }
        /// <summary>
        /// objectName, displayField and valueField are text only; the class does not check them
        /// against any object or its members.
        /// </summary>
        public string objectName { get => _objectName; set => _objectName = value; }
        public string displayField { get => _displayField; set => _displayField = value; }
        public string valueField { get => _valueField; set => _valueField = value; }
        #endregion
        #region Private Properties
        private int _recId = 0;
        private int _sequence = 0;
        private bool _isActive = false;
        private bool _isCanvas = false;
        private bool _isPicklist = false;
        private bool _isCalendar = false;
        private string _module = string.Empty;
        private string _path = string.Empty;
        private string _control = string.Empty;
        private string _objectName = string.Empty;
        private string _displayField = string.Empty;
        private string _valueField = string.Empty;
        #endregion
    }
}
