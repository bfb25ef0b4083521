/*
 * Represents one media item: title, name, author, introduction and detail text, banner and
 * thumbnail strings, a type id and type name, a sequence, a user id, three dates, and active and
 * featured flags. Every property writes straight to its field with no checks or derived values.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oMedia
    {
        #region Public Properties
        public string introduction { get => _introduction; set => _introduction = value; }
        public string  detail { get => _detail; set => _detail = value; }
        public int recId { get => _recId; set => _recId = value; }
        /// <summary>
        /// mediaType, an int, and mediaTypeName, a string, are set separately; changing the id does
        /// not update the name, so both must be assigned for them to match.
        /// </summary>
        public int mediaType { get => _mediaType; set => _mediaType = value; }
        public int sequence { get => _sequence; set => _sequence = value; }
        public int userId { get => _userId; set => _userId = value; }
        /// <summary>
        /// mediaDate, dateAdded and dateEdited start at DateTime.MinValue and none is set
        /// automatically; dateEdited is not touched when other properties change.
        /// </summary>
        public DateTime mediaDate { get => _mediaDate; set => _mediaDate = value; }
        public DateTime dateAdded { get => _dateAdded; set => _dateAdded = value; }
        public DateTime dateEdited { get => _dateEdited; set => _dateEdited = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        /// <summary>
        /// isFeatured and isActive are independent, so an item can read as featured while inactive.
        /// </summary>
        public bool isFeatured { get => _isFeatured; set => _isFeatured = value; }
        public string mediaTypeName { get => _mediaTypeName; set => _mediaTypeName = value; }
        /// <summary>
        /// mediaBanner and mediathumb hold text only; the width and height values in oMediaType are
        /// not applied here.
        /// </summary>
        public string mediaBanner { get => _mediaBanner; set => _mediaBanner = value; }
        public string name { get => _name; set => _name = value; }
        public string mediaAuthor { get => _mediaAuthor; set => _mediaAuthor = value; }
        public string title { get => _title; set => _title = value; }
        public string mediathumb { get => _mediathumb; set => _mediathumb = value; }
        #endregion
        #region Private Properties
        private string _introduction = string .Empty ;
        private string  _detail = string.Empty ;
        private int _recId = 0;
        private int _mediaType = 0 ;
        private int _sequence = 0 ;
        private int _userId = 0 ;
        private DateTime _mediaDate = DateTime .MinValue ;
        private DateTime _dateAdded = DateTime .MinValue ;
        private DateTime _dateEdited = DateTime .MinValue ;
        private bool _isActive = false ;
        private bool _isFeatured = false ;
        private string _mediaTypeName = string .Empty ;
        private string  _mediaBanner = string .Empty ;
        private string _name = string .Empty ;
        private string  _mediaAuthor = string .Empty ;
        private string _title = string .Empty ;
        private string _mediathumb = string .Empty ;
        #endregion
    }
}
