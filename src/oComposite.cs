/*
 * Serializable record holding a canvas id, a creation date that stays DateTime.MinValue until set,
 * a name and a composite string that is stored and returned without any parsing.
 */
using System;

[Serializable]
public class oComposite
{
    private int _recId = 0;
    private int _canvasId = 0;
    private DateTime _dateCreated = DateTime.MinValue;
    private string _name = string.Empty;
    private string _composite = string.Empty;

	public int recId { get { return _recId; } set { _recId = value; } }
    public int canvasId { get { return _canvasId; } set { _canvasId = value; } }
    public DateTime dateCreated { get { return _dateCreated; } set { _dateCreated = value; } }
    public string name { get { return _name; } set { _name = value; } }
    public string composite { get { return _composite; } set { _composite = value; } }

	public oComposite()
	{
	}
}
