// Stand-in for Google.Apis.Sheets.v4 for tests, reading local CSV files.
// The response of a values read: the range read, "ROWS", and the cells as text.
using System.Collections.Generic;

namespace Google.Apis.Sheets.v4.Data
{
    public class ValueRange
    {
        /// <summary>The range read in A1 notation, e.g. "Sheet1!A1:D5".</summary>
        public virtual string Range { get; set; }

        /// <summary>Always "ROWS": each inner list is one row.</summary>
        public virtual string MajorDimension { get; set; }

        /// <summary>
        /// One list per row, cells as strings. Trailing empty cells and trailing empty rows are
        /// left out, so rows may be shorter than others; null when the range holds no values.
        /// </summary>
        public virtual IList<IList<object>> Values { get; set; }
    }
}
