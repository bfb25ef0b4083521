/*
 * Holds four integer ids in a serializable object; each starts at 0 and its setter accepts any
 * int, so the object cannot tell an unset id from a zero one.
 */
using System;

[Serializable]
public class oSurfaceGridAggregate
{
    private int _recId = 0;
    private int _surfaceId = 0;
    private int _surfaceFieldId = 0;
    private int _aggregateTypeId = 0;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }
    public int surfaceFieldId
    {
        get { return _surfaceFieldId; }
        set { _surfaceFieldId = value; }
    }
    public int aggregateTypeId
    {
        get { return _aggregateTypeId; }
        set { _aggregateTypeId = value; }
    }
}
