/*
 * Serializable record tying a calendar id and module id to an entity id, with four further int
 * fields whose values are stored without interpretation.
 */
using System;

[Serializable]
public class oCalendarEventModule
{
    private int _recId = 0;
    private int _calendarId = 0;
    private int _moduleId = 0;
    private int _entityId = 0;
    /// <summary>
    /// The four entity field values are ints, not names or text, and all default to 0; nothing here
    /// checks that they differ from each other or from 0.
    /// </summary>
    private int _entityNameField = 0;
    private int _entitySurnameField = 0;
    private int _entityEmailField = 0;
    private int _entityMobileField = 0;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int calendarId { get { return _calendarId; } set { _calendarId = value; } }
    public int moduleId { get { return _moduleId; } set { _moduleId = value; } }
    public int entityId { get { return _entityId; } set { _entityId = value; } }
    public int entityNameField { get { return _entityNameField; } set { _entityNameField = value; } }
    public int entitySurnameField { get { return _entitySurnameField; } set { _entitySurnameField = value; } }
    public int entityEmailField { get { return _entityEmailField; } set { _entityEmailField = value; } }
    public int entityMobileField { get { return _entityMobileField; } set { _entityMobileField = value; } }

    public oCalendarEventModule()
    {
    }
}
