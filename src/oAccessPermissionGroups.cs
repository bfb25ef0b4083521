/*
 * Plain data holder for one group record: an id, three flags, a name and a description, each a
 * get/set property over a private field.
 */
using System;

[Serializable()]
public class oAccessPermissionGroups
{
    private int _groupID = 0;
    public int groupID
    {
        get { return _groupID; }
        set { _groupID = value; }
    }


    /// <summary>
    /// All three flags start false and are independent, and the setters do not stop a group being
    /// both active and purged.
    /// </summary>
    private Boolean _groupIsActive = false;

    public Boolean groupIsActive
    {
        get { return _groupIsActive; }
        set { _groupIsActive = value; }
    }


    private Boolean _groupIsPurged = false;

    public Boolean groupIsPurged
    {
        get { return _groupIsPurged; }
        set { _groupIsPurged = value; }
    }


    private Boolean _groupIsSystemGroup = false;

    public Boolean groupIsSystemGroup
    {
        get { return _groupIsSystemGroup; }
        set { _groupIsSystemGroup = value; }
    }


    /// <summary>
    /// Name and description start as empty strings, but the setters accept null.
    /// </summary>
    private String _groupName = String.Empty;

    public String groupName
    {
        get { return _groupName; }
        set { _groupName = value; }
    }


    private String _groupDescription = String.Empty;

    public String groupDescription
    {
        get { return _groupDescription; }
        set { _groupDescription = value; }
    }
}
