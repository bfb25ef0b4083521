/*
 * Serializable record linking a canvas id to a module id and entity id, with an ordering value and
 * an active flag; every field defaults to 0 or false and is stored without checks.
 */
using System;

[Serializable]
public class oCanvasMetaData
{
    private int _recId = 0;
    private int _canvasId = 0;
    private int _moduleId = 0;
    private int _entityId = 0;
    private int _sequence = 0;
	private bool _isActive = false;

	public int recId { get { return _recId; } set { _recId = value; } }
    public int canvasId { get { return _canvasId; } set { _canvasId = value; } }
    public int moduleId { get { return _moduleId; } set { _moduleId = value; } }
    public int entityId { get { return _entityId; } set { _entityId = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }

	public oCanvasMetaData()
	{
	}
}
