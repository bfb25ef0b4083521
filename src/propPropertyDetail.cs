/*
 * Serializable holder of two ids and two strings, which start null, not empty.
 */
using framework_library;
using System;

[Serializable]
public class propPropertyDetail
{
    public int ID { get; set; }
    public int propertyID { get; set; }
    public string propertyName { get; set; }
    public string propertyLookupDetails { get; set; }


}
