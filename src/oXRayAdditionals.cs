/*
 * Holds two integers and three strings as a serializable object; properties store whatever is
 * assigned, and XRayFile and XRayFilePath are not kept in step with each other.
 */
using System;

[Serializable]
public class oXRayAdditionals
{
    private int _ID = 0;
    private int _XRayID = 0;
    private string _XRayFile = string.Empty;
    private string _XRayFilePath = string.Empty;
    private string _XRayType = string.Empty;
    public int ID { get { return _ID; } set { _ID = value; } }
    public int XRayID { get { return _XRayID; } set { _XRayID = value; } }
    public string XRayFile { get { return _XRayFile; } set { _XRayFile = value; } }
    public string XRayFilePath { get { return _XRayFilePath; } set { _XRayFilePath = value; } }
    public string XRayType { get { return _XRayType; } set { _XRayType = value; } }
}
