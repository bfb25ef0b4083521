/*
 * Holds one subjective complaint entry for a patient. It has a surfaceItemId, a complaint id, a
 * numeric score and a sign-in date, plus text for an id, the complaint, a date, a score display
 * and a note. Properties pass values straight through, with defaults of 0, DateTime.MinValue and
 * empty strings, and nothing keeps the numeric and text forms of the same data in step.
 */
using System;

[System.Serializable]
public class ovMedicalPatientSubjectiveDetails
    {
        private int _surfaceItemId;
        #region [PrimaryKey]

        public int surfaceItemId
        {
            get
            {
                return _surfaceItemId;
            }
            set
            {
                _surfaceItemId = value;
            }
        }

        #endregion

        private int _complaintID;
        #region [ComplaintID]

        public int complaintID
        {
            get
            {
                return _complaintID;
            }
            set
            {
                _complaintID = value;
            }
        }

        #endregion

        /// <summary>
        /// score and ScoreDisplay are kept separately; setting score to 7 leaves ScoreDisplay empty
        /// unless a caller sets it too.
        /// </summary>
        private int _score;
        #region [Score]

        public int score
        {
            get
            {
                return _score;
            }
            set
            {
                _score = value;
            }
        }

        #endregion  

        private DateTime _signInDate = DateTime.MinValue;
        #region [SignInDate]

        public DateTime signInDate
        {
            get
            {
                return _signInDate;
            }
            set
            {
                _signInDate = value;
            }
        }

        #endregion  

        /// <summary>
        /// id is a string while surfaceItemId and complaintID are integers; the class does not
        /// relate them.
        /// </summary>
        private string _id = string.Empty;
        #region [ID]

        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        #endregion 

        private string _complaint = string.Empty;
        #region [Complaint]

        public string complaint
        {
            get
            {
                return _complaint;
            }
            set
            {
                _complaint = value;
            }
        }

        #endregion 

        /// <summary>
        /// date is text, independent of signInDate; no parsing or formatting links the two, so they
        /// can disagree.
        /// </summary>
        private string _date = string.Empty;
        #region [Date]

        public string date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }

        #endregion 

        private string _ScoreDisplay = string.Empty;
        #region [ScoreDisplay]

        public string ScoreDisplay
        {
            get
            {
                return _ScoreDisplay;
            }
            set
            {
                _ScoreDisplay = value;
            }
        }

        #endregion 

        private string _note = string.Empty;
        #region [Note]

        public string note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
            }
        }

        #endregion 

    }
