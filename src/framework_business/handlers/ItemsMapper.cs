/*
 * Converts between sheet rows and objects. Rows become master/child colour pairs, and an item
 * becomes a single row of Id, Name, Category and Price.
 */
using System.Collections.Generic;

using framework_business.objects;

namespace framework_business.handlers
{
    internal class ItemsMapper
    {
        public static List<oColour> MapFromRangeData(IList<IList<object>> values)
        {
            var colours = new List<oColour>();
            foreach (var row in values)
            {
                // Skips rows with fewer than two cells and any row whose first cell contains
                // "Master", such as a heading row. Cells past the second are ignored.
                if (row.Count < 2 || System.Convert.ToString(row[0]).Contains("Master"))
                {
                    continue;
                }

                colours.Add(new oColour
                {
                    MasterColour = System.Convert.ToString(row[0]),
                    ChildColour = System.Convert.ToString(row[1])
                });
            }

            return colours;
        }

        public static IList<IList<object>> MapToRangeData(oItem item)
        {
            var objectList = new List<object> { item.Id, item.Name, item.Category, item.Price };
            var rangeData = new List<IList<object>> { objectList };
            return rangeData;
        }
    }
}
